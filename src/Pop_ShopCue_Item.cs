/*
 * Shows one cue for sale and handles buying it. UpdateCue stores the ShopCueInfo and looks up the
 * cue's static data with ToolFunc.searchCue. It then fills the quality badge, name, price and
 * currency icon, plus the labels and values for power, spin and line, and passes the item id to
 * the pfb_cue preview. BuyButtonClick sends shopid together with pfb_cue.cueItemID, which comes
 * from the preview component and not from shopCueInfo. On code 0 the callback replaces the
 * player's info, refreshes the main menu, calls panel_pop_shop.InitData(0) and records the
 * purchase. Other codes show header.desc.
 */
using UnityEngine;
using UnityEngine.UI;

public class Pop_ShopCue_Item : MonoBehaviour {
	
	public Text text_cueName;
	public Button button_buy;
	public Image image_isHave;
	public GameObject obj_priceType;
	public Text text_price;
	public Image image_cueQuality;

	public Text[] text_cueInfoName;
	public Text text_cueInfo0;
	public Text text_cueInfo1;
	public Text text_cueInfo2;
	
	public ShopCueInfo shopCueInfo;
	public Panel_GameCue pfb_cue;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void UpdateCue(ShopCueInfo _data){

		shopCueInfo = _data;

		AllItemCueData _cue = ToolFunc.searchCue(shopCueInfo.item.itemid);
		
		int _grade = ToolFunc.getGrade(_cue.grade);
		string _spriteName = "p_quality_" + _grade;
		image_cueQuality.overrideSprite = ToolFunc.loadSprite(_spriteName);
		image_cueQuality.SetNativeSize();
		
		text_cueName.text = _cue.name;
		ToolFunc.addMoneyIcon(shopCueInfo.pricetype, obj_priceType);
		text_price.text = "" + shopCueInfo.price;
		
		// Labels take SHOP_CUE_INFO entries by position, so that array needs at least as many
		// entries as text_cueInfoName has labels.
		for(int i=0; i<text_cueInfoName.Length; i++)
		{
			text_cueInfoName[i].text = StaticText.SHOP_CUE_INFO[i];
		}

		text_cueInfo0.text = "" + _cue.power;
		text_cueInfo1.text = "" + _cue.spin;
		text_cueInfo2.text = "" + _cue.line;
		
		pfb_cue.UpdateCue(_cue.Itemid);

		// Both are hidden first and then exactly one is shown: an owned cue shows the owned mark
		// and any other cue shows the buy button.
		image_isHave.gameObject.SetActive(false);
		button_buy.gameObject.SetActive(false);
		if(shopCueInfo.isHave){
			image_isHave.gameObject.SetActive(true);
		}else{
			button_buy.gameObject.SetActive(true);
		}
	}



	public void BuyButtonClick()
	{
		Messager.Instance.BuyGoods(shopCueInfo.shopid, pfb_cue.cueItemID, OnBuyItemComplete);
	}
	
	private void OnBuyItemComplete(Header header, string s)
	{
		if (header.code == 0)
		{
			BuyGoodsResp resp = JsonParser.ToObject<BuyGoodsResp>(s);
			Debug.Log("购买 " + pfb_cue.cueItemID + " 成功!!!");
			PlayerManager.Instance.SelfInfo = resp.data.role;
			MainMenuMain.instance.UpdateMainMenuData();

			MainMenuMain.instance.panel_pop_shop.InitData(0);
			
			Umeng.GA.Buy(Statics.UME_CUE+shopCueInfo.item.itemid, 1 , shopCueInfo.price);
			TDGAItem.OnPurchase(Statics.UME_CUE+shopCueInfo.item.itemid, 1, shopCueInfo.price);

			SoundManager.instance.PlayNewAUD(10, false);
			
			WarningManager.instance.ShowWarning(WarningManager.WARNING_TYPE_0, StaticText.TISP_BUY_OK);
		}
		else
		{
			WarningManager.instance.ShowWarning(WarningManager.WARNING_TYPE_0, header.desc);
		}
	}
}
