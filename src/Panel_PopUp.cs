using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A question with yes and no (and, if asked, a close button); the answer goes to its callback.
/// </summary>
public class Panel_PopUp : MonoBehaviour
{
	public delegate void OnYes ();

	public delegate void OnNo ();

	public Text text_tisp;
	public Button button_close;

	private OnYes onYes;
	private OnNo onNo;

	public void initPopUp (bool isShowCloseButton, int tispIndex, OnYes _onYes, OnNo _onNo)
	{
		onYes = _onYes;
		onNo = _onNo;
		button_close.gameObject.SetActive (isShowCloseButton);
		text_tisp.text = StaticText.POPUP_TISP [tispIndex];
		gameObject.SetActive (true);
	}

	public void OnClick_Yes ()
	{
		gameObject.SetActive (false);
		if (onYes != null) {
			onYes ();
		}
	}

	public void OnClick_No ()
	{
		gameObject.SetActive (false);
		if (onNo != null) {
			onNo ();
		}
	}
}
