/*
 * Holds a loading label; only SetLoadingLabel changes anything, by setting its text.
 */
using UnityEngine;

public class Pop_Loading : MonoBehaviour
{
	public UnityEngine.UI.Text label;

	// Use this for initialization
	void Start ()
	{
	
	}

	public void ShowLoading ()
	{
	}

	public void HideLoading ()
	{
	}

	public void SetLoadingLabel (string text)
	{
		label.text = text;
	}

}
