/*
 * Shows one hero for sale and handles buying it. UpdateHero stores the ShopHeroInfo and looks up
 * the hero with ToolFunc.searchHero. From the hero's itemid it derives the icon and name sprites,
 * and from the row index it picks one of two backgrounds. It also fills the description, price and
 * currency icon, and the owned or buy state. BuyButtonClick sends the stored shopid and itemid. On
 * code 0 the callback replaces the player's info, refreshes the main menu, calls
 * panel_pop_shop.InitData(2) and records the purchase. Other codes show header.desc. SetScaleDown
 * and SetScaleUp resize only the background.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Pop_ShopHero : MonoBehaviour {
	
	public Image image_heroIcon;
	public Image image_bg;
	public Image image_heroName;
	public Text text_heroInfo;
	public Button button_buy;
	public Image image_isHave;
	public GameObject obj_priceType;
	public Text text_price;

	public ShopHeroInfo shopGoodsInfo;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void UpdateHero(ShopHeroInfo _data, int _index){

		shopGoodsInfo = _data;
		AllHeroData _hero = ToolFunc.searchHero(shopGoodsInfo.item.itemid);

		// The index is itemid modulo 5000, minus one, so hero 5001 gives 0 and loads
		// "shop_icon_hero0" and "shop_hero_name0".
		int _heroIndex = (_hero.itemid%5000)-1;
		image_heroIcon.overrideSprite = ToolFunc.loadSprite("shop_icon_hero" + _heroIndex);
		image_heroIcon.SetNativeSize();

		// Even indexes load "p_hero_bg0" and odd ones load "p_hero_bg1", so neighbouring rows
		// alternate.
		string _spriteName = "p_hero_bg" + _index%2;
		image_bg.overrideSprite = ToolFunc.loadSprite(_spriteName);

		text_heroInfo.text = "" + _hero.addtypedesc;

		image_heroName.overrideSprite = ToolFunc.loadSprite("shop_hero_name" + _heroIndex);
		image_heroName.SetNativeSize();

		ToolFunc.addMoneyIcon(shopGoodsInfo.pricetype, obj_priceType);
		text_price.text = "" + shopGoodsInfo.price;


		
		// Both are hidden first and then exactly one is shown, depending on isHave.
		image_isHave.gameObject.SetActive(false);
		button_buy.gameObject.SetActive(false);
		if(shopGoodsInfo.isHave){
			image_isHave.gameObject.SetActive(true);
		}else{
			button_buy.gameObject.SetActive(true);			
		}
	}

	public void BuyButtonClick(){
		Messager.Instance.BuyGoods(shopGoodsInfo.shopid, shopGoodsInfo.item.itemid, OnBuyHeroComplete);
	}
	
	private void OnBuyHeroComplete(Header header, string s)
	{
		if (header.code == 0)
		{
			BuyGoodsResp resp = JsonParser.ToObject<BuyGoodsResp>(s);
			Debug.Log("购买 " + shopGoodsInfo.item.itemid + " 成功!!!");
			PlayerManager.Instance.SelfInfo = resp.data.role;
			MainMenuMain.instance.UpdateMainMenuData();

			MainMenuMain.instance.panel_pop_shop.InitData(2);

			Umeng.GA.Buy(Statics.UME_HERO+shopGoodsInfo.item.itemid, 1 , shopGoodsInfo.price);
			TDGAItem.OnPurchase(Statics.UME_HERO+shopGoodsInfo.item.itemid, 1, shopGoodsInfo.price);
			
			SoundManager.instance.PlayNewAUD(10, false);
			
			WarningManager.instance.ShowWarning(WarningManager.WARNING_TYPE_0, StaticText.TISP_BUY_OK);
		}
		else
		{
			WarningManager.instance.ShowWarning(WarningManager.WARNING_TYPE_0, header.desc);
		}
	}

	/// <summary>
	/// Scales only image_bg to 105%, not the whole row. SetScaleUp returns it to 100%.
	/// </summary>
	public void SetScaleDown(){
		RectTransform rect = this.image_bg.transform.GetComponent<RectTransform>();
		rect.localScale = new Vector3(1.05f , 1.05f , 1.05f);
	}
	
	public void SetScaleUp(){
		RectTransform rect = this.image_bg.transform.GetComponent<RectTransform>();
		rect.localScale = new Vector3(1.0f , 1.0f , 1.0f);
	}

}
