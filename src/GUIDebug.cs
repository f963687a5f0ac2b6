/*
 * Shows debug text on screen. Log appends a line to a static list shared by every instance, each
 * OnGUI pass joins all lines into one label, and Clean empties the list.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Security.Cryptography;

public class GUIDebug : MonoBehaviour {
	
	/// <summary>
	/// Static, so entries persist across instances and keep growing until Clean is called.
	/// </summary>
	private static List<string> infos = new List<string>();
	
	void OnGUI () {
		// Rebuilt on every OnGUI call, which can happen more than once per frame.
		string text = string.Empty;
		foreach (string info in infos) {
			text += info;
		}
		GUILayout.Label (text);
	}
	
	public static void Log (string text) {
		text += "\n";
		GUIDebug.infos.Add (text);
	}
	
	public static void Clean () {
		GUIDebug.infos.Clear ();
	}
	
}
