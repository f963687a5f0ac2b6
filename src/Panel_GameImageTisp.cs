using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A banner over the table for two seconds, then the callback; a new one replaces it. 0/1 the
/// table closed to the player's group or not, 2 win, 3 lose, 4 a watched game over, 5 a points
/// tournament.
/// </summary>
public class Panel_GameImageTisp : MonoBehaviour
{
	public const float SHOW_TIME = 2f;

	public delegate void OnPlayFinish ();

	public Image img_tisp;
	public int curIndex;

	public void Play (int _index, OnPlayFinish _onFinish)
	{
		gameObject.SetActive (true);
		StopAllCoroutines ();
		curIndex = _index;
		img_tisp.overrideSprite = ToolFunc.loadSprite ("g_tisp" + _index);
		StartCoroutine (Show (_onFinish));
	}

	IEnumerator Show (OnPlayFinish _onFinish)
	{
		yield return new WaitForSeconds (SHOW_TIME);
		gameObject.SetActive (false);
		if (_onFinish != null) {
			_onFinish ();
		}
	}
}
