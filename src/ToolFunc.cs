using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// An item received: its id and count. Coins and diamonds have ids of their own.
/// </summary>
public class GetItemData
{
	public int itemID;
	public int itemNum;
}

/// <summary>
/// Helpers shared by the screens: list rows, sprites, item look-ups in the catalogue
/// (GameInfoManager.gameAllItemsData) and the pop-up layer of the scene's UI.
/// Item ids: 1xxx tables, 2xxx cues, 3xxx goods, 4xxx faces, 5xxx characters.
/// </summary>
public static class ToolFunc
{
	public const int ITEM_GOLD = 1;
	public const int ITEM_DIAMOND = 2;

	/// <summary>
	/// The list being shown; false in canClick while a row is dragged, so the drag opens nothing.
	/// </summary>
	public static ScrollRect staticSR;
	public static bool canClick = true;

	public delegate void ScrollRectClick (int index);

	public static void AddChild (this Transform child, Transform parent)
	{
		child.SetParent (parent, false);
		child.localScale = Vector3.one;
	}

	public static Sprite loadSprite (string _name)
	{
		return Resources.Load<Sprite> ("Sprites/" + _name);
	}

	/// <summary>
	/// A row of a list: a click calls back with its index, a drag scrolls the list.
	/// </summary>
	public static void setScrollRectItem (GameObject _item, ScrollRect _sr, int _index, ScrollRectClick _click)
	{
		EventTrigger trigger = _item.AddComponent<EventTrigger> ();
		AddTrigger (trigger, EventTriggerType.BeginDrag, delegate (BaseEventData data) {
			canClick = false;
			_sr.OnBeginDrag ((PointerEventData)data);
		});
		AddTrigger (trigger, EventTriggerType.Drag, delegate (BaseEventData data) {
			_sr.OnDrag ((PointerEventData)data);
		});
		AddTrigger (trigger, EventTriggerType.EndDrag, delegate (BaseEventData data) {
			_sr.OnEndDrag ((PointerEventData)data);
			canClick = true;
		});
		AddTrigger (trigger, EventTriggerType.PointerClick, delegate (BaseEventData data) {
			if (canClick) {
				_click (_index);
			}
		});
	}

	private static void AddTrigger (EventTrigger _trigger, EventTriggerType _type, UnityEngine.Events.UnityAction<BaseEventData> _call)
	{
		EventTrigger.Entry entry = new EventTrigger.Entry ();
		entry.eventID = _type;
		entry.callback.AddListener (_call);
		_trigger.triggers.Add (entry);
	}

	/// <summary>
	/// Grades C, B, A, S are 1 to 4.
	/// </summary>
	public static int getGrade (string _grade)
	{
		return "CBAS".IndexOf (_grade) + 1;
	}

	/// <summary>
	/// priceType 1 is gold (coins), 2 diamonds.
	/// </summary>
	public static void addMoneyIcon (int _priceType, GameObject _holder)
	{
		_holder.GetComponent<Image> ().overrideSprite = loadSprite (getItemIcon (_priceType == 1 ? ITEM_GOLD : ITEM_DIAMOND));
	}

	public static AllItemCueData searchCue (int _itemid)
	{
		foreach (AllItemCueData data in GameInfoManager.instance.gameAllItemsData.cues) {
			if (data.Itemid == _itemid) {
				return data;
			}
		}
		return null;
	}

	public static AllItemTableData searchTable (int _itemid)
	{
		foreach (AllItemTableData data in GameInfoManager.instance.gameAllItemsData.tables) {
			if (data.Itemid == _itemid) {
				return data;
			}
		}
		return null;
	}

	public static AllHeroData searchHero (int _itemid)
	{
		foreach (AllHeroData data in GameInfoManager.instance.gameAllItemsData.character) {
			if (data.itemid == _itemid) {
				return data;
			}
		}
		return null;
	}

	public static AllItemGoodsData searchGoods (int _itemid)
	{
		foreach (AllItemGoodsData data in GameInfoManager.instance.gameAllItemsData.goods) {
			if (data.Itemid == _itemid) {
				return data;
			}
		}
		return null;
	}

