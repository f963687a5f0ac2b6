/*
 * Drives the currency shop popup, which has two tabs, coins and diamonds. InitData dims both tabs,
 * highlights the chosen one, requests that tab's shop list and registers a handler for message
 * 4009. Each list reply builds its cards once and shows the tab's scroll panel. The payment
 * handler adds the granted gold to the local player, refreshes the main menu and passes the charge
 * to analytics calls. Closing goes through the animator, and PopMoneyCloseEvent removes the 4009
 * handler and tells the main menu the popup is closed.
 */
using UnityEngine;
using UnityEngine.UI;

public class Panel_Pop_Money : MonoBehaviour {

	private const int ITEM_X = 5;
	private const int ITEM_WIDTH = 174;

	/// <summary>
	/// Awake sets PopMoneyState to 0; the close button sets it to 1.
	/// </summary>
	private Animator anim_pop_money;

	public Button[] button_lable;

	public Text[] text_lable;
	//	0：金币， 1：钻石
	public ScrollRect[] scrollRect_panel;
		
	public Transform add_coin_item;
	public Transform add_diamond_item;

	public GameObject pfb_coin_item;
	public GameObject pfb_diamond_item;
	/// <summary>
	/// Built on the first list reply and never reset in this class, so later replies only set
	/// ToolFunc.staticSR.
	/// </summary>
	private Pop_MoneyCoin_Item[] go_coin_item;
	private Pop_MoneyDiamond_Item[] go_diamond_item;

	// Use this for initialization
	void Awake () {
		anim_pop_money = transform.GetComponent<Animator>();
		anim_pop_money.SetInteger("PopMoneyState",0);
	}
	
	void Start () {
	
	}

	void Update () {
		
	}
	//0：金币， 1：钻石
	public void InitData(int _index){
		CloseAllPanel();
		for(int i=0;i<text_lable.Length;i++){
			text_lable[i].text = StaticText.MONEY_LABLE[i];
		}
		Image _image = button_lable[_index].GetComponent<Image>();
		_image.color = new Color(1,1,1);
		CanvasGroup _canvasGroup = button_lable[_index].GetComponent<CanvasGroup>();
		_canvasGroup.alpha = 1;
		// Each tab index maps to its own shop request and callback; only 0 and 1 send a request.
		switch(_index){
		case 0:
			Messager.Instance.GetShopType(6, OnShowCoinPanelComplete);
			break;
		case 1:
			Messager.Instance.GetShopType(7, OnShowCashPanelComplete);
			break;
		}

		// Registers the payment handler for as long as the popup is open; PopMoneyCloseEvent
		// removes it by the same message id.
		MessageDispatcher.Instance.AddReceiveDelegate(4009, OnPaySuccessComplete);
	}

	/// <summary>
	/// On a zero header code with data, it adds addGold to SelfInfo, writes SelfInfo back,
	/// refreshes the menu and shows the recharge message. It then forwards addGold, amount and
	/// rechargeid to analytics. The sound plays on any zero code, even without data; any other code
	/// only shows a warning.
	/// </summary>
	private void OnPaySuccessComplete(Header header, string s){
		Debug.Log("OnPaySuccessComplete!!!");
		if (header.code == 0) {

			NewChargeResp response = JsonParser.ToObject<NewChargeResp>(s);

			if (header.code == 0 && response.data != null) {
				PlayerInfo _info = PlayerManager.Instance.SelfInfo;
				_info.golds += response.data.addGold;
				// With 500 golds and addGold 100, SelfInfo ends with 600 golds.
				PlayerManager.Instance.SelfInfo = _info;
				MainMenuMain.instance.UpdateMainMenuData();

				WarningManager.instance.ShowWarning(WarningManager.WARNING_TYPE_0, StaticText.TISP_RECHARGE_OK);
				//Umeng Virtual Curreny
				Umeng.GA.Pay(response.data.addGold, 1, response.data.amount);
				TDGAVirtualCurrency.OnChargeRequest(response.data.rechargeid + "",
				                                    response.data.rechargeid + "",
				                                    response.data.amount,"",
				                                    response.data.amount,
				                                    Quick_SDK.instance.getChannelName()+"");
			}
			SoundManager.instance.PlayNewAUD(4);
			
		}else {
			WarningManager.instance.ShowWarning(WarningManager.WARNING_TYPE_0, header.desc);
		}
	}
	
	public void PopMoneyLableButtonClick(int _index){
		SoundManager.instance.PlayNewAUD(SoundType.SOUND_IN_UI_LABLE);
		InitData(_index);
	}
	//0：金币， 1：钻石
	private void OnShowCoinPanelComplete(Header header, string s) {
		// The scroll panel is shown only after the cards are built; on failure it stays hidden, as
		// CloseAllPanel left it.
		if (header.code == Header.SUCCEED) {
			
			GetShopCoinResp response = JsonParser.ToObject<GetShopCoinResp>(s);
			
			UpdateMoneyCoin(response.data.shops);
			scrollRect_panel[0].gameObject.SetActive(true);
		}
		else 
		{
			WarningManager.instance.ShowWarning(WarningManager.WARNING_TYPE_0, header.desc);
			
		}
	}
	
