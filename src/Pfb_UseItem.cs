/*
 * Shows an item count and lets a click mark the item for use, but only while the displayed count
 * parses above zero and the item is not already in use. SetUse plays the UI button sound and
 * toggles the in-use image.
 */
using UnityEngine;
using UnityEngine.UI;

public class Pfb_UseItem : MonoBehaviour 
{
	public Text text_itemNum;
	public Image img_itemUse;
	public bool isUse;

	void Start () 
	{
	    
	}

	void Update () 
	{
	
	}

	public void InitData(PackageItemInfo _data)
	{
		text_itemNum.text = string.Empty + _data.num;
	}

	public void SetUse(bool _use)
	{
		SoundManager.instance.PlayNewAUD(SoundType.SOUND_IN_UI_BUTTON, false);
		this.isUse = _use;
		this.img_itemUse.gameObject.SetActive(isUse);
	}

	public void OnButtonClick()
	{
		if (int.Parse(this.text_itemNum.text) > 0 && !this.isUse)
		{
			this.SetUse(true);
		}
	}
}
