/*
 * Fills the daily-reward popup with two reward tracks. One is a scrollable total-login strip,
 * sized and scrolled from the last reward's day and holding one spawned button per reward. The
 * other is a fixed set of week-login items indexed by today's weekday. Claiming the week reward
 * sends a request, shows the items received, marks today's entry as taken in the GameInfoManager
 * copy and rebuilds the panel from that copy. The coin and diamond totals are applied to the main
 * menu only when the item popup's OK is pressed.
 */
using UnityEngine;
using UnityEngine.UI;

public class Panel_Pop_DailyReward : MonoBehaviour {

    private Animator anim_dailyReward;       // 动画实例

    public Text text_info;

    public GameObject go_totalDay_item;

    public Transform add_totalDay_item;

    private Pfb_Total_Button[] pfb_Total_Button;

    public GameObject go_totalDay_content;
    public Image image_totalDay_barBg;
    public Image image_totalDay_bar;

    public Pfb_WeekLogin_Item[] pfb_weekLogin_item;

    private int today;

    private float rtX;

    public Button button_weekLoginReward;

    private int addCoin;
    private int addDiamond;

    /// <summary>
    /// Horizontal width of one day on the total-login strip. Widths and positions on the strip are
    /// multiples of it.
    /// </summary>
    private int TOTAL_DAY_W = 80;

    public GameObject obj_tisp;

	private void Awake()
	{
        anim_dailyReward = transform.GetComponent<Animator>();        // 获取动画

        // State 0 on the animator is the open state. Closing sets it to 1.
        anim_dailyReward.SetInteger("DailyRewardState", 0);
	}

    void Start()
    {

    }

    void Update()
    {
        // Shows obj_tisp only while the strip's content is scrolled to x of -250 or further left.
        // The check runs again every frame.
        RectTransform _rt;

        _rt = go_totalDay_content.transform.GetComponent<RectTransform>();

        if (_rt.anchoredPosition.x <= -250)
        {
            obj_tisp.SetActive(true);
        }
        else
        {
            obj_tisp.SetActive(false);
        }
    }

    public void InitDailyRewardData(DailyRewardResp _data)
    {
        // Destroys the previously spawned buttons first, so repeated calls, such as the rebuild
        // after a claim, do not stack duplicates.
        ClearTotalLoginRewardData();

        if (_data != null)
        {

            DailyRewardResp30Data _totalLoginRewardItem = _data.data.totalLoginRewardItem;

            if (_totalLoginRewardItem != null)
            {
                Debug.Log("" + _totalLoginRewardItem.rewardItems.Length + "    " + _totalLoginRewardItem.rewardItems[_totalLoginRewardItem.rewardItems.Length - 1].items);

                // The last reward entry is treated as the final milestone. Its day sets the strip
                // length, and its first item appears in the info text.
                Reward30Items _rewardItems = _totalLoginRewardItem.rewardItems[_totalLoginRewardItem.rewardItems.Length - 1];

                GetItemData[] _items = ToolFunc.getItemData(_rewardItems.gold, _rewardItems.diamond, _rewardItems.items);

                int _days = _totalLoginRewardItem.rewardItems[_totalLoginRewardItem.rewardItems.Length - 1].day;

                text_info.text = StaticText.DAILY_TOTAL_INFO[0] + _totalLoginRewardItem.totalLoginDays + StaticText.DAILY_TOTAL_INFO[1] + _days + StaticText.DAILY_TOTAL_INFO[2] + ToolFunc.getItemName(_items[0].itemID) + _items[0].itemNum + StaticText.DAILY_TOTAL_INFO[3];

                RectTransform _rt, _rt_parent;
                Transform _parent;
                float _width, _height;

                _parent = go_totalDay_content.transform;
                _rt = go_totalDay_content.transform.GetComponent<RectTransform>();
                // The content is one slot wider than the final day plus padding. For example, with
                // 30 days it is 80 × 31 + 20 = 2500.
                _width = TOTAL_DAY_W * (_days + 1) + 20;
                _height = _rt.sizeDelta.y;
                _rt.sizeDelta = new Vector2(_width, _height);

                rtX = 0;

                // 判断位置
                if (_totalLoginRewardItem.totalLoginDays > 3 && _totalLoginRewardItem.totalLoginDays < _days - 3)
                {
                    rtX = -_totalLoginRewardItem.totalLoginDays * TOTAL_DAY_W;
                }

                _rt.anchoredPosition = new Vector2(rtX, _rt.anchoredPosition.y);

                _parent = image_totalDay_barBg.transform;
                _rt = _parent.GetComponent<RectTransform>();
                // The background bar and the button parent both span the full number of days. The
                // filled bar spans only the days logged so far, so 10 days gives a width of 800.
                _width = TOTAL_DAY_W * _days;
                _height = _rt.sizeDelta.y;
                _rt.sizeDelta = new Vector2(_width, _height);

                _parent = add_totalDay_item.transform;
                _rt_parent = _parent.GetComponent<RectTransform>();
                _height = _rt_parent.sizeDelta.y;
                _rt_parent.sizeDelta = new Vector2(_width, _height);

                _parent = image_totalDay_bar.transform;
                _rt = _parent.GetComponent<RectTransform>();
                _width = TOTAL_DAY_W * _totalLoginRewardItem.totalLoginDays;
                _height = _rt.sizeDelta.y;
                _rt.sizeDelta = new Vector2(_width, _height);

                pfb_Total_Button = new Pfb_Total_Button[_totalLoginRewardItem.rewardItems.Length];
                for (int i = 0; i < pfb_Total_Button.Length; i++)
                {
                    GameObject _go;
                    _go = GameObject.Instantiate(go_totalDay_item) as GameObject;
                    _go.name = "Pfb_Total_Button" + i;
                    ToolFunc.AddChild(_go.transform, add_totalDay_item);
                    pfb_Total_Button[i] = _go.GetComponent<Pfb_Total_Button>();
                    pfb_Total_Button[i].InitTotalButtonData(_totalLoginRewardItem.rewardItems[i], i);
                    _rt = pfb_Total_Button[i].transform.GetComponent<RectTransform>();
                    // Each button is placed at its reward's day times the day width, so a day-7
                    // reward sits at x = 560.
                    _rt.anchoredPosition = new Vector2(_totalLoginRewardItem.rewardItems[i].day * TOTAL_DAY_W, _rt.anchoredPosition.y);
                }

            }

            DailyRewardResp7Data _weekLoginRewardItem = _data.data.weekLoginRewardItem;

            if (_weekLoginRewardItem != null)
            {
                // The weekday is converted to a zero-based index, so weekOfDay 1 selects
                // rewardItems[0]. The same index is sent to every week item so each can compare
                // itself with today.
                today = _weekLoginRewardItem.weekOfDay - 1;
                for (int i = 0; i < pfb_weekLogin_item.Length; i++)
                {
                    pfb_weekLogin_item[i].InitData(_data.data.weekLoginRewardItem.rewardItems[i], i, today);
                }
            }

            // The claim button is shown only while GameInfoManager reports the daily reward as not
            // yet taken.
            if (GameInfoManager.instance.IsGetDailyReward() == true)
            {
                button_weekLoginReward.gameObject.SetActive(false);
            }
            else
            {
                button_weekLoginReward.gameObject.SetActive(true);
            }
        }
    }

