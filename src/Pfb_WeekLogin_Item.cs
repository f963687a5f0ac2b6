using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A day of the week's login rewards: its reward, and whether it is today's, still to claim
/// (isGet 1), or past.
/// </summary>
public class Pfb_WeekLogin_Item : MonoBehaviour
{
	public Text text_day;
	public Image image_icon;
	public Text text_reward;
	public GameObject go_today;
	public GameObject go_got;

	public void InitData (Reward7Items _data, int _index, int _today)
	{
		GetItemData[] items = ToolFunc.getItemData (_data.gold, _data.diamond, _data.items);
		text_day.text = "" + (_index + 1);
		image_icon.overrideSprite = ToolFunc.loadSprite (ToolFunc.getItemIcon (items [0].itemID));
		text_reward.text = ToolFunc.getItemName (items [0].itemID) + "*" + items [0].itemNum;
		go_today.SetActive (_index == _today);
		go_got.SetActive (_index < _today || (_index == _today && _data.isGet != 1));
	}
}
