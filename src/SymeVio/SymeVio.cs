using System;

namespace SymeVio
{
    public class SymeVio
    {
        public delegate void OnSelectPhoto(string photoData);
        public static OnSelectPhoto onSelectPhoto;

        /// <summary>
        /// Only writes the URL to the console.
        /// </summary>
        public static void OpenWebView(string url)
        {
            System.Console.WriteLine("[SymeVio] Open URL : " + url);
        }

        /// <summary>
        /// Only logs the requested size: width 640 and height 480 prints "640,480" after the
        /// prefix, with no space.
        /// </summary>
        public static void SelectPhoto(int width, int height, OnSelectPhoto osp)
        {
            Console.WriteLine("[SymeVio]Select Photo : " + width + "," + height);
        }
    }
}
