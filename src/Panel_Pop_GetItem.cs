/*
 * Shows a row of received items, one spawned prefab per entry, then runs a caller's callback once
 * after the closing animation. InitGetItemData stores the callback, clears the old row and
 * rebuilds it; the OK button moves the Animator to state 1, and PopGetItemCloseEvent runs the
 * callback and hides the panel.
 */
using UnityEngine;

public class Panel_Pop_GetItem : MonoBehaviour
{
	private const int ITEM_X = 0;
	private const int ITEM_WIDTH = 120;

	public UnityEngine.UI.Button button_OK;
	private Animator anim_pop_getItem;

	GetItemData[] getItemData;


	public Transform add_mailItem_item;
	public GameObject pfb_mailItem_item;
	private Pfb_GetItem[] go_mailItem_item;

	public OnOk onOk;

	void Awake ()
	{
		anim_pop_getItem = transform.GetComponent<Animator> ();
		// State 0 is the resting state; the OK button later sets it to 1 to start closing.
		anim_pop_getItem.SetInteger ("PopGetItemState", 0);

	}

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}


	public delegate void OnOk ();

	public void InitGetItemData (GetItemData[] _data, OnOk ok = null)
	{
		getItemData = _data;
		onOk = ok;
		button_OK.gameObject.SetActive (true);
		// A null array leaves the previous row untouched while still replacing the callback.
		if(_data != null)
		{
			// Clearing first nulls go_mailItem_item, which UpDateGetItemData needs before it will
			// build anything.
			ClearGetItem ();
			UpDateGetItemData (_data);
		}
		SoundManager.instance.PlayNewAUD (SoundManager.ItemObtain);
	}

	public void ClearGetItem ()
	{
		for (int k = 0; k < add_mailItem_item.transform.childCount; k++) {
			GameObject go = add_mailItem_item.transform.GetChild (k).gameObject;
			Destroy (go);
		}
		go_mailItem_item = null;

	}

	private void UpDateGetItemData (GetItemData[] _data)
	{
		int size = _data.Length;
		Debug.Log ("UpDateGetItemData : " + size);
		if (go_mailItem_item == null) {
			go_mailItem_item = new Pfb_GetItem[size];
			RectTransform trans_bg = add_mailItem_item.transform.GetComponent<RectTransform> ();
			float height = trans_bg.sizeDelta.y;
			// The container widens to fit every item, for example 3 items give 0 + 120 * 3 = 360.
			float width = ITEM_X + ITEM_WIDTH * _data.Length;
			Debug.Log ("" + width);
			trans_bg.sizeDelta = new Vector2 (width, height);

			for (int i = 0; i < go_mailItem_item.Length; i++) {
				GameObject go_child = (GameObject)Instantiate (pfb_mailItem_item);
				go_mailItem_item [i] = go_child.GetComponent<Pfb_GetItem> ();
				go_child.transform.AddChild (add_mailItem_item);
				go_child.name = "Pfb_MailItem_Item" + i;
				go_mailItem_item [i].updateItem (_data [i]);
			}
		}

	}


	public void PopGetItemOKButtonClick ()
	{
		anim_pop_getItem.SetInteger ("PopGetItemState", 1);

	}

	public void PopGetItemCloseEvent ()
	{
		// The callback is cleared after it runs, so a second close event does not repeat it.
		if (onOk != null) {
			onOk ();
			onOk = null;
		}

		gameObject.SetActive (false);


	}


}
