// Stand-in for the Unity engine (not Unity's code): time, input, logging, preferences, resources,
// screen, scenes, gizmos and the plain components. Nothing is rendered: components keep the state
// they are given, Debug prints to standard output and Gizmos prints what the editor would draw.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static int frameCount { get; private set; }

        internal static void Advance(float dt)
        {
            frameCount++;
            deltaTime = dt;
            time += dt;
        }

    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
        public static void LogException(Exception e) { Console.WriteLine("Exception: " + e); }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow
    }

    // A key press typed by the host is down for the next frame and up for the one after.
    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();
        internal static bool mouseHeld, mouseDown, mouseUp;

        public static Vector3 mousePosition { get; internal set; }

        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
        public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }

        internal static void Press(KeyCode key)
        {
            held.Add(key);
            down.Add(key);
        }

        internal static void EndFrame()
        {
            up.Clear();
            foreach (KeyCode k in down)
            {
                held.Remove(k);
                up.Add(k);
            }
            down.Clear();
            mouseDown = mouseUp = false;
        }

        internal static void Clear()
        {
            held.Clear();
            down.Clear();
            up.Clear();
            mouseHeld = mouseDown = mouseUp = false;
            mousePosition = Vector3.zero;
        }
    }

    // Kept in memory for the run.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static void SetInt(string key, int value) { values[key] = value; }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { object v; return values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteAll() { values.Clear(); }
        public static void Save() { }
    }

    // A prefab loads as a game object standing for it, outside the scene; art is a blank
    // placeholder named after its path. The same path gives the same asset.
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

        // Placeholders take no memory worth freeing: the loaded ones stay.
        public static void UnloadUnusedAssets() { }
        public static Object Load(string path) { return Load(path, typeof(GameObject)); }
        public static Object Load(string path, Type type)
        {
            string key = type.Name + ":" + path;
            Object asset;
            if (!assets.TryGetValue(key, out asset))
            {
                if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
                {
                    GameObject go = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
                    go.content = true;
                    go.asset = true;
                    asset = type == typeof(GameObject) ? (Object)go : go.GetComponent(type);
                }
                else
                {
                    asset = (Object)Activator.CreateInstance(type, true);
                    asset.name = path;
                }
                assets[key] = asset;
            }
            return asset;
        }
    }

    public sealed class Sprite : Object
    {
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { name = texture.name }; }
    }

    public class Texture : Object
    {
        public int width = 8;
        public int height = 8;
    }

    // A blank picture: it encodes to an empty file, and loading a file leaves it blank.
    public sealed class Texture2D : Texture
    {
        public Texture2D() { }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }

        public byte[] EncodeToPNG() { return new byte[0]; }
        public bool LoadImage(byte[] data) { return data.Length > 0; }
    }

    public sealed class Material : Object
    {
        public Texture mainTexture;
    }

    // The network is not reached: every request fails with an error, and the texture is the
    // blank one Unity gives for a failed download.
    public sealed class WWW
    {
        public readonly string url;
        public WWW(string url) { this.url = url; }

        public string error { get { return "cannot reach " + url; } }
        public Texture2D texture { get { return new Texture2D { name = url }; } }
    }

    public static class Application
    {
        // The game's data folder: beside the program, in Data, with its Resources folder as the
        // editor's project has it.
        public static string dataPath
        {
            get
            {
                string path = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data");
                System.IO.Directory.CreateDirectory(System.IO.Path.Combine(path, "Resources"));
                return path;
            }
        }

        public static int targetFrameRate = -1;

        // Ends the host (the Player) after the current frame.
        public static void Quit()
        {
            if (Host.OnQuit != null) Host.OnQuit();
        }
    }

    public static class Screen
    {
        public static int width = 1138;
        public static int height = 640;
        public static int sleepTimeout = SleepTimeout.SystemSetting;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Gizmos
    {
        public static Color color = Color.white;

        public static void DrawWireSphere(Vector3 center, float radius)
        {
            Console.WriteLine("Gizmos: wire sphere at " + center + " radius " + radius.ToString(System.Globalization.CultureInfo.InvariantCulture) + " " + color);
        }

        public static void DrawLine(Vector3 from, Vector3 to)
        {
            Console.WriteLine("Gizmos: line from " + from + " to " + to + " " + color);
        }
    }

    // OnGUI runs when the host shows the screen; a label is a line of that output.
    public static class GUILayout
    {
        internal static readonly List<string> labels = new List<string>();

        public static void Label(string text, params GUILayoutOption[] options) { labels.Add(text); }
    }

    public sealed class GUILayoutOption { }

    public class Renderer : Component
    {
        public int sortingOrder;
        Material m_material;

        // Its own copy of the material, made when first asked for.
        public Material material
        {
            get { if (m_material == null) m_material = new Material { name = name }; return m_material; }
            set { m_material = value; }
        }
    }

    public sealed class MeshRenderer : Renderer { }

    public sealed class SphereCollider : Component
    {
        public float radius = 0.5f;
    }

    public sealed class Camera : Behaviour { }

    public static class RectTransformUtility
    {
        // The screen is the canvas's space, unscaled and unrotated: a point is local to the
        // rectangle by taking off the rectangle's position.
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = screenPoint - (Vector2)rect.position;
            return true;
        }
    }

    public sealed class LineRenderer : Renderer
    {
        readonly List<Vector3> points = new List<Vector3>();

        public void SetVertexCount(int count)
        {
            while (points.Count < count) points.Add(Vector3.zero);
            if (points.Count > count) points.RemoveRange(count, points.Count - count);
        }

        public void SetPosition(int index, Vector3 position) { points[index] = position; }
        public Vector3 GetPosition(int index) { return points[index]; }
    }

    public sealed class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    // Records what it is told to play and the parameters it is set to; nothing animates.
    public sealed class Animator : Behaviour
    {
        public readonly List<string> played = new List<string>();
        readonly Dictionary<string, int> integers = new Dictionary<string, int>();

        public void Play(string stateName) { played.Add(stateName); }
        public void Stop() { played.Add("(stopped)"); }
        public void SetInteger(string name, int value) { integers[name] = value; }
        public int GetInteger(string name) { int v; integers.TryGetValue(name, out v); return v; }
    }

    public sealed class CanvasGroup : Behaviour
    {
        public float alpha = 1;
    }

    public sealed class Canvas : Behaviour
    {
        public bool overrideSorting;
        public int sortingOrder;
    }
}

namespace UnityEngine.SceneManagement
{
    // Loading happens at the start of the next frame: what is not kept is destroyed, then the
    // host's builder for that scene makes its root objects.
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) { Engine.LoadScene(sceneBuildIndex); }
    }
}
