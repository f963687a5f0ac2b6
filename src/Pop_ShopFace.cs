/*
 * Shows one face item for sale and handles buying it. UpdateFace stores the ShopFaceInfo, looks up
 * the name with ToolFunc.searchFace, and fills the icon, description, price and currency icon, and
 * the owned or buy state. BuyButtonClick sends the stored shopid and itemid, so UpdateFace must
 * run first. On code 0 the callback replaces the player's info, refreshes the main menu, calls
 * panel_pop_shop.InitData(4) and records the purchase. Other codes show header.desc.
 */
using UnityEngine;
using UnityEngine.UI;


public class Pop_ShopFace : MonoBehaviour {

	public Image image_itemIcon;
	public Text text_itemName;
	public Text text_itemInfo;
	public Button button_buy;
	public Image image_isHave;
	public GameObject obj_priceType;
	public Text text_price;

	private ShopFaceInfo shopGoodsInfo;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void UpdateFace(ShopFaceInfo _data){
	
		shopGoodsInfo = _data;
		
		AllItemFacesData _face = ToolFunc.searchFace(shopGoodsInfo.item.itemid);
		
		// The icon index is itemid modulo 4000, so item 4003 loads "p_face_icon3".
		int _index = shopGoodsInfo.item.itemid%4000;
		string _spriteName = "p_face_icon" + _index;
		image_itemIcon.overrideSprite = ToolFunc.loadSprite(_spriteName);
		
		text_itemName.text = _face.name;
		// Entry 0 always comes first, and subtype picks the second entry, so subtype must be a
		// valid index into SHOP_FACE_INFO.
		text_itemInfo.text = "" + StaticText.SHOP_FACE_INFO[0] + StaticText.SHOP_FACE_INFO[shopGoodsInfo.item.subtype];
		ToolFunc.addMoneyIcon(shopGoodsInfo.pricetype, obj_priceType);
		text_price.text = "" + shopGoodsInfo.price;


		
		// Both are hidden first, so only the owned mark or only the buy button ends up visible.
		image_isHave.gameObject.SetActive(false);
		button_buy.gameObject.SetActive(false);
		if(shopGoodsInfo.isHave){
			image_isHave.gameObject.SetActive(true);
		}else{
			button_buy.gameObject.SetActive(true);			
		}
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

			MainMenuMain.instance.panel_pop_shop.InitData(4);

			Umeng.GA.Buy(Statics.UME_ITEM+shopGoodsInfo.item.itemid, 1 , shopGoodsInfo.price);
			TDGAItem.OnPurchase(Statics.UME_ITEM+shopGoodsInfo.item.itemid, 1 , shopGoodsInfo.price);

			SoundManager.instance.PlayNewAUD(10, false);

			WarningManager.instance.ShowWarning(WarningManager.WARNING_TYPE_0, StaticText.TISP_BUY_OK);
		}
		else
		{
			WarningManager.instance.ShowWarning(WarningManager.WARNING_TYPE_0, header.desc);
		}
	}
}
