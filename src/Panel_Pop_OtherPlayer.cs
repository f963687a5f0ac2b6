/*
 * Shows another player's profile. InitData writes nickname, experience, currencies, level, 1v1 and
 * eight-player stats, head image and cue into the UI, then opens tab 0. Switching tabs dims every
 * button and panel and highlights one. The close button sets the animator state to 1, and
 * CloseEvent destroys the cue and deactivates the object.
 */
using UnityEngine;
using UnityEngine.UI;

public class Panel_Pop_OtherPlayer : MonoBehaviour {

	private Animator anim;
	
	public Image img_playerHead;
	
	public Text text_nickName;
	
	public Text text_exp;
	
	public Text text_expUp;
	
	public Text text_coinsNum;
	
	public Text text_goldsNum;

	public Image image_lvBar;

	public Text text_lvNum;

	public Text text_1v1_total;

	public Text text_1v1_win;

	public Text text_1v1_winrate;
	
	public Text text_1v1_winstreak;
	
	public Text text_8_total;
	
	public Text text_8_win;
	
	public Panel_GameCue player_cue;
	
	//0:我的、1:背包、2:金币
	public Button[] button_lable;
	
	/// <summary>
	/// Parallel to button_lable: panel_info[i] is shown only while tab i is selected.
	/// </summary>
	public GameObject[] panel_info;
	
	// Use this for initialization
	void Awake () {	
		Debug.Log("Pop_Player Awake");
		anim = transform.GetComponent<Animator>();	
		anim.SetInteger("OtherPlayerState",0);
	}
	
	void Start () {
		Debug.Log("Pop_Player Start");
	}
	
	void Update () {
		
	}
	
	public void InitData(PlayerInfo _info){
		text_nickName.text = _info.nickname;
		text_exp.text = ""+_info.exp;
		text_expUp.text = ""+_info.expup;
		SetImageLvBar(_info.exp,_info.expup);
		text_coinsNum.text = ""+_info.coins;
		text_goldsNum.text = ""+_info.golds;
		text_lvNum.text = ""+_info.level;

		text_1v1_total.text = "总局数："+_info.total;
		text_1v1_win.text = "胜利场："+_info.win;
		// Win rate is cut down to a whole percent: 3 wins of 4 gives 75%, 2 of 3 gives 66%, and
		// zero games gives 0% without dividing.
		float rate = 0;
		if(_info.total > 0){
			rate = (float)_info.win/(float)_info.total;
		}
		text_1v1_winrate.text = "胜率："+(int)(rate*100)+"%";
		text_1v1_winstreak.text = "连胜："+_info.winstreak;

		text_8_total.text =  "参赛次数："+_info.totaltournament;
		text_8_win.text =  "获奖次数："+_info.tournamentwon;

		// face must parse as an integer, since int.Parse throws on anything else; face "3" loads
		// sprite player_head3.
		int playerHeadIndex = int.Parse(_info.face);
		string playerHeadName = "player_head"+playerHeadIndex;
		img_playerHead.overrideSprite = ToolFunc.loadSprite(playerHeadName);
		
		player_cue.UpdateCue(_info.cue.itemid);
		
		UpDateLable(0);
	}
	/// <summary>
	/// Fill is current experience over required experience: 50 of 200 gives 0.25. A zero
	/// requirement shows a full bar instead of dividing.
	/// </summary>
	private void SetImageLvBar(int _value,int _valueAll){
		if(_valueAll != 0){
			image_lvBar.fillAmount = (float)_value/(float)_valueAll;
		}else{
			image_lvBar.fillAmount = 1;
		}
	}
	//-----------------------------------------------
	public void UpDateLable(int _index){
		CloseAllPanel();
		Image _image = button_lable[_index].GetComponent<Image>();
		_image.color = new Color(1,1,1);
		CanvasGroup _canvasGroup = button_lable[_index].GetComponent<CanvasGroup>();
		_canvasGroup.alpha = 1;
		panel_info[_index].SetActive(true);
	}
	//-----------------------------------------------

	public void LableButtonClick(int _index){
		SoundManager.instance.PlayNewAUD(SoundType.SOUND_IN_UI_LABLE);
		UpDateLable(_index);
	}
	
	public void CloseAllPanel(){
		for(int i=0;i<button_lable.Length;i++){
			Image _image = button_lable[i].GetComponent<Image>();
			_image.color = new Color(0.5f,0.5f,0.5f);
			CanvasGroup _canvasGroup = button_lable[i].GetComponent<CanvasGroup>();
			_canvasGroup.alpha = 0.5f;
			panel_info[i].SetActive(false);
		}
	}
	
	public void CloseButtonClick(){
		SoundManager.instance.PlayNewAUD(SoundType.SOUND_IN_UI_FALSE);
		anim.SetInteger("OtherPlayerState",1);
	}

	public void CloseEvent(){
		// Destroys the cue shown by player_cue, then only deactivates this object.
		player_cue.destroyCue();
		this.gameObject.SetActive(false);
	}
}
