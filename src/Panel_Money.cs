/*
 * Shows coin and gold totals and opens the money popup on a money button press.
 */
using UnityEngine;
using UnityEngine.UI;

public class Panel_Money : MonoBehaviour {

	public Text text_coinsNum;
	public Text text_goldsNum;

	void Start () {
	}

	void Update () {
	
	}

	public void Panel_Money_OnButtonClick (int _buttonIndex)
	{
		SoundManager.instance.PlayNewAUD(SoundType.SOUND_IN_UI_BUTTON);
		MainMenuMain.instance.PopMoneyOpen(true);
		// The button index is passed straight through as the popup's initial data.
		MainMenuMain.instance.panel_pop_money.InitData(_buttonIndex);
	}

	public void UpdateMoney(){
		text_coinsNum.text = string.Empty + PlayerManager.Instance.SelfInfo.coins;
		text_goldsNum.text = string.Empty + PlayerManager.Instance.SelfInfo.golds;
	}

	public void UpdateMoney(int coin, int diamond){
		// Adds to the shown value, for example "1200" plus 300 gives "1500". Parsing needs the
		// text to already be an integer.
		text_coinsNum.text = string.Empty + (int.Parse(text_coinsNum.text) + coin);
		text_goldsNum.text = string.Empty + (int.Parse(text_goldsNum.text) + diamond);
	}

}
