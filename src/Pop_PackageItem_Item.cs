/*
 * Shows one consumable item of the backpack with its icon, name, count and description. The in-use
 * marker is always on and the use button is always hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class Pop_PackageItem_Item : MonoBehaviour
{

    public Image image_itemIcon;
    public Text text_itemName;
    public Text text_itemNum;
    public Text text_itemInfo;
    public Image image_using;
    public Button button_use;

    private PackageItemInfo packageItemInfo;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void UpdateItem(PackageItemInfo _data)
    {
        packageItemInfo = _data;

        AllItemGoodsData item = ToolFunc.searchGoods(packageItemInfo.itemid);

        // The icon index is the item id modulo 3000. For example, 3003 gives 3, so the sprite is
        // "p_item_icon3".
        int _index = packageItemInfo.itemid % 3000;

        string m_spStr = "p_item_icon" + _index;
        image_itemIcon.overrideSprite = ToolFunc.loadSprite(m_spStr);

        text_itemNum.text = StaticText.PACKAGE_ITEM_INFO[0] + packageItemInfo.num + StaticText.PACKAGE_ITEM_INFO[1];

        text_itemName.text = item.name;
        // The description is picked from SHOP_ITEM_INFO by subtype, counting from 1. Item 3003
        // shows that text alone, while every other item has addvalue appended.
        if (packageItemInfo.itemid == 3003)
        {
            text_itemInfo.text = StaticText.SHOP_ITEM_INFO[item.subtype - 1];
        }
        else
        {
            text_itemInfo.text = StaticText.SHOP_ITEM_INFO[item.subtype - 1] + item.addvalue;
        }
        image_using.gameObject.SetActive(true);
        button_use.gameObject.SetActive(false);
    }
}
