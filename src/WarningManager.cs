using UnityEngine;

/// <summary>
/// Shows a warning: each is a new Panel_Pop_Warning on the scene's pop-up layer, which destroys
/// itself when its close animation ends. Type 0 is a tip, 1 a turn notice.
/// </summary>
public class WarningManager : MonoBehaviour
{
	public static WarningManager instance;

	public const int WARNING_TYPE_0 = 0;
	public const int WARNING_TYPE_1 = 1;

	private Transform popLayer;

	static WarningManager ()
	{
		if (instance == null) {
			GameObject go = new GameObject ("WarningManager");
			DontDestroyOnLoad (go);
			instance = go.AddComponent<WarningManager> ();
		}
	}

	public void InitData ()
	{
		popLayer = ToolFunc.getPopLayer ();
	}

	public void ShowWarning (int type, string _warning)
	{
		GameObject go = (GameObject)Instantiate (Resources.Load<GameObject> ("Prefabs/_Pop/Panel_Pop_Warning"));
		go.transform.SetParent (popLayer, false);
		go.GetComponent<Panel_Pop_Warning> ().ShowWarning (type, _warning);
	}
}
