using UnityEngine;

/// <summary>
/// Shows the activities' images one after another in the scene's Panel_Pop_GetImage; closing one
/// brings the next, and after the last the pop-up hides.
/// </summary>
public class GetImageManager : MonoBehaviour
{
	public static GetImageManager instance;

	private Panel_Pop_GetImage panel_pop_getImage;
	private int nextImage;

	static GetImageManager ()
	{
		if (instance == null) {
			GameObject go = new GameObject ("GetImageManager");
			DontDestroyOnLoad (go);
			instance = go.AddComponent<GetImageManager> ();
		}
	}

	public void InitData ()
	{
		if (panel_pop_getImage == null) {
			panel_pop_getImage = ToolFunc.loadPopPanel ("Panel_Pop_GetImage").GetComponent<Panel_Pop_GetImage> ();
			panel_pop_getImage.gameObject.SetActive (false);
		}
	}

	public void InitImageData ()
	{
		nextImage = 0;
		ShowGetImage ();
	}

	public void ShowGetImage ()
	{
		ActivityRespData[] images = GameInfoManager.instance.info_actData;
		if (nextImage < images.Length) {
			panel_pop_getImage.Open ();
			panel_pop_getImage.InitGetImageData (images [nextImage++]);
		} else {
			panel_pop_getImage.gameObject.SetActive (false);
		}
	}
}
