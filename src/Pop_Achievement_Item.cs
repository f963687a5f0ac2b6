using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// An achievement in its tab: icon, name, progress, and whether it is done; infoData is what its
/// info pop-up shows.
/// </summary>
public class Pop_Achievement_Item : MonoBehaviour
{
	public Image image_icon;
	public Text text_name;
	public Text text_progress;
	public Image image_bar;
	public GameObject go_complete;

	public NewOneAchievementsData infoData;

	public void InitAchievementItem (NewOneAchievementsData _data)
	{
		infoData = _data;
		image_icon.overrideSprite = ToolFunc.loadSprite ("" + _data.image);
		text_name.text = _data.name;
		text_progress.text = _data.currentValue + "/" + _data.value;
		image_bar.fillAmount = _data.value > 0 ? (float)_data.currentValue / _data.value : 1;
		go_complete.SetActive (_data.isComplete);
	}
}
