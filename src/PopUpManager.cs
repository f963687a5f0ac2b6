/*
 * Creates one persistent manager that builds a shared popup panel under the UI canvas and forwards
 * show requests to it. InitData must run before ShowPopUp, which calls popup directly.
 */
using UnityEngine;

public class PopUpManager : MonoBehaviour
{
	public static PopUpManager instance;
	public Panel_PopUp popup;
	public const int POP_TYPE0 = 0;
	public const int POP_TYPE1 = 1;

	static PopUpManager ()
	{
		// Runs on first use of the type; AddComponent runs Awake, which assigns instance to the
		// new component.
		if (instance == null) {
			GameObject go = new GameObject ("PopUpManager");
			DontDestroyOnLoad (go);
			instance = go.AddComponent<PopUpManager> ();
		}
	}


	// Use this for initialization
	void Awake ()
	{
		instance = this;
	}


	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public void InitData ()
	{
		// The panel is built only once; later calls return at once.
		if (popup == null) {
            Canvas[] canvases = FindObjectsOfType<Canvas>();
            for (int i = 0; i < canvases.Length; i++)
            {
                // Each canvas tagged "_UICanvas" gets a panel, and popup keeps the last one made.
                if (canvases[i].tag.Equals("_UICanvas"))
                {
                    GameObject go = (GameObject)Instantiate(Resources.Load<GameObject>("Prefabs/_Pop/Panel_PopUp"));
                    Transform trans = canvases[i].transform.FindChild("Panel_Bg");
                    go.transform.SetParent(trans, false);
                    popup = go.transform.GetComponent<Panel_PopUp>();
                    // The panel starts hidden until ShowPopUp sets it up.
                    popup.gameObject.SetActive(false);
                }
            }

        }
	}

	public void ShowPopUp (bool isShowCloseButton, int tispIndex, Panel_PopUp.OnYes _onYes = null, Panel_PopUp.OnNo _onNo = null)
	{
		popup.initPopUp (isShowCloseButton, tispIndex, _onYes, _onNo);
	}
}
