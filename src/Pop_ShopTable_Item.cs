/*
 * Shows one table for sale and handles buying it. UpdateTable stores the ShopTableInfo and looks
 * up the table with ToolFunc.searchTable. It fills the quality badge, name, price and currency
 * icon, description and table picture, then shows either the owned mark or the buy button.
 * BuyButtonClick sends the stored shopid and itemid, so UpdateTable must run first. On code 0 the
 * callback replaces the player's info, refreshes the main menu, calls panel_pop_shop.InitData(1),
 * records the purchase in both analytics services and shows a purchase-done warning. Other codes
 * show header.desc. SetScaleDown and SetScaleUp resize the whole row.
 */
using UnityEngine;
using UnityEngine.UI;

public class Pop_ShopTable_Item : MonoBehaviour {
	
	public Text text_tableName;
	public Image image_tableQuality;
	public Text text_tableInfo;

	public Button button_buy;
	public Image image_isHave;

	public GameObject obj_priceType;
	public Text text_price;
	public ShopTableInfo shopTableInfo;
	public Panel_GameTable pfb_table;
	
	public Image image_gameTable;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void UpdateTable(ShopTableInfo _data){

		shopTableInfo = _data;
		AllItemTableData _table = ToolFunc.searchTable(shopTableInfo.item.itemid);

		Debug.Log("table name : " + _table.name);

		// ToolFunc.getGrade turns the table's grade into the number used in the badge name, so a
		// result of 2 loads "p_quality_2".
		int _grade = ToolFunc.getGrade(_table.grade);
		string _spriteName = "p_quality_" + _grade;
		image_tableQuality.overrideSprite = ToolFunc.loadSprite(_spriteName);
		image_tableQuality.SetNativeSize();

		text_tableName.text = _table.name;
		
		ToolFunc.addMoneyIcon(shopTableInfo.pricetype, obj_priceType);
		text_price.text = "" + shopTableInfo.price;
			
		text_tableInfo.text = _table.addtypedesc;

		// The picture index is Itemid modulo 1000, so table 2003 loads "shop_table3".
		image_gameTable.overrideSprite = ToolFunc.loadSprite("shop_table" + _table.Itemid%1000);


		// Both are hidden first and then exactly one is shown: an owned table shows the mark and
		// any other table shows the buy button.
		image_isHave.gameObject.SetActive(false);
		button_buy.gameObject.SetActive(false);
		if(shopTableInfo.isHave){
			image_isHave.gameObject.SetActive(true);
		}else{
			button_buy.gameObject.SetActive(true);
		}
	}

	public void BuyButtonClick()
	{
		Messager.Instance.BuyGoods(shopTableInfo.shopid, shopTableInfo.item.itemid, OnBuyItemComplete);
	}
	
	private void OnBuyItemComplete(Header header, string s)
	{
		if (header.code == 0)
		{
			BuyGoodsResp resp = JsonParser.ToObject<BuyGoodsResp>(s);
			Debug.Log("购买 " + shopTableInfo.item.itemid + " 成功!!!");
			PlayerManager.Instance.SelfInfo = resp.data.role;
			MainMenuMain.instance.UpdateMainMenuData();

			MainMenuMain.instance.panel_pop_shop.InitData(1);

			Umeng.GA.Buy(Statics.UME_TABLE+shopTableInfo.item.itemid, 1 , shopTableInfo.price);
			TDGAItem.OnPurchase(Statics.UME_TABLE+shopTableInfo.item.itemid, 1 , shopTableInfo.price);
			
			SoundManager.instance.PlayNewAUD(10, false);
			
			WarningManager.instance.ShowWarning(WarningManager.WARNING_TYPE_0, StaticText.TISP_BUY_OK);
		}
		else
		{
			WarningManager.instance.ShowWarning(WarningManager.WARNING_TYPE_0, header.desc);
		}
	}

	/// <summary>
	/// Scales the whole row to 105%, and SetScaleUp sets it back to 100%.
	/// </summary>
	public void SetScaleDown(){
		RectTransform rect = this.transform.GetComponent<RectTransform>();
		rect.localScale = new Vector3(1.05f , 1.05f , 1.05f);
	}
	
	public void SetScaleUp(){
		RectTransform rect = this.transform.GetComponent<RectTransform>();
		rect.localScale = new Vector3(1.0f , 1.0f , 1.0f);
	}
}
