/*
 * Runs a tabbed inventory popup. Choosing a tab greys every tab button, hides every scroll panel,
 * highlights the chosen tab, destroys that tab's old item objects and asks Messager for one
 * package type, passing a tab-specific callback. Each callback first compares lableIndex with its
 * own tab so a late reply for a tab the user already left is dropped. On success it parses the
 * JSON, sizes the tab's scroll content from the entry count, fills it with one prefab instance per
 * entry and shows the panel; on failure it shows a warning. Closing sets the Animator state to 1,
 * and PopPackageCloseEvent may then open the shop, refresh red points and close the popup.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Panel_Pop_Package : MonoBehaviour
{
		/// <summary>
		/// Its integer parameter "PopPackageState" is set to 0 in Awake and to 1 by both close
		/// paths.
		/// </summary>
		private Animator anim_pop_package;

		//顶部栏标签按钮
		public Button[] button_lable;
		//顶部栏文本
		public Text[] text_lable;
		//滚动面板
		public ScrollRect[] scrollRect_panel;

		//商品--道具卡--滚动面板Content高度
		private const int ITEM_CUE_Y = 10;
		/// <summary>
		/// Vertical spacing and row height of the cue list, one entry per row: 3 entries give 10 +
		/// (101 + 10) * 3 = 343 as the content height.
		/// </summary>
		private const int ITEM_CUE_HIGHT = 96 + 5;

		//商品--英雄--滚动面板Content宽度
		private const int ITEM_HERO_X = 30;
		/// <summary>
		/// The hero list grows in width, not height: 2 heroes give 30 + (291 + 30) * 2 = 672.
		/// </summary>
		private const int ITEM_HERO_WIDTH = 291;

		//商品--桌布--滚动面板Content高度
		private const int ITEM_TABLE_Y = 30;
		/// <summary>
		/// Cell height and gap for the grid tabs; the item and face tabs reuse these values as well
		/// as the table tab.
		/// </summary>
		private const int ITEM_TABLE_HIGHT = 346;
		/// <summary>
		/// Columns per grid row: 5 entries need 2 rows, so the height is 30 + (346 + 30) * 2 = 782.
		/// </summary>
		private const int ITEM_TABLE_COL_NUM = 4;

		//商品--道具卡--滚动面板Cue数据数组
		private GoodsItem[] goodsCue;
		//商品--桌布--滚动面板Table数据数组
		private GoodsItem[] goodsTable;
		//商品--特殊道具--滚动面板Item数据数组
		private GoodsItem[] goodsItem;

		//商品--道具卡--模拟数据数组
		private GoodsItem_Cue[] simulation_Cue;
		//商品--桌布--模拟数据数组
		private GoodsItem_Table[] simulation_Table;
		//商品--特殊道具--模拟数据数组
		private GoodsItem_Item[] simulation_Item;

		//商品-道具卡-滚动面板Content的Transform
		public Transform add_packageCue_item;
		//商品--道具卡--面板Item预制体
		public GameObject pfb_packageCue_item;
		//商品--道具卡--面板Item对象数组
		public Pop_PackageCue_Item[] go_packageCue_item;
		/// <summary>
		/// Set only by PopCueItemClick, and only while ToolFunc.canClick is true; it is public so
		/// other objects can read which cue was opened.
		/// </summary>
		public int selectCueIndex;

		//商品-桌布-滚动面板Content的Transform
		public Transform add_packageTable_item;
		//商品--桌布--面板Item预制体
		public GameObject pfb_packageTable_item;
		//商品--桌布--面板Item对象数组
		private Pop_PackageTable_Item[] go_packageTable_item;

		//商品-英雄-滚动面板Content的Transform
		public Transform add_packageHero;
		//商品--英雄--面板Item预制体
		public GameObject pfb_packageHero;
		//商品--英雄--面板Item对象数组
		private Pop_PackageHero[] go_packageHero;

		//商品-特殊道具-滚动面板Content的Transform
		public Transform add_packageItem_item;
		//商品--特殊道具--面板Item预制体
		public GameObject pfb_packageItem_item;
		//商品--特殊道具--面板Item对象数组
		private Pop_PackageItem_Item[] go_packageItem_item;

		//商品-其它-滚动面板Content的Transform
		public Transform add_packageFace;
		//商品--其它--面板Item预制体
		public GameObject pfb_packageFace;
		//商品--其它--面板Item对象数组
		private Pop_PackageFace[] go_packageFace;

		//进商城的状态
		private bool isToShop;

		// The tab chosen last; a reply for another tab that comes after it is dropped.
		private int lableIndex;

		private void Awake ()
		{
				Debug.Log ("Panel_Pop_Package Awake!!!");
				anim_pop_package = this.transform.GetComponent<Animator> ();
				anim_pop_package.SetInteger ("PopPackageState", 0);
				// Cleared here so that a plain close does not open the shop; only PopPackageToShop
				// sets it.
				isToShop = false;
		}
		// Use this for initialization
		private void Start ()
		{
				Debug.Log ("Panel_Pop_Package Start!!!");
		}
	
		// Update is called once per frame
		private void Update ()
		{
	
		}

		/// <summary>
		/// _index must be valid for button_lable and scrollRect_panel. Tabs 0 to 4 request package
		/// types 2, 1, 5, 3 and 4. The tab's objects are cleared before the request so the matching
		/// Init method finds a null array and rebuilds. Any other index sends no request, so every
		/// tab stays greyed.
		/// </summary>
		public void InitData (int _index)
		{
				//关闭全部面板数据与数据显示
				CloseAllPanel ();
				// Stored before the request is sent so that the callback's tab check compares
				// against this choice.
				lableIndex = _index;
				Image image = button_lable [_index].GetComponent<Image> ();
				image.color = new Color (1, 1, 1);
				CanvasGroup canvasGroup = button_lable [_index].GetComponent<CanvasGroup> ();
				canvasGroup.alpha = 1;
				//设置标签文本
				for (int i = 0; i < text_lable.Length; i++) {
						// SHOP_LABLE must have at least as many entries as text_lable.
						text_lable [i].text = StaticText.SHOP_LABLE [i];
				}
				switch (_index) {
				case 0:
						ClearPopPackageCueData ();
						Messager.Instance.GetPackageType (2, OnGetPackageCueComplete);
						break;
				case 1:
						ClearPopPackageTableData ();
						Messager.Instance.GetPackageType (1, OnGetPackageTableComplete);
						break;
				case 2:
						ClearPopPackageHeroData ();
						Messager.Instance.GetPackageType (5, OnGetPackageHeroComplete);
						break;
				case 3:
						ClearPopPackageItemData ();
						Messager.Instance.GetPackageType (3, OnGetPackageItemComplete);
						break;
				case 4:
						ClearPopPackageFaceData ();
						Messager.Instance.GetPackageType (4, OnGetPackageFaceComplete);
						break;
				}
		}

		public void PopPackageLableButtonClick (int _index)
		{
				//方法调用声音播放
				SoundManager.instance.PlayNewAUD (SoundType.SOUND_IN_UI_LABLE, false);
				//各个启动操作
				InitData (_index);
		}

		/// <summary>
		/// 道具卡-请求回调函数
		/// </summary>
		private void OnGetPackageCueComplete (Header header, string s)
		{
				// The user has switched tabs since this request was sent, so the reply is ignored.
				if (lableIndex != 0) {
						return;
				}
				if (header.code == Header.SUCCEED) {
						GetPackageCueResp packageCueResp = JsonParser.ToObject<GetPackageCueResp> (s);
						InitPopPackageCueData (packageCueResp.data);
						// CloseAllPanel hid this panel; it becomes visible again only after a
						// successful reply, so on failure it stays hidden.
						scrollRect_panel [0].gameObject.SetActive (true);
				} else {
						WarningManager.instance.ShowWarning (WarningManager.WARNING_TYPE_0, header.desc);
				}
		}

		/// <summary>
		/// 桌布-请求回调函数
		/// </summary>
		private void OnGetPackageTableComplete (Header header, string s)
		{
				if (lableIndex != 1) {
						return;
				}
				if (header.code == Header.SUCCEED) {
						GetPackageTableResp packageTableResp = JsonParser.ToObject<GetPackageTableResp> (s);
						InitPopPackageTableData (packageTableResp.data);
						scrollRect_panel [1].gameObject.SetActive (true);
				} else {
						WarningManager.instance.ShowWarning (WarningManager.WARNING_TYPE_0, header.desc);
				}
		}

		/// <summary>
		/// 英雄-请求回调函数
		/// </summary>
		private void OnGetPackageHeroComplete (Header header, string s)
		{
				if (lableIndex != 2) {
						return;
				}
				if (header.code == Header.SUCCEED) {
						GetPackageHeroResp packageHeroResp = JsonParser.ToObject<GetPackageHeroResp> (s);
						if (packageHeroResp.data.Length > 0) {
								// Guarded so that an empty list does not index element 0.
								Debug.Log ("!!!!!!" + packageHeroResp.data.Length + "" + packageHeroResp.data [0].itemid);
						}
						InitPopPackageHeroData (packageHeroResp.data);
						scrollRect_panel [2].gameObject.SetActive (true);
				} else {
						WarningManager.instance.ShowWarning (WarningManager.WARNING_TYPE_0, header.desc);
				}
		}

		/// <summary>
		/// 特殊道具-请求回调函数
		/// </summary>
		private void OnGetPackageItemComplete (Header header, string s)
		{
				if (lableIndex != 3) {
						return;
				}
				if (header.code == Header.SUCCEED) {
						GetPackageItemResp packageItemResp = JsonParser.ToObject<GetPackageItemResp> (s);
						InitPopPackageItemData (packageItemResp.data);
						scrollRect_panel [3].gameObject.SetActive (true);
				} else {
						WarningManager.instance.ShowWarning (WarningManager.WARNING_TYPE_0, header.desc);
				}
		}

		/// <summary>
		/// 其它-请求回调函数
		/// </summary>
		private void OnGetPackageFaceComplete (Header header, string s)
		{
				if (lableIndex != 4) {
						return;
				}
				if (header.code == Header.SUCCEED) {
						GetPackageFaceResp packageFaceResp = JsonParser.ToObject<GetPackageFaceResp> (s);
						InitPopPackageFaceData (packageFaceResp.data);
						scrollRect_panel [4].gameObject.SetActive (true);
				} else {
						WarningManager.instance.ShowWarning (WarningManager.WARNING_TYPE_0, header.desc);
				}
		}

		/// <summary>
		/// 道具卡更新函数
		/// </summary>
		private void ClearPopPackageCueData ()
		{
				Debug.Log ("ClearPopPackageCueData");
				// Unity's Destroy is deferred to the end of the frame, so childCount does not drop
				// during the loop and i reaches every child.
				for (int i = 0; i < add_packageCue_item.transform.childCount; i++) {
						GameObject g = add_packageCue_item.transform.GetChild (i).gameObject;
						GameObject.Destroy (g);
				}
				// Clearing the array makes InitPopPackageCueData build new objects on the next
				// reply instead of taking its else branch.
				go_packageCue_item = null;
		}

		/// <summary>
		/// 桌布更新函数
		/// </summary>
		private void ClearPopPackageTableData ()
		{
				for (int i = 0; i < add_packageTable_item.transform.childCount; i++) {
						GameObject g = add_packageTable_item.transform.GetChild (i).gameObject;
						GameObject.Destroy (g);
				}
				go_packageTable_item = null;
		}

		/// <summary>
		/// 英雄更新函数
		/// </summary>
		private void ClearPopPackageHeroData ()
		{
				for (int i = 0; i < add_packageHero.transform.childCount; i++) {
						GameObject g = add_packageHero.transform.GetChild (i).gameObject;
						GameObject.Destroy (g);
				}
				go_packageHero = null;
		}

		/// <summary>
		/// 道具更新函数
		/// </summary>
		private void ClearPopPackageItemData ()
		{
				for (int i = 0; i < add_packageItem_item.transform.childCount; i++) {
						GameObject g = add_packageItem_item.transform.GetChild (i).gameObject;
						GameObject.Destroy (g);
				}
				go_packageItem_item = null;
		}

		/// <summary>
		/// 其它更新函数
		/// </summary>
		private void ClearPopPackageFaceData ()
		{
				for (int i = 0; i < add_packageFace.transform.childCount; i++) {
						GameObject g = add_packageFace.transform.GetChild (i).gameObject;
						GameObject.Destroy (g);
				}
				go_packageFace = null;
		}

		/// <summary>
		/// 道具卡初始化函数
		/// </summary>
		private void InitPopPackageCueData (PackageCueInfo[] _data)
		{
				int length = _data.Length;
				// If the array already exists, nothing is rebuilt; the else branch only points
				// ToolFunc.staticSR at this tab's scroll rect.
				if (go_packageCue_item == null) {
						go_packageCue_item = new Pop_PackageCue_Item[length];
						RectTransform rect_add_packageCue_item = add_packageCue_item.transform.GetComponent<RectTransform> ();
						float x = rect_add_packageCue_item.sizeDelta.x;
						float y = ITEM_CUE_Y + (ITEM_CUE_HIGHT + ITEM_CUE_Y) * _data.Length;
						rect_add_packageCue_item.sizeDelta = new Vector2 (x, y);
						for (int i = 0; i < go_packageCue_item.Length; i++) {
								GameObject g = (GameObject)Instantiate (pfb_packageCue_item);
								go_packageCue_item [i] = g.GetComponent<Pop_PackageCue_Item> ();
								ToolFunc.AddChild (g.transform, add_packageCue_item);
								g.name = "Pop_PackageCue_Item" + i;
								go_packageCue_item [i].UpdateCue (_data [i]);
								// Registers the click with position i, which PopCueItemClick then
								// uses to index go_packageCue_item.
								ToolFunc.setScrollRectItem (g, scrollRect_panel [0], i, PopCueItemClick);
						}
				} else {
						ToolFunc.staticSR = scrollRect_panel [0];
				}
		}
		public void PopCueItemClick (int _index)
		{
				// Clicks are ignored while ToolFunc.canClick is false.
				if (ToolFunc.canClick) {
						selectCueIndex = _index;
						MainMenuMain.instance.panel_pop_cueInfo.Open ();
						// Opens the cue info panel first, then fills it with the info held by the
						// clicked item object.
						MainMenuMain.instance.panel_pop_cueInfo.InitData (go_packageCue_item [_index].packageCueInfo); 
				}
		}

		/// <summary>
		/// 桌布初始化函数
		/// </summary>
		private void InitPopPackageTableData (PackageTableInfo[] _data)
		{
				int length = _data.Length;
				if (go_packageTable_item == null) {
						go_packageTable_item = new Pop_PackageTable_Item[length];
						RectTransform rect_add_packageTable_item = add_packageTable_item.transform.GetComponent<RectTransform> ();
						float x = rect_add_packageTable_item.sizeDelta.x;
						// Rounds up to whole rows: 8 entries give 2 rows, 9 give 3, and 0 give 0,
						// so an empty list leaves a height of 30.
						int rowCount = (_data.Length % ITEM_TABLE_COL_NUM == 0) ? (_data.Length / ITEM_TABLE_COL_NUM) : (_data.Length / ITEM_TABLE_COL_NUM + 1);
						float y = ITEM_TABLE_Y + (ITEM_TABLE_HIGHT + ITEM_TABLE_Y) * rowCount;
						rect_add_packageTable_item.sizeDelta = new Vector2 (x, y);
						for (int i = 0; i < go_packageTable_item.Length; i++) {
								GameObject g = (GameObject)Instantiate (pfb_packageTable_item);
								go_packageTable_item [i] = g.GetComponent<Pop_PackageTable_Item> ();
								ToolFunc.AddChild (g.transform, add_packageTable_item);
								g.name = "Pop_PackageTable_Item" + i;
								go_packageTable_item [i].UpdateTable (_data [i]);
								ToolFunc.setScrollRectItem (g, scrollRect_panel [1], i, PopTableItemClick);
						}
				} else {
						ToolFunc.staticSR = scrollRect_panel [1];
				}
		}
		public void PopTableItemClick (int _index)
		{
				if (ToolFunc.canClick) {
						// The remainder of itemid by 1000 is passed as the table image index, for
						// example 1003 gives 3.
						MainMenuMain.instance.panel_pop_tableShow.setTableImg ((go_packageTable_item [_index].pakcageTableInfo.itemid % 1000));
						MainMenuMain.instance.PopTableShowOpen (true); 
				}
		}

		public void InitPopPackageHeroData (PackageHeroInfo[] _data)
		{
				int length = _data.Length;
				if (go_packageHero == null) {
						go_packageHero = new Pop_PackageHero[length];
						RectTransform rect_add_packageHero = add_packageHero.transform.GetComponent<RectTransform> ();
						float y = rect_add_packageHero.sizeDelta.y;
						// Keeps the current height and replaces only the width, because heroes are
						// laid out in one row.
						rect_add_packageHero.sizeDelta = new Vector2 (ITEM_HERO_X + (ITEM_HERO_WIDTH + ITEM_HERO_X) * _data.Length, y);
						for (int i = 0; i < go_packageHero.Length; i++) {
								GameObject g = (GameObject)Instantiate (pfb_packageHero);
								go_packageHero [i] = g.GetComponent<Pop_PackageHero> ();
								ToolFunc.AddChild (g.transform, add_packageHero);
								g.name = "Pfb_PackageHero" + i;
								// UpdateHero also receives the position i.
								go_packageHero [i].UpdateHero (_data [i], i);
								ToolFunc.setScrollRectItem (g, scrollRect_panel [2], i, PopHeroClick);
						}
				} else {
						ToolFunc.staticSR = scrollRect_panel [2];
				}
		}
		public void PopHeroClick (int _index)
		{
				if (ToolFunc.canClick) {
						// The hero index passed on is itemid % 5000 - 1, for example 5002 gives 1.
						MainMenuMain.instance.panel_pop_heroShow.initData (go_packageHero [_index].pakcageHeroInfo.itemid % 5000 - 1);
						MainMenuMain.instance.PopHeroShowOpen (true); 
				}
		}

		/// <summary>
		/// 特殊道具初始化函数
		/// </summary>
		private void InitPopPackageItemData (PackageItemInfo[] _data)
		{
				int length = _data.Length;
				if (go_packageItem_item == null) {
						go_packageItem_item = new Pop_PackageItem_Item[length];
						RectTransform rect_add_packageItem_item = add_packageItem_item.transform.GetComponent<RectTransform> ();
						float x = rect_add_packageItem_item.sizeDelta.x;
						// Laid out as a 4-column grid with the table tab's constants.
						int rowCount = (_data.Length % ITEM_TABLE_COL_NUM == 0) ? (_data.Length / ITEM_TABLE_COL_NUM) : (_data.Length / ITEM_TABLE_COL_NUM + 1);
						float y = ITEM_TABLE_Y + (ITEM_TABLE_HIGHT + ITEM_TABLE_Y) * rowCount;
						rect_add_packageItem_item.sizeDelta = new Vector2 (x, y);
						for (int i = 0; i < go_packageItem_item.Length; i++) {
								GameObject g = (GameObject)Instantiate (pfb_packageItem_item);
								go_packageItem_item [i] = g.GetComponent<Pop_PackageItem_Item> ();
								ToolFunc.AddChild (g.transform, add_packageItem_item);
								g.name = "Pop_PackageItem_Item" + i;
								// Unlike the cue, table and hero tabs, no setScrollRectItem call
								// is made here, so these tiles get no click callback from this
								// class.
								go_packageItem_item [i].UpdateItem (_data [i]); 
						}
				} else {
						ToolFunc.staticSR = scrollRect_panel [3];
				}
		}

		/// <summary>
		/// 其它初始化函数
		/// </summary>
		public void InitPopPackageFaceData (PackageFaceInfo[] _data)
		{
				int length = _data.Length;
				if (go_packageFace == null) {
						go_packageFace = new Pop_PackageFace[length];
						RectTransform rect_add_packageFace = add_packageFace.transform.GetComponent<RectTransform> ();
						float x = rect_add_packageFace.sizeDelta.x;
						int rowCount = (_data.Length % ITEM_TABLE_COL_NUM == 0) ? (_data.Length / ITEM_TABLE_COL_NUM) : (_data.Length / ITEM_TABLE_COL_NUM + 1);
						float y = ITEM_TABLE_Y + (ITEM_TABLE_HIGHT + ITEM_TABLE_Y) * rowCount;
						rect_add_packageFace.sizeDelta = new Vector2 (x, y);
						for (int i = 0; i < go_packageFace.Length; i++) {
								GameObject g = (GameObject)Instantiate (pfb_packageFace);
								go_packageFace [i] = g.GetComponent<Pop_PackageFace> ();
								ToolFunc.AddChild (g.transform, add_packageFace);
								g.name = "Pop_PackageFace" + i;
								// As with the item tab, no click callback is registered for these
								// tiles.
								go_packageFace [i].UpdateFace (_data [i]); 
						}
				} else {
						ToolFunc.staticSR = scrollRect_panel [4];
				}
		}


		public void CloseAllPanel ()
		{
				// Indexes scrollRect_panel with the same i, so scrollRect_panel needs at least as
				// many entries as button_lable.
				for (int i = 0; i < button_lable.Length; i++) {
						Image image = button_lable [i].GetComponent<Image> ();
						image.color = new Color (0.5f, 0.5f, 0.5f);
						CanvasGroup canvasGroup = button_lable [i].GetComponent<CanvasGroup> ();
						canvasGroup.alpha = 0.5f;
						scrollRect_panel [i].gameObject.SetActive (false);
				}

		}

		public void PopPackageCloseButtonClick ()
		{
				SoundManager.instance.PlayNewAUD (SoundType.SOUND_IN_UI_FALSE, false);
				// Only starts the Animator's close state; the popup itself is closed in
				// PopPackageCloseEvent.
				anim_pop_package.SetInteger ("PopPackageState", 1);
		}
		public void PopPackageToShop ()
		{
				// PopPackageCloseEvent reads this flag to decide whether to open the shop after
				// the popup closes.
				isToShop = true;
				anim_pop_package.SetInteger ("PopPackageState", 1);
		}
	
		public void PopPackageCloseEvent ()
		{
				if (isToShop) {
						// Reset before opening the shop so that a later plain close does not open
						// it again.
						isToShop = false;
						MainMenuMain.instance.PopShopOpen (true);
				}
				// Red points are refreshed on every close, and the popup is then marked closed
				// through MainMenuMain.
				MainMenuMain.instance.UpdateRedPoint ();
				MainMenuMain.instance.PopPackageOpen (false);
		} 
}
