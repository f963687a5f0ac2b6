/*
 * Runs the player profile popup. UpdatePopPlayer copies a PlayerInfo into texts, the level bar,
 * the win rate, the head sprite and the cue display. Tab buttons switch between panel_info entries
 * with the same grey-and-highlight scheme as the inventory popup. Buttons that lead to another
 * screen set "PopPlayerState" to 1 and ask MainMenuMain to open that screen at once.
 * PopPlayerCloseEvent destroys the cue display and marks the popup closed.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Panel_Pop_Player : MonoBehaviour
{
		private Animator anim_pop_player;
	
		public Text[] text_lable;

		public Button btn_playerHead;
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

		//顶部栏标签按钮
		public Button[] button_lable;
		//各个面板
		public GameObject[] panel_info;

		//记录头像序号，方便切换时使用
		private int headIndex;

		public Button btn_fillAccount;

		private void Awake ()
		{
				Debug.Log ("Pop_Player Awake");
				anim_pop_player = this.transform.GetComponent<Animator> ();
				anim_pop_player.SetInteger ("PopPlayerState", 0);
		}
		private void Start ()
		{
				Debug.Log ("Pop_Player Start");
		}
    
		private void Update ()
		{
    
		}

		public void UpdatePopPlayer (PlayerInfo _info)
		{
				//设置文本
				for (int i = 0; i < text_lable.Length; i++) {
						// PLAYER_LABLE must have at least as many entries as text_lable.
						text_lable [i].text = StaticText.PLAYER_LABLE [i];
				}
				//设置信息显示量
				text_nickName.text = _info.nickname;
				text_exp.text = _info.exp + "";
				text_expUp.text = _info.expup + "";
				SetImageLvBar (_info.exp, _info.expup);
				text_coinsNum.text = _info.coins + "";
				text_goldsNum.text = _info.golds + "";
				text_lvNum.text = _info.level + "";

				//设置1v1战斗信息
				text_1v1_total.text = StaticText.PLAYER_INFO [0] + _info.total;
				text_1v1_win.text = StaticText.PLAYER_INFO [1] + _info.win;
				// Stays 0 when no games were played, avoiding a division by zero.
				float winRate = 0;
				if (_info.total > 0) {
						winRate = (float)_info.win / (float)_info.total;
				}
				// The cast truncates rather than rounds: 2 wins out of 3 give 0.666, shown as 66%.
				text_1v1_winrate.text = StaticText.PLAYER_INFO [2] + (int)(winRate * 100) + "%";
				text_1v1_winstreak.text = StaticText.PLAYER_INFO [3] + _info.winstreak;
				//设置8球赛战斗信息
				text_8_total.text = StaticText.PLAYER_INFO [4] + _info.totaltournament;
				text_8_win.text = StaticText.PLAYER_INFO [5] + _info.tournamentwon;
				////设置玩家头像
				headIndex = int.Parse (_info.face);
				string headname = "player_head" + headIndex;
				btn_playerHead.image.overrideSprite = ToolFunc.loadSprite (headname);

				//绑定激活关闭
				btn_fillAccount.gameObject.SetActive (false);

				//道具卡设置
				player_cue.UpdateCue (_info.cue.itemid);
		}

		/// <summary>
		/// Fill is the experience over the experience needed, for example 50 of 200 gives 0.25; a
		/// zero total shows a full bar instead of dividing by zero.
		/// </summary>
		private void SetImageLvBar (int _value, int _valueAll)
		{
				if (_valueAll != 0) {
						image_lvBar.fillAmount = (float)_value / _valueAll;
				} else {
						image_lvBar.fillAmount = 1.0f;
				}
		}

		public void InitData (int _index)
		{
				//关闭全部面板数据与数据显示
				CloseAllPanel ();
				Image image = button_lable [_index].GetComponent<Image> ();
				image.color = new Color (1, 1, 1);
				CanvasGroup canvasGroup = button_lable [_index].GetComponent<CanvasGroup> ();
				canvasGroup.alpha = 1;
				// panel_info and button_lable are indexed in parallel, so _index must be valid for
				// both.
				panel_info [_index].SetActive (true);
		}

		public void PopPlayerLableButtonClick (int _index)
		{
				//方法调用声音播放
				SoundManager.instance.PlayNewAUD (SoundType.SOUND_IN_UI_LABLE, false);
				//各个启动操作
				InitData (_index);
		}

		public void CloseAllPanel ()
		{
				//界面切换操作
				for (int i = 0; i < button_lable.Length; i++) {
						Image image = button_lable [i].GetComponent<Image> ();
						image.color = new Color (0.5f, 0.5f, 0.5f);
						CanvasGroup canvasGroup = button_lable [i].GetComponent<CanvasGroup> ();
						canvasGroup.alpha = 0.5f;
						// panel_info needs at least as many entries as button_lable.
						panel_info [i].SetActive (false);
				}

		}

		public void OnClick_PlayerHead ()
		{
				//方法调用声音播放
				SoundManager.instance.PlayNewAUD (SoundType.SOUND_IN_UI_BUTTON, false);
				//显示换头像面板
				ChangeHeadManager.instance.ShowChangeHead (ChangeHeadManager.TYPE_PLAYER, headIndex);
		}

		public void PopPlayerCloseButtonClick ()
		{
				SoundManager.instance.PlayNewAUD (SoundType.SOUND_IN_UI_FALSE, false);
				anim_pop_player.SetInteger ("PopPlayerState", 1);
		}

		public void OnClick_AccountInfo ()
		{
				//方法调用声音播放
				SoundManager.instance.PlayNewAUD (SoundType.SOUND_IN_UI_YES, false);
				//面板淡出
				anim_pop_player.SetInteger ("PopPlayerState", 1);
				//面板状态显示量更新
				MainMenuMain.instance.AccountInfoOpen (true);
		}
		public void PopPlayerSetButtonClick ()
		{
				//方法调用声音播放
				SoundManager.instance.PlayNewAUD (SoundType.SOUND_IN_UI_YES, false);
				//面板淡出
				anim_pop_player.SetInteger ("PopPlayerState", 1);
				//面板状态显示量更新
				MainMenuMain.instance.PopSetOpen (true);
		}
		public void PopPlayerAchievementButtonClick ()
		{
				//方法调用声音播放
				SoundManager.instance.PlayNewAUD (SoundType.SOUND_IN_UI_YES, false);
				//面板淡出
				anim_pop_player.SetInteger ("PopPlayerState", 1);
				//面板状态显示量更新
				MainMenuMain.instance.PopAchievementOpen (true);
		}
		public void PopPlayerCueButtonClick ()
		{
				//方法调用声音播放
				SoundManager.instance.PlayNewAUD (SoundType.SOUND_IN_UI_YES, false);
				//面板淡出
				anim_pop_player.SetInteger ("PopPlayerState", 1);
				//面板状态显示量更新
				MainMenuMain.instance.PopPackageOpen (true);
		}
		public void PopPlayerCloseEvent ()
		{
				//其它逻辑处理
				player_cue.destroyCue ();
				//面板状态显示量更新
				MainMenuMain.instance.PopPlayerOpen (false);
		}
}
