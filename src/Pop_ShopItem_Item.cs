/*
 * Shows one consumable item for sale and handles buying it. UpdateItem stores the ShopItemInfo,
 * looks up the item with ToolFunc.searchGoods, and fills the icon, name, description, price and
 * currency icon. There is no owned mark, and the buy button is not toggled. BuyButtonClick sends
 * the stored shopid and itemid. On code 0 the callback replaces the player's info, refreshes the
 * main menu, calls panel_pop_shop.InitData(3) and records the purchase. Other codes show
 * header.desc.
 */
using UnityEngine;
using UnityEngine.UI;


public class Pop_ShopItem_Item : MonoBehaviour {
	
	public Image image_itemIcon;
	public Text text_itemName;
	public Text text_itemInfo;
	public Button button_buy;
	public GameObject obj_priceType;
	public Text text_price;

	private ShopItemInfo shopGoodsInfo;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void UpdateItem(ShopItemInfo _data){
		
		shopGoodsInfo = _data;
		
		AllItemGoodsData _item = ToolFunc.searchGoods(shopGoodsInfo.item.itemid);
		
		// The icon index is itemid modulo 3000, so item 3002 loads "p_item_icon2".
		int _index = shopGoodsInfo.item.itemid%3000;
		string _spriteName = "p_item_icon" + _index;
		image_itemIcon.overrideSprite = ToolFunc.loadSprite(_spriteName);
		
		text_itemName.text = _item.name;
		// subtype counts from 1, so subtype 1 reads SHOP_ITEM_INFO[0]. Item 3003 shows only that
		// text, and every other item appends its addvalue.
		if(shopGoodsInfo.item.itemid == 3003){
			text_itemInfo.text = StaticText.SHOP_ITEM_INFO[(shopGoodsInfo.item.subtype)-1];
		}else{
			text_itemInfo.text = StaticText.SHOP_ITEM_INFO[(shopGoodsInfo.item.subtype)-1] + _item.addvalue;
		}
		
		ToolFunc.addMoneyIcon(shopGoodsInfo.pricetype, obj_priceType);
		text_price.text = "" + shopGoodsInfo.price;
	}
	
	public void BuyButtonClick()
	{
		Messager.Instance.BuyGoods(shopGoodsInfo.shopid, shopGoodsInfo.item.itemid, OnBuyItemComplete);
	}
	
	private void OnBuyItemComplete(Header header, string s)
	{
		if (header.code == 0)
		{
			BuyGoodsResp resp = JsonParser.ToObject<BuyGoodsResp>(s);
			Debug.Log("购买 " + shopGoodsInfo.item.itemid + " 成功!!!");
			PlayerManager.Instance.SelfInfo = resp.data.role;
			MainMenuMain.instance.UpdateMainMenuData();

			MainMenuMain.instance.panel_pop_shop.InitData(3);
			
			Umeng.GA.Buy(Statics.UME_ITEM+shopGoodsInfo.item.itemid, 1, shopGoodsInfo.price);
			TDGAItem.OnPurchase(Statics.UME_ITEM+shopGoodsInfo.item.itemid, 1, shopGoodsInfo.price);

			SoundManager.instance.PlayNewAUD(10, false);
			
			WarningManager.instance.ShowWarning(WarningManager.WARNING_TYPE_0, StaticText.TISP_BUY_OK);
		}
		else
		{
			WarningManager.instance.ShowWarning(WarningManager.WARNING_TYPE_0, header.desc);
		}
	}
}
