/*
 * Both icon buttons show the same activity-closed warning through WarningManager. The class keeps
 * no state.
 */
using UnityEngine;
using UnityEngine.UI;

public class Panel_Icon : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}

	public void Click_Icon0 ()
	{
        WarningManager.instance.ShowWarning(WarningManager.WARNING_TYPE_0, StaticText.TISP_ACTIVITY_CLOSE);
	}
	
	public void Click_Icon1 ()
	{
        WarningManager.instance.ShowWarning(WarningManager.WARNING_TYPE_0, StaticText.TISP_ACTIVITY_CLOSE);
	}
}
