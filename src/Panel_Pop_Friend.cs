/*
 * Shows a scrollable friend list in a pop-up panel. PopFriendClick removes the old rows and asks
 * the server for the list; a successful reply builds one row per friend inside a content container
 * sized to fit them. Clicking a row dims it to half opacity, restores full opacity on the others
 * and requests that friend's player info. The go_friend_item array is the shared state: while it
 * is null, the next reply builds rows. Closing sets the animator state to 1, and
 * PopFriendCloseEvent hands the actual closing to the main menu.
 */
using UnityEngine;
using UnityEngine.UI;

public class Panel_Pop_Friend : MonoBehaviour {
    
    private const int ITEM_Y = 6;
    private const int ITEM_HIGHT = 71;

    private Animator anim_pop_friend;
    public ScrollRect scrollRect_panel;
    public Transform add_friend_item;
    public GameObject pfb_friend_item;
    public GameObject pfb_addFriend_item;

    private Pop_Friend_Item[] go_friend_item;
    private int rankingLableIndex = 0;

    // Use this for initialization
    void Awake() {
        anim_pop_friend = transform.GetComponent <Animator>();
        anim_pop_friend.SetInteger("PopFriendState", 0);
    }
    void Start() {

    }
    void Update() {

    }

    public void PopFriendClick()
    {
        clearFriendItem();
        Messager.Instance.GetFriendList(OnGetFriendListComplete);
    }
    public void OnGetFriendListComplete(Header header, string s)
    {
        // The reply is parsed before its code is checked; on a non-success code nothing is built
        // and no warning is shown.
        FriendListResp resp = JsonParser.ToObject<FriendListResp>(s);
        if (header.code == Header.SUCCEED)
        {
            initFriendData(resp.data);
        }
    }
    public void initFriendData(FriendListData[] _data)
    {
        int _length = _data.Length;
        // Rows are built only while the array is null; clearFriendItem nulls it, so each
        // PopFriendClick rebuilds. Otherwise only the static scroll rect reference is reassigned.
        if (go_friend_item == null)
        {
            go_friend_item = new Pop_Friend_Item[_length];
            RectTransform rt = add_friend_item.transform.GetComponent<RectTransform>();
            float rtx = rt.sizeDelta.x;
            // Container height is a 6-unit top margin plus 77 units (71 row + 6 gap) per friend,
            // e.g. 3 friends give 6 + 77 * 3 = 237.
            float rty = (float)(ITEM_Y + (ITEM_HIGHT + ITEM_Y) * _data.Length);
            rt.sizeDelta = new Vector2(rtx, rty);

            for (int i = 0; i < go_friend_item.Length; i++)
            {
                GameObject _pfb = (GameObject)Instantiate(pfb_friend_item);
                go_friend_item[i] = _pfb.GetComponent<Pop_Friend_Item>();
                ToolFunc.AddChild(_pfb.transform, add_friend_item);
                _pfb.name = "Pfb_Friend_Item" + i;
                go_friend_item[i].SetFriendItemInfo(_data[i]);

                // The loop index i is registered as the click index, so PopFriendItemClick's
                // argument is the matching slot in go_friend_item.
                ToolFunc.setScrollRectItem(_pfb, scrollRect_panel, i, PopFriendItemClick);
            }
            
            
        }
        else
        {
            ToolFunc.staticSR = scrollRect_panel;
             
        }
        

    }
    public void PopFriendItemClick(int _index) {
        for (int i = 0; i < go_friend_item.Length; i++)
        {
            CanvasGroup cg = go_friend_item[i].GetComponent<CanvasGroup>();
            cg.alpha = 1;
        }
        CanvasGroup curCg = go_friend_item[_index].GetComponent<CanvasGroup>();
        curCg.alpha = 0.5f;

        // The friend id of the clicked row is sent, and the reply goes straight to
        // OtherPlayerManager rather than to this panel.
        Messager.Instance.GetPlayerInfo(go_friend_item[_index].friendData.friend_id, OtherPlayerManager.instance.OnGetOtherPlayerInfoComplete);
    }
    public void clearFriendItem()
    {
        for (int i = 0; i < add_friend_item.transform.childCount; i++)
        {
            GameObject go = add_friend_item.transform.GetChild(i).gameObject;
            // Unity's Destroy takes effect after the current frame, so childCount and the child
            // indices stay stable for the whole loop.
            Destroy(go);

        }
        go_friend_item = null;
    }
    public void PopFriendCloseButtonClick()
    {
        SoundManager.instance.PlayNewAUD(SoundType.SOUND_IN_UI_FALSE, false);
        anim_pop_friend.SetInteger("PopFriendState", 1);
    }
    public void PopFriendCloseEvent()
    {
        MainMenuMain.instance.PopFriendOpen(false);
    }
}
