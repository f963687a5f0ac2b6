/*
 * Fills the shop pop-up one tab at a time. InitData greys every tab, hides every list, lights the
 * chosen tab, refreshes the money texts, clears that tab's old rows and asks the server for the
 * tab's goods by its shop type. The reply comes back through OnGetShopComplete, which parses it
 * and makes one row per entry, and only then shows the tab's scroll view. The close button sets
 * PopShopState from 0 to 1, and the close animation's end event tells the main menu the shop is
 * shut.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The shop, five tabs: cues, tables, characters, items and faces, each listed from the server
/// (GetShopType) every time it is chosen, with the player's coins and diamonds.
/// </summary>
public class Panel_Pop_Shop : MonoBehaviour
{
	/// <summary>
	/// The server's shop type of each tab, as for the package.
	/// </summary>
	private static readonly int[] SHOP_TYPE = { 2, 1, 5, 3, 4 };

	private Animator anim_pop_shop;

	/// <summary>
	/// These four arrays are indexed by tab, 0 to 4, in the same order as SHOP_TYPE and the switch
	/// in OnGetShopComplete.
	/// </summary>
	public Button[] button_lable;
	public Text[] text_lable;
	public ScrollRect[] scrollRect_panel;
	public Transform[] add_shop_item;

	public GameObject pfb_cue_item;
	public GameObject pfb_table_item;
	public GameObject pfb_hero_item;
	public GameObject pfb_item_item;
	public GameObject pfb_face_item;

	public Text text_coins;
	public Text text_golds;

	void Awake ()
	{
		anim_pop_shop = transform.GetComponent<Animator> ();
		anim_pop_shop.SetInteger ("PopShopState", 0);
	}

	public void InitData (int _index)
	{
		CloseAllPanel ();
		for (int i = 0; i < text_lable.Length; i++) {
			text_lable [i].text = StaticText.SHOP_LABLE [i];
		}
		// The chosen tab gets full colour and alpha 1, against the 0.5 grey that CloseAllPanel
		// just gave every tab.
		button_lable [_index].GetComponent<Image> ().color = new Color (1, 1, 1);
		button_lable [_index].GetComponent<CanvasGroup> ().alpha = 1;
		UpDateShopMoney ();
		// Destroy only takes effect at the end of the frame, so childCount and GetChild(i) stay
		// fixed while the loop walks all the old rows.
		for (int i = 0; i < add_shop_item [_index].childCount; i++) {
			Destroy (add_shop_item [_index].GetChild (i).gameObject);
		}
		// The closure keeps _index, so the reply fills the tab that was asked for.
		Messager.Instance.GetShopType (SHOP_TYPE [_index], delegate (Header header, string s) {
			OnGetShopComplete (_index, header, s);
		});
	}

	private void OnGetShopComplete (int _index, Header header, string s)
	{
		// On failure the warning shows the server's desc, and the tab's scroll view stays hidden
		// from CloseAllPanel.
		if (header.code != Header.SUCCEED) {
			WarningManager.instance.ShowWarning (WarningManager.WARNING_TYPE_0, header.desc);
			return;
		}
		switch (_index) {
		case 0:
			foreach (ShopCueInfo info in JsonParser.ToObject<GetShopCueResp> (s).data.shops) {
				AddItem (_index, pfb_cue_item).GetComponent<Pop_ShopCue_Item> ().UpdateCue (info);
			}
			break;
		case 1:
			foreach (ShopTableInfo info in JsonParser.ToObject<GetShopTableResp> (s).data.shops) {
				AddItem (_index, pfb_table_item).GetComponent<Pop_ShopTable_Item> ().UpdateTable (info);
			}
			break;
		case 2:
			ShopHeroInfo[] heroes = JsonParser.ToObject<GetShopHeroResp> (s).data.shops;
			for (int i = 0; i < heroes.Length; i++) {
				// Hero rows also get their position in the list.
				AddItem (_index, pfb_hero_item).GetComponent<Pop_ShopHero> ().UpdateHero (heroes [i], i);
			}
			break;
		case 3:
			foreach (ShopItemInfo info in JsonParser.ToObject<GetShopItemResp> (s).data.shops) {
				AddItem (_index, pfb_item_item).GetComponent<Pop_ShopItem_Item> ().UpdateItem (info);
			}
			break;
		case 4:
			foreach (ShopFaceInfo info in JsonParser.ToObject<GetShopFaceResp> (s).data.shops) {
				AddItem (_index, pfb_face_item).GetComponent<Pop_ShopFace> ().UpdateFace (info);
			}
			break;
		}
		scrollRect_panel [_index].gameObject.SetActive (true);
	}

	private GameObject AddItem (int _index, GameObject _pfb)
	{
		GameObject go = (GameObject)Instantiate (_pfb);
		go.transform.AddChild (add_shop_item [_index]);
		// The row is already parented, so the third row from prefab "X" is named "X3".
		go.name = _pfb.name + add_shop_item [_index].childCount;
		return go;
	}

	public void UpDateShopMoney ()
	{
		text_coins.text = "" + PlayerManager.Instance.SelfInfo.coins;
		text_golds.text = "" + PlayerManager.Instance.SelfInfo.golds;
	}

	public void CloseAllPanel ()
	{
		for (int i = 0; i < button_lable.Length; i++) {
			button_lable [i].GetComponent<Image> ().color = new Color (0.5f, 0.5f, 0.5f);
			button_lable [i].GetComponent<CanvasGroup> ().alpha = 0.5f;
			scrollRect_panel [i].gameObject.SetActive (false);
		}
	}

	public void PopShopLableButtonClick (int _index)
	{
		SoundManager.instance.PlayNewAUD (SoundType.SOUND_IN_UI_LABLE, false);
		InitData (_index);
	}

	public void PopShopCloseButtonClick ()
	{
		SoundManager.instance.PlayNewAUD (SoundType.SOUND_IN_UI_FALSE);
		anim_pop_shop.SetInteger ("PopShopState", 1);
	}

	/// <summary>
	/// Animation event at the end of the close animation.
	/// </summary>
	public void PopShopCloseEvent ()
	{
		MainMenuMain.instance.PopShopOpen (false);
	}
}
