/*
 * On each enable, fills the tournament result panel for the winner held in PlayerManager's
 * TourWinnerInfo, with the award and rule-based title art taken from the current game info; the
 * button returns to the main menu.
 */
using UnityEngine;

public class PanelTourOtherWin : MonoBehaviour 
{
	public UIButton btn_backToMainMenu;
	public UISprite sprite_title;
	public UISprite sprite_back;
	
	public UISprite sprite_head;
	public UILabel lbl_nickname;
	public UILabel lbl_level;
	public UILabel lbl_awardCoins;
	public UILabel lbl_tourWins;
	public UILabel lbl_winRate;
	public UILabel lbl_totalWins;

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
		PlayerInfo player = PlayerManager.Instance.TourWinnerInfo;
		lbl_nickname.text = player.nickname;
		lbl_level.text = player.level.ToString();
		lbl_awardCoins.text = PlayerManager.Instance.CurGameInfo.winaward.ToString();
		
		sprite_title.spriteName = ToolFunc.RuleId2SpriteName(PlayerManager.Instance.CurGameInfo.ruleid);
		// The backdrop sprite name is the title sprite name plus "_back", so both sprites must
		// follow that naming.
		sprite_back.spriteName = sprite_title.spriteName + "_back";
		
		lbl_tourWins.text = player.tournamentwon.ToString() + " - " + player.totaltournament.ToString();
		// Win rate as a percentage with two decimals; for example, 3 wins out of 8 tournaments
		// gives "37.50%".
		lbl_winRate.text = ((float)player.tournamentwon / (float)player.totaltournament * 100).ToString("f2") + "%";
		lbl_totalWins.text = player.winnings.ToString();
	}
	
	//button function
	void BackToMainMenu()
	{
		PanelManager.Instance.Show(PanelManager.PANEL_MAIN_MENU);
	}
}