	public static AllItemFacesData searchFace (int _itemid)
	{
		foreach (AllItemFacesData data in GameInfoManager.instance.gameAllItemsData.faces) {
			if (data.Itemid == _itemid) {
				return data;
			}
		}
		return null;
	}

	/// <summary>
	/// A reward as items: the coins, the diamonds, then the items of "itemid_num|itemid_num".
	/// </summary>
	public static GetItemData[] getItemData (int _gold, int _diamond, string _items)
	{
		List<GetItemData> list = new List<GetItemData> ();
		if (_gold > 0) {
			list.Add (NewItem (ITEM_GOLD, _gold));
		}
		if (_diamond > 0) {
			list.Add (NewItem (ITEM_DIAMOND, _diamond));
		}
		if (!string.IsNullOrEmpty (_items)) {
			foreach (string item in _items.Split ('|')) {
				string[] idNum = item.Split ('_');
				list.Add (NewItem (int.Parse (idNum [0]), int.Parse (idNum [1])));
			}
		}
		return list.ToArray ();
	}

	private static GetItemData NewItem (int _id, int _num)
	{
		GetItemData data = new GetItemData ();
		data.itemID = _id;
		data.itemNum = _num;
		return data;
	}

	public static string getItemName (int _itemid)
	{
		switch (_itemid / 1000) {
		case 1:
			return searchTable (_itemid).name;
		case 2:
			return searchCue (_itemid).name;
		case 3:
			return searchGoods (_itemid).name;
		case 4:
			return searchFace (_itemid).name;
		case 5:
			return StaticText.heroName [_itemid % 5000 - 1];
		}
		return _itemid == ITEM_GOLD ? StaticText.MONEY_LABLE [0] : StaticText.MONEY_LABLE [1];
	}

	public static string getItemIcon (int _itemid)
	{
		switch (_itemid / 1000) {
		case 1:
			return "shop_table" + _itemid % 1000;
		case 2:
			return "shop_cue" + _itemid % 2000;
		case 3:
			return "p_item_icon" + _itemid % 3000;
		case 4:
			return "p_face" + _itemid % 4000;
		case 5:
			return "player_head" + (_itemid % 5000 - 1);
		}
		return _itemid == ITEM_GOLD ? "p_icon_gold" : "p_icon_diamond";
	}

	/// <summary>
	/// Seconds as mm:ss, e.g. 90 gives 01:30.
	/// </summary>
	public static string ConvertInt2Time (int _seconds)
	{
		return (_seconds / 60).ToString ("00") + ":" + (_seconds % 60).ToString ("00");
	}

	public static string RuleId2SpriteName (int _ruleid)
	{
		return "tour_title" + _ruleid;
	}

	public static string RuleId2CupName (int _ruleid)
	{
		return "tour_cup" + _ruleid;
	}

	/// <summary>
	/// A file name without its extension: "cue3.png" gives "cue3".
	/// </summary>
	public static string RemoveSuffix (string _name)
	{
		int dot = _name.LastIndexOf ('.');
		return dot < 0 ? _name : _name.Substring (0, dot);
	}

	/// <summary>
	/// Where pop-ups go: Panel_Bg of the scene's canvas tagged "_UICanvas".
	/// </summary>
	public static Transform getPopLayer ()
	{
		foreach (Canvas canvas in Object.FindObjectsOfType<Canvas> ()) {
			if (canvas.tag.Equals ("_UICanvas")) {
				return canvas.transform.FindChild ("Panel_Bg");
			}
		}
		return null;
	}

	/// <summary>
	/// A pop-up of Prefabs/_Pop made on the pop-up layer.
	/// </summary>
	public static GameObject loadPopPanel (string _name)
	{
		GameObject go = (GameObject)Object.Instantiate (Resources.Load<GameObject> ("Prefabs/_Pop/" + _name));
		go.transform.SetParent (getPopLayer (), false);
		go.name = _name;
		return go;
	}
}
