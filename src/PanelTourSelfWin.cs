/*
 * Shows the local player's tournament win screen on each enable. It fills name, level, title and
 * cup art from PlayerManager, and shows the won cue only when the current game names one. It then
 * tweens the award counter down to zero while the win counter climbs to the award over 2.5
 * seconds, and starts a coin burst. The tweens write the public int fields by name, and the
 * OnUpdate callbacks copy them into the labels.
 */
using UnityEngine;
using Holoville.HOTween;

public class PanelTourSelfWin : MonoBehaviour 
{
	public UIButton btn_backToMainMenu;
	public UISprite sprite_title;
	public UISprite sprite_back;
	public UISprite sprite_cup;
	public UISprite sprite_cue;
	public UISprite sprite_cueWon;
	
	public UISprite sprite_head;
	public UILabel lbl_nickname;
	public UILabel lbl_level;
	public UILabel lbl_awardCoins;
	public UILabel lbl_winCoins;
	
	/// <summary>
	/// HOTween tweens these fields by their name strings, so renaming them stops the counters
	/// animating.
	/// </summary>
	public int awardCoins;
	public int winCoins;

	void Awake()
	{
		EventDelegate.Add(btn_backToMainMenu.onClick, BackToMainMenu);
	}
	
	void OnEnable()
	{
		InitPanel();
	}
	
	void InitPanel()
	{
		lbl_nickname.text = PlayerManager.Instance.SelfInfo.nickname;
		lbl_level.text = PlayerManager.Instance.SelfInfo.level.ToString();
		awardCoins = PlayerManager.Instance.CurGameInfo.winaward;
		lbl_awardCoins.text = awardCoins.ToString();
		// Both counters are reset before the tweens start; for example, an award of 500 drains 500
		// to 0 in awardCoins while winCoins climbs from 0 to 500.
		winCoins = 0;
		lbl_winCoins.text = "0";
		
		sprite_title.spriteName = ToolFunc.RuleId2SpriteName(PlayerManager.Instance.CurGameInfo.ruleid);
		sprite_back.spriteName = sprite_title.spriteName + "_back";
		sprite_cup.spriteName = ToolFunc.RuleId2CupName(PlayerManager.Instance.CurGameInfo.ruleid);
		
		if(PlayerManager.Instance.CurGameInfo.wincuename != null)
		{
			sprite_cue.gameObject.SetActive(true);
			sprite_cueWon.gameObject.SetActive(true);
			sprite_cue.spriteName = ToolFunc.RemoveSuffix(PlayerManager.Instance.CurGameInfo.wincuename);
		}
		else
		{
			sprite_cue.gameObject.SetActive(false);
			sprite_cueWon.gameObject.SetActive(false);
		}
		
		HOTween.To(this, 2.5f, new TweenParms().Prop("awardCoins", 0).OnUpdate(UpdateAwardCoins));
		HOTween.To(this, 2.5f, new TweenParms().Prop("winCoins", PlayerManager.Instance.CurGameInfo.winaward).OnUpdate(UpdateWinCoins));
		
		BurstCoinsSystem.Instance.BurstWinTourCoins();
	}
	
	void UpdateAwardCoins()
	{
		lbl_awardCoins.text = awardCoins.ToString();
	}
	
	void UpdateWinCoins()
	{
		lbl_winCoins.text = winCoins.ToString();
	}
	
	//button function
	void BackToMainMenu()
	{
		PanelManager.Instance.Show(PanelManager.PANEL_MAIN_MENU);
	}
}
