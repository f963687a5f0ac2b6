using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One received item: its icon and "name*count".
/// </summary>
public class Pfb_GetItem : MonoBehaviour
{
	public Image image_icon;
	public Text text_item;

	public void updateItem (GetItemData _data)
	{
		image_icon.overrideSprite = ToolFunc.loadSprite (ToolFunc.getItemIcon (_data.itemID));
		text_item.text = ToolFunc.getItemName (_data.itemID) + "*" + _data.itemNum;
	}
}
