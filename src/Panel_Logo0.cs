using UnityEngine;

public class Panel_Logo0 : MonoBehaviour 
{

	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}

    void Panel_Logo0_Event0()
    {
        // Closes the logo panel before opening the login panel.
        LogoMain.instance.Logo0Open(false);
        LogoMain.instance.OpenPanelLogin(true);
    }
}
