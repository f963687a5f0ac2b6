/*
 * Shows a level-up popup with the player's head, name and new level, and runs a given callback
 * once after the closing animation ends.
 */
using UnityEngine;

public class Panel_Pop_LvUp : MonoBehaviour
{

	public UnityEngine.UI.Button button_OK;

	public UnityEngine.UI.Image img_head;
	public UnityEngine.UI.Text text_name;
	public UnityEngine.UI.Text text_lv;

	private Animator anim;

	public delegate void OnOk ();

	public OnOk onOk;

	void Awake ()
	{
		anim = transform.GetComponent<Animator> ();
		anim.SetInteger ("LvUpState", 0);
	}

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}


	public void InitData (PlayerInfo _data, OnOk ok = null)
	{
		onOk = ok;
		string faceName = "player_head" + _data.face;
		img_head.overrideSprite = ToolFunc.loadSprite (faceName);
		text_name.text = _data.nickname;
		// The shown level is one above the stored one: level 4 is displayed as 5.
		text_lv.text = "" + (_data.level + 1);
	}

	public void OnClick_Ok ()
	{
		SoundManager.instance.PlayNewAUD (SoundType.SOUND_IN_UI_BUTTON);
		anim.SetInteger ("LvUpState", 1);

	}


	public void Event_Close ()
	{
		// Cleared after use so the callback fires at most once per InitData.
		if (onOk != null) {
			onOk ();
			onOk = null;
		}

		gameObject.SetActive (false);
	}
}