	private void OnShowCashPanelComplete(Header header, string s) {
		if (header.code == Header.SUCCEED) {
			GetChargeInfoResp response = JsonParser.ToObject<GetChargeInfoResp>(s);
			UpdateMoneyDiamond(response.data);
			scrollRect_panel[1].gameObject.SetActive(true);
			// Collects each entry's code and logs it together with its index.
			string[] _s = new string[response.data.Length];
			for(int i=0;i<response.data.Length;i++){
				_s[i] = response.data[i].code;
				Debug.Log("_s["+i+"]"+_s[i]);
			}
		}
		else 
		{
			WarningManager.instance.ShowWarning(WarningManager.WARNING_TYPE_0, header.desc);
			
		}
	}

	/// <summary>
	/// Sizes the container for all items; two items give 5 + 179 * 2 = 363. It then instantiates,
	/// fills, parents and names each card, and registers it with scroll panel 0 at its index, with
	/// PopCoinItemClick as the callback.
	/// </summary>
	private void UpdateMoneyCoin(ShopCoinInfo[] shops){
		if(go_coin_item == null){
			go_coin_item = new Pop_MoneyCoin_Item[shops.Length];
			
			RectTransform r = (add_coin_item.transform).GetComponent<RectTransform>();
			float _y = r.sizeDelta.y;
			r.sizeDelta = new Vector2(ITEM_X+(ITEM_WIDTH+ITEM_X)*shops.Length,_y);
			for(int i=0;i<go_coin_item.Length;i++){
				GameObject go = Instantiate(pfb_coin_item);
				go_coin_item[i] = go.GetComponent<Pop_MoneyCoin_Item>();
				go_coin_item[i].SetCoinInfo(shops[i]);
				ToolFunc.AddChild(go.transform,add_coin_item);
				go.name = "Pop_MoneyCoin_Item"+i;
				ToolFunc.setScrollRectItem(go,scrollRect_panel[0], i, PopCoinItemClick);
			}
		}else{
			ToolFunc.staticSR = scrollRect_panel[0];
		}
		
	}
	
	public void PopCoinItemClick(int _index){
		
	}

	/// <summary>
	/// Same steps as UpdateMoneyCoin for the diamond tab, using scroll panel 1 and
	/// PopDiamondItemClick.
	/// </summary>
	private void UpdateMoneyDiamond(GetChargeInfoRespData[] _dataChargeInfo){
		if(go_diamond_item == null){
			go_diamond_item = new Pop_MoneyDiamond_Item[_dataChargeInfo.Length];
			
			RectTransform r = (add_diamond_item.transform).GetComponent<RectTransform>();
			float _y = r.sizeDelta.y;
			r.sizeDelta = new Vector2(ITEM_X+(ITEM_WIDTH+ITEM_X)*_dataChargeInfo.Length,_y);
			for(int i=0;i<go_diamond_item.Length;i++){
				GameObject go = Instantiate(pfb_diamond_item);
				go_diamond_item[i] = go.GetComponent<Pop_MoneyDiamond_Item>();
				go_diamond_item[i].SetDiamondInfo(_dataChargeInfo[i]);
				ToolFunc.AddChild(go.transform,add_diamond_item);
				go.name = "Pop_MoneyDiamond_Item"+i;
				ToolFunc.setScrollRectItem(go,scrollRect_panel[1], i, PopDiamondItemClick);
			}
		}else{
			ToolFunc.staticSR = scrollRect_panel[1];
		}
		
	}
	
	public void PopDiamondItemClick(int _index){
		
	}
	//----------------------------------------------------
	//	UI_Event
	//----------------------------------------------------
	public void CloseAllPanel(){
		// Dims each tab and hides its panel, so that InitData can highlight only the chosen one.
		for(int i=0;i<button_lable.Length;i++){
			Image _image = button_lable[i].GetComponent<Image>();
			_image.color = new Color(0.5f,0.5f,0.5f);
			CanvasGroup _canvasGroup = button_lable[i].GetComponent<CanvasGroup>();
			_canvasGroup.alpha = 0.5f;
			scrollRect_panel[i].gameObject.SetActive(false);
		}
	}

	public void PopMoneyCloseButtonClick(){
		SoundManager.instance.PlayNewAUD(SoundType.SOUND_IN_UI_FALSE);
		anim_pop_money.SetInteger("PopMoneyState",1);
	}
	
	public void PopMoneyCloseEvent(){
		// Unregisters the payment handler before the main menu marks the popup closed.
		MessageDispatcher.Instance.RemoveReceiveDelegate(4009);
		MainMenuMain.instance.PopMoneyOpen(false);
	}
	
	//	UI_Event
	//----------------------------------------------------
}
