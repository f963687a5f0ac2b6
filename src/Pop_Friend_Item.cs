/*
 * Fills one row of the friend list from a FriendListData record and handles two actions: watching
 * the friend's table and sending the friend money. SetFriendItemInfo must run first because it
 * stores friendData, and both click handlers read that field. Each action sends a request through
 * Messager and finishes in a callback. On failure, the callback shows a warning with the header
 * text. The two give buttons act as a toggle: setGiveButton always shows exactly one of
 * button_giveMoney and button_giveMoneyOK.
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;

public class Pop_Friend_Item : MonoBehaviour
{

    public Image image_head;
    public Text text_name;
    public Text text_Lv;

    public Button btn_watch;

    public Button button_giveMoney;
    public Button button_giveMoneyOK;

    public FriendListData friendData;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// 设置好友信息
    /// </summary>
    public void SetFriendItemInfo(FriendListData _data)
    {
        friendData = _data;

        string m_spriteStr = string.Empty;
        if (_data.itemid != 0)
        {
            // The head sprite is indexed from the item id. For example, 5003 gives 5003 % 5000 - 1
            // = 2, so the sprite is "player_head2". An id of 0 falls back to "player_head0".
            m_spriteStr = "player_head" + (_data.itemid % 5000 - 1);
        }
        else
        {
            m_spriteStr = "player_head0";
        }
        image_head.overrideSprite = ToolFunc.loadSprite(m_spriteStr);

        text_name.text = _data.friend_nickname;

        text_Lv.text = "LV." + _data.level;

        Debug.Log("time : " + (_data.systime - _data.last_present_time));
        // The time since the last gift is compared with 3600 * 3 * 1000 = 10,800,000, in the units
        // of systime. At or past that gap the give button is offered again; otherwise the row
        // shows as already given.
        if (_data.systime - _data.last_present_time >= 3600 * 3 * 1000)
        {
            setGiveButton(false);
        }
        else
        {
            setGiveButton(true);
        }

        // A tableId of 0 means there is no table to watch, so the watch button is hidden.
        // OnClick_Watch checks the same condition again before sending the request.
        if (friendData.tableId != 0L)
        {
            btn_watch.gameObject.SetActive(true);
        }
        else
        {
            btn_watch.gameObject.SetActive(false);
        }
    }

    //点击 围观 按钮
    public void OnClick_Watch()
    {
        SoundManager.instance.PlayNewAUD(SoundType.SOUND_IN_UI_BUTTON, false);
        if (friendData.tableId != 0L) //如果在工作中，直接请求服务器
        {
            Messager.Instance.OpenWatch(friendData.tableId, OnWatchComplete);
        }
    }

    public void OnWatchComplete(Header header, string s)
    {
        if (header.code == Header.SUCCEED)
        {
            NewSyncTableResp newSyncTableResp = JsonParser.ToObject<NewSyncTableResp>(s);
            if (newSyncTableResp != null)
            {
                // The table snapshot is stored before the mode switches to WATCH and the loading
                // panel opens. That way, whatever loads next finds the data already in place.
                GameInfoManager.instance.newSyncTableData = newSyncTableResp.data;
                MainMenuMain.instance.CloseDrawMarquee();
                GameInfoManager.instance.setGameMode(GameMode.WATCH);
                LoadingManager.instance.ShowPanelLoading(2);
            }
        }
        else
        {
            WarningManager.instance.ShowWarning(WarningManager.WARNING_TYPE_0, header.desc);
        }
    }

    public void giveMoneyButtonClick()
    {
        Messager.Instance.FriendGiveMoney(friendData.friend_id, OnFriendGiveMoneyComplete);
    }

    public void giveMoneyButtonOKClick()
    {

    }

    public void OnFriendGiveMoneyComplete(Header header, string s)
    {
        if (header.code == Header.SUCCEED)
        {
            FriendGiveMoneyResp giveMoneyResp = JsonParser.ToObject<FriendGiveMoneyResp>(s);
            // Only a true data flag switches the row to the given state. A false flag leaves the
            // buttons unchanged and shows no message.
            if (giveMoneyResp.data)
            {
                SoundManager.instance.PlayNewAUD(SoundManager.ItemObtain, false);
                WarningManager.instance.ShowWarning(WarningManager.WARNING_TYPE_0, StaticText.TISP_GIVEMONEY);
                setGiveButton(true);
            }
        }
        else
        {
            WarningManager.instance.ShowWarning(WarningManager.WARNING_TYPE_0, header.desc);
        }
    }

    /// <summary>
    /// When _isGiven is true, the confirmed button is shown and the give button is hidden. When it
    /// is false, the reverse happens.
    /// </summary>
    public void setGiveButton(bool _isGiven)
    {
        if (_isGiven)
        {
            button_giveMoney.gameObject.SetActive(false);
            button_giveMoneyOK.gameObject.SetActive(true);
        }
        else
        {
            button_giveMoney.gameObject.SetActive(true);
            button_giveMoneyOK.gameObject.SetActive(false);
        }
    }
}