    private void ClearTotalLoginRewardData()
    {
        Transform _parent = add_totalDay_item.transform;
        for (int i = 0; i < _parent.transform.childCount; i++)
        {
            GameObject _go = _parent.transform.GetChild(i).gameObject;
            GameObject.Destroy(_go);
        }

        pfb_Total_Button = null;
    }

    public void WeekLoginRewardButtonClick()
    {

        // Reads the stored GameInfoManager copy rather than the last argument, so it needs that
        // data to have been set before the click.
        DailyRewardResp7Data _weekLoginRewardItem = GameInfoManager.instance.dailyRewardData.data.weekLoginRewardItem;

        today = _weekLoginRewardItem.weekOfDay - 1;

        // A value of 1 in isGet is the only state that sends a claim. After a successful claim the
        // handler sets it to 0.
        if (_weekLoginRewardItem.rewardItems[today].isGet == 1)
        {
            Messager.Instance.GetWeekLoginReward(OnGetWeekLoginRewardComplete);
        }
    }

    void OnGetWeekLoginRewardComplete(Header header, string s)
    {
        if (header.code == Header.SUCCEED)
        {
            GetWeekLoginRewardResp _data = JsonParser.ToObject<GetWeekLoginRewardResp>(s);

            if (_data.data != null)
            {
                GetItemData[] _items = ToolFunc.getItemData(_data.data.gold, _data.data.diamond, _data.data.items);

                // Kept for OnOKButtonClick, which adds them to the main menu only after the player
                // closes the item popup.
                addCoin = _data.data.gold;
                addDiamond = _data.data.diamond;

                GetItemManager.instance.ShowGetItem(_items, OnOKButtonClick);

                // Marks today as claimed in the shared data and rebuilds the panel from it without
                // a new server request.
                GameInfoManager.instance.dailyRewardData.data.weekLoginRewardItem.rewardItems[today].isGet = 0;
                MainMenuMain.instance.panel_pop_dailyReward.InitDailyRewardData(GameInfoManager.instance.dailyRewardData);
            }
        }
        else
        {
            WarningManager.instance.ShowWarning(WarningManager.WARNING_TYPE_0, header.desc);
        }
    }

    void OnOKButtonClick()
    {
        SoundManager.instance.PlayNewAUD(SoundType.SOUND_IN_UI_BUTTON, false);
        Debug.Log(" " + addCoin + " " + addDiamond);
        MainMenuMain.instance.UpdateMainMenuMoney(addCoin, addDiamond);
    }

    public void PopDailyRewardCloseButtonClick()
    {
        SoundManager.instance.PlayNewAUD(SoundType.SOUND_IN_UI_FALSE, false);
        anim_dailyReward.SetInteger("DailyRewardState", 1);
    }

    public void PopDailyRewardCloseEvent() 
    {
        // Called after the close animation; the actual closing is left to MainMenuMain.
        MainMenuMain.instance.PopDailyRewardOpen(false);
    }

}
