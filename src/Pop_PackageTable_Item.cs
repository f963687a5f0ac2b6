/*
 * Shows one owned table in the package list and lets the player equip it. UpdateTable stores the
 * record, looks up its static data with ToolFunc.searchTable, and fills the name, quality badge,
 * description and table picture. UseButtonClick sends the stored gid and itemid to
 * Messager.UseGoods, so UpdateTable must have run first. When header.code equals Header.SUCCEED,
 * OnUseItemComplete replaces the player's info with the returned role, calls
 * PopPackageLableButtonClick(1) on the package panel and records the use in both analytics
 * services. Any other code shows header.desc as a warning.
 */
using UnityEngine;
using UnityEngine.UI;

public class Pop_PackageTable_Item : MonoBehaviour {
	
	public Text text_tableName;
	public Image image_tableQuality;
	public Text text_tableInfo;

	public Image image_using;
	public Button button_use;

	public PackageTableInfo pakcageTableInfo;
	public Panel_GameTable pfb_table;
	
	public Image image_gameTable;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void UpdateTable(PackageTableInfo _data){
		
		pakcageTableInfo = _data;
		
		AllItemTableData _table = ToolFunc.searchTable(pakcageTableInfo.itemid);
		
		text_tableName.text = _table.name;
		
		int _grade = ToolFunc.getGrade(_table.grade);
		string _spriteName = "p_quality_" + _grade;
		image_tableQuality.overrideSprite = ToolFunc.loadSprite(_spriteName);
		image_tableQuality.SetNativeSize();
		
		// Both are switched on first and then one is hidden, so exactly one shows: useflag 0 keeps
		// the use button, and any other value keeps the in-use image.
		image_using.gameObject.SetActive(true);
		button_use.gameObject.SetActive(true);
		if(_data.useflag==0){//没有使用
			image_using.gameObject.SetActive(false);
		}else{
			button_use.gameObject.SetActive(false);
		}
		
		Debug.Log(" " + _table.name + " " + _table.addtypedesc);
		
		text_tableInfo.text = _table.addtypedesc;

		// The sprite index is Itemid modulo 1000, so item 2005 loads "shop_table5".
		image_gameTable.overrideSprite = ToolFunc.loadSprite("shop_table" + _table.Itemid%1000);


	}

	/// <summary>
	/// Scales this item to 105%, and SetScaleUp sets it back to 100%.
	/// </summary>
	public void SetScaleDown(){
		RectTransform rect = this.transform.GetComponent<RectTransform>();
		rect.localScale = new Vector3(1.05f , 1.05f , 1.05f);
	}
	
	public void SetScaleUp(){
		RectTransform rect = this.transform.GetComponent<RectTransform>();
		rect.localScale = new Vector3(1.0f , 1.0f , 1.0f);
	}
	
	public void UseButtonClick(){
		Messager.Instance.UseGoods(pakcageTableInfo.gid, pakcageTableInfo.itemid, OnUseItemComplete);
	}
	
	private void OnUseItemComplete(Header header, string s)
	{
		if (header.code == Header.SUCCEED)
		{
			UseGoodsResp resp = JsonParser.ToObject<UseGoodsResp>(s);

			SoundManager.instance.PlayNewAUD(SoundManager.ButtonOK, false);
			
			PlayerManager.Instance.SelfInfo = resp.data.role;
			MainMenuMain.instance.panel_pop_package.PopPackageLableButtonClick(1);
			
			Umeng.GA.Use(Statics.UME_TABLE+pakcageTableInfo.itemid, 1, 0);
			TDGAItem.OnUse(Statics.UME_TABLE+pakcageTableInfo.itemid, 1);
		}
		else {
			WarningManager.instance.ShowWarning(WarningManager.WARNING_TYPE_0, header.desc);
		}
	}
	
}
