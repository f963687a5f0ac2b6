using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The loading overlay while a request waits for its reply, and the loading of the scenes:
/// 0 log-in, 1 main menu, 2 game.
/// </summary>
public class LoadingManager : MonoBehaviour
{
	public static LoadingManager instance;

	private Pop_Loading pop_loading;
	private Pop_LoadingText pop_loadingText;

	static LoadingManager ()
	{
		if (instance == null) {
			GameObject go = new GameObject ("LoadingManager");
			DontDestroyOnLoad (go);
			instance = go.AddComponent<LoadingManager> ();
		}
	}

	/// <summary>
	/// Each scene gets its own overlays, hidden.
	/// </summary>
	public void InitData ()
	{
		if (pop_loading == null) {
			pop_loading = ToolFunc.loadPopPanel ("Pop_Loading").GetComponent<Pop_Loading> ();
			pop_loading.gameObject.SetActive (false);
		}
		if (pop_loadingText == null) {
			pop_loadingText = ToolFunc.loadPopPanel ("Pop_LoadingText").GetComponent<Pop_LoadingText> ();
			pop_loadingText.gameObject.SetActive (false);
		}
	}

	public void ShowLoading ()
	{
		pop_loading.gameObject.SetActive (true);
		pop_loading.ShowLoading ();
	}

	public void HideLoading ()
	{
		pop_loading.HideLoading ();
		pop_loading.gameObject.SetActive (false);
	}

	public void HideLoadingText ()
	{
		pop_loadingText.HideLoading ();
		pop_loadingText.gameObject.SetActive (false);
	}

	/// <summary>
	/// The loading text covers the screen until the scene is replaced.
	/// </summary>
	public void ShowPanelLoading (int _scene)
	{
		pop_loadingText.gameObject.SetActive (true);
		pop_loadingText.ShowLoading ();
		SceneManager.LoadScene (_scene);
	}
}
