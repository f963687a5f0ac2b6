/*
 * Drives a ranking popup with four tabs and two list types, world and friend, where each tab is a
 * scroll view holding one row per player. A tab or type click goes through InitData, which dims
 * every tab, hides every scroll view, lights the chosen tab and asks the server for that tab's
 * list. The reply callback then builds rows in the tab's content holder and shows its scroll view.
 * A tab's rows are built only while its item array is null, so ClearRankingData must run before a
 * list can be rebuilt, as a type change does. Clicking a row dims it and requests that player's
 * details.
 */
using UnityEngine;
using UnityEngine.UI;

public class Panel_Pop_Ranking : MonoBehaviour
{
    /// <summary>
    /// Fetched in Awake; set to idle there and to the closing state by the close button.
    /// </summary>
    private Animator anim_pop_ranking;  //宣告動畫物件
    /// <summary>
    /// Index 0 is the world type button and 1 the friend one; their sprites swap to show which type
    /// is chosen.
    /// </summary>
    public Button[] btn_type;     //宣告按鈕物件
    /// <summary>
    /// Tab buttons. CloseAllPanel indexes scrollRect_panel with the same index, so scrollRect_panel
    /// needs at least as many entries.
    /// </summary>
    public Button[] button_lable;     //宣告按鈕物件
    public Text[] text_lable;     //宣告文字物件
    /// <summary>
    /// One scroll view per tab. The init methods use 0 for Level rows through 3 for Score rows, and
    /// the reply callbacks index it by rankingLableIndex.
    /// </summary>
    public ScrollRect[] scrollRect_panel;
    /// <summary>
    /// Content holders the rows are parented to; each one's height is resized to fit its rows.
    /// </summary>
    public Transform add_rankingLevel_item;
    public Transform add_rankingMoney_item;
    public Transform add_rankingBall_item;
    public Transform add_rankingScore_item;
    public GameObject pfb_rankingLevel_item;
    public GameObject pfb_rankingMoney_item;
    public GameObject pfb_rankingBall_item;
    public GameObject pfb_rankingScore_item;
    /// <summary>
    /// Row arrays, one per tab. Null means the tab's rows are not built, and the next init call
    /// builds them; otherwise that call leaves them as they are.
    /// </summary>
    private Pop_RankingLevel_Item[] go_rankingLevel_item;
    private Pop_RankingMoney_Item[] go_rankingMoney_item;
    private Pop_RankingBall_Item[] go_rankingBall_item;
    private Pop_RankingScore_Item[] go_rankingScore_item;

    /// <summary>
    /// Chosen tab; it also indexes button_lable and scrollRect_panel.
    /// </summary>
    private int rankingLableIndex;
    /// <summary>
    /// Chosen list type, compared with RankType values; any other value makes InitData send no
    /// request.
    /// </summary>
    private int rankingType;
    // Requests sent and not yet answered. Replies come in the order of the requests, so only the
    // last one's reply is for the tab and type now chosen.
    private int rankingRequests;
    /// <summary>
    /// Top padding added to a content holder's height; each row adds 77 more.
    /// </summary>
    private const int ITEM_Y = 6;
    private const int ITEM_HIGHT = 71;

    // Use this for initialization
    void Awake()
    {
        anim_pop_ranking = GetComponent<Animator>();    //取得元件
        anim_pop_ranking.SetInteger("PopRankingState", (int)AnimState.UI_idel);
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Builds one Level row per entry of _data when the row array is null. If rows already exist,
    /// the data is ignored. An empty _data leaves a zero-length array, which counts as built. The
    /// Money, Ball and Score methods below work the same way, each on its own holder, prefab, array
    /// and scroll view.
    /// </summary>
    public void initRankingLevelData(RankPlayerInfo[] _data)
    {
        int max = _data.Length;
        if (go_rankingLevel_item == null)
        {
            go_rankingLevel_item = new Pop_RankingLevel_Item[max];  //設定容量
            RectTransform rect = add_rankingLevel_item.transform.GetComponent<RectTransform>();
            float width = rect.sizeDelta.x;
            // For example, 20 entries give 6 + 77 × 20 = 1546.
            float height = ITEM_Y + 77 * _data.Length;
            rect.sizeDelta = new Vector2(width, height);

            for (int i = 0; i < go_rankingLevel_item.Length; i++)    //新增道具
            {
                GameObject insGo = Instantiate(pfb_rankingLevel_item);
                go_rankingLevel_item[i] = insGo.GetComponent<Pop_RankingLevel_Item>();
                // Parents the new row under the Level content holder.
                ToolFunc.AddChild(insGo.transform, add_rankingLevel_item);
                insGo.name = "Pop_RankingLevel_Item" + i;
                // The row gets its data entry and its index in the list.
                go_rankingLevel_item[i].SetRankingLevelItemInfo(_data[i], i);
                // Gives ToolFunc the row, the Level scroll view, the row's index and the Level
                // click handler, which takes that index.
                ToolFunc.setScrollRectItem(insGo, scrollRect_panel[0], i, PopRankingLevelItemClick);
            }
        }
        else
        {
            // Rows already exist, so nothing is rebuilt; only the shared ToolFunc.staticSR is
            // pointed at this scroll view.
            ToolFunc.staticSR = scrollRect_panel[0];
        }
    }

    /// <summary>
    /// Same as initRankingLevelData, for the Money tab on scrollRect_panel[1].
    /// </summary>
    public void initRankingMoneyData(RankPlayerInfo[] _data)
    {
        int max = _data.Length;
        if (go_rankingMoney_item == null)
        {
            go_rankingMoney_item = new Pop_RankingMoney_Item[max];  //設定容量
            RectTransform rect = add_rankingMoney_item.transform.GetComponent<RectTransform>();
            float width = rect.sizeDelta.x;
            float height = ITEM_Y + 77 * _data.Length;
            rect.sizeDelta = new Vector2(width, height);

            for (int i = 0; i < go_rankingMoney_item.Length; i++)    //新增道具
            {
                GameObject insGo = Instantiate(pfb_rankingMoney_item);
                go_rankingMoney_item[i] = insGo.GetComponent<Pop_RankingMoney_Item>();
                ToolFunc.AddChild(insGo.transform, add_rankingMoney_item);
                insGo.name = "Pop_RankingMoney_Item" + i;
                go_rankingMoney_item[i].SetRankingMoneyItemInfo(_data[i], i);
                ToolFunc.setScrollRectItem(insGo, scrollRect_panel[1], i, PopRankingMoneyItemClick);
            }
        }
        else
        {
            ToolFunc.staticSR = scrollRect_panel[1];
        }
    }

    /// <summary>
    /// Same as initRankingLevelData, for the Ball tab on scrollRect_panel[2].
    /// </summary>
    public void initRankingBallData(RankPlayerInfo[] _data)
    {
        int max = _data.Length;
        if (go_rankingBall_item == null)
        {
            go_rankingBall_item = new Pop_RankingBall_Item[max];  //設定容量
            RectTransform rect = add_rankingBall_item.transform.GetComponent<RectTransform>();
            float width = rect.sizeDelta.x;
            float height = ITEM_Y + 77 * _data.Length;
            rect.sizeDelta = new Vector2(width, height);

            for (int i = 0; i < go_rankingBall_item.Length; i++)    //新增道具
            {
                GameObject insGo = Instantiate(pfb_rankingBall_item);
                go_rankingBall_item[i] = insGo.GetComponent<Pop_RankingBall_Item>();
                ToolFunc.AddChild(insGo.transform, add_rankingBall_item);
                insGo.name = "Pop_RankingBall_Item" + i;
                go_rankingBall_item[i].SetRankingBallItemInfo(_data[i], i);
                ToolFunc.setScrollRectItem(insGo, scrollRect_panel[2], i, PopRankingBallItemClick);
            }
        }
        else
        {
            ToolFunc.staticSR = scrollRect_panel[2];
        }
    }

    /// <summary>
    /// Same as initRankingLevelData, for the Score tab on scrollRect_panel[3].
    /// </summary>
    public void initRankingScoreData(RankPlayerInfo[] _data)
    {
        int max = _data.Length;
        if (go_rankingScore_item == null)
        {
            go_rankingScore_item = new Pop_RankingScore_Item[max];  //設定容量
            RectTransform rect = add_rankingScore_item.transform.GetComponent<RectTransform>();
            float width = rect.sizeDelta.x;
            float height = ITEM_Y + 77 * _data.Length;
            rect.sizeDelta = new Vector2(width, height);

            for (int i = 0; i < go_rankingScore_item.Length; i++)    //新增道具
            {
                GameObject insGo = Instantiate(pfb_rankingScore_item);
                go_rankingScore_item[i] = insGo.GetComponent<Pop_RankingScore_Item>();
                ToolFunc.AddChild(insGo.transform, add_rankingScore_item);
                insGo.name = "Pop_RankingScore_Item" + i;
                go_rankingScore_item[i].SetRankingScoreItemInfo(_data[i], i);
                ToolFunc.setScrollRectItem(insGo, scrollRect_panel[3], i, PopRankingScoreItemClick);
            }
        }
        else
        {
            ToolFunc.staticSR = scrollRect_panel[3];
        }
    }

    /// <summary>
    /// Marks the clicked Level row by setting every row's alpha to 1 and then that row's to 0.5. It
    /// then asks the server for that row's player by uid, and OtherPlayerManager handles the reply.
    /// _index must be within the current row array. The three handlers below do the same for their
    /// tabs.
    /// </summary>
    public void PopRankingLevelItemClick(int _index)
    {
        for (int i = 0; i < go_rankingLevel_item.Length; i++)
        {
            CanvasGroup canvasGp = go_rankingLevel_item[i].GetComponent<CanvasGroup>();
            canvasGp.alpha = 1.0f;
        }
        CanvasGroup canvasG = go_rankingLevel_item[_index].GetComponent<CanvasGroup>();
        canvasG.alpha = 0.5f;
        Messager.Instance.GetPlayerInfo(go_rankingLevel_item[_index].playerInfo.uid, OtherPlayerManager.instance.OnGetOtherPlayerInfoComplete);
    }

    /// <summary>
    /// Money tab version of PopRankingLevelItemClick.
    /// </summary>
    public void PopRankingMoneyItemClick(int _index)
    {
        for (int i = 0; i < go_rankingMoney_item.Length; i++)
        {
            CanvasGroup canvasGp = go_rankingMoney_item[i].GetComponent<CanvasGroup>();
            canvasGp.alpha = 1.0f;
        }
        CanvasGroup canvasG = go_rankingMoney_item[_index].GetComponent<CanvasGroup>();
        canvasG.alpha = 0.5f;
        Messager.Instance.GetPlayerInfo(go_rankingMoney_item[_index].playerInfo.uid, OtherPlayerManager.instance.OnGetOtherPlayerInfoComplete);
    }

    /// <summary>
    /// Ball tab version of PopRankingLevelItemClick.
    /// </summary>
    public void PopRankingBallItemClick(int _index)
    {
        for (int i = 0; i < go_rankingBall_item.Length; i++)
        {
            CanvasGroup canvasGp = go_rankingBall_item[i].GetComponent<CanvasGroup>();
            canvasGp.alpha = 1.0f;
        }
        CanvasGroup canvasG = go_rankingBall_item[_index].GetComponent<CanvasGroup>();
        canvasG.alpha = 0.5f;
        Messager.Instance.GetPlayerInfo(go_rankingBall_item[_index].playerInfo.uid, OtherPlayerManager.instance.OnGetOtherPlayerInfoComplete);
    }

    /// <summary>
    /// Score tab version of PopRankingLevelItemClick.
    /// </summary>
    public void PopRankingScoreItemClick(int _index)
    {
        for (int i = 0; i < go_rankingScore_item.Length; i++)
        {
            CanvasGroup canvasGp = go_rankingScore_item[i].GetComponent<CanvasGroup>();
            canvasGp.alpha = 1.0f;
        }
        CanvasGroup canvasG = go_rankingScore_item[_index].GetComponent<CanvasGroup>();
        canvasG.alpha = 0.5f;
        Messager.Instance.GetPlayerInfo(go_rankingScore_item[_index].playerInfo.uid, OtherPlayerManager.instance.OnGetOtherPlayerInfoComplete);
    }

    /// <summary>
    /// Shows tab _index as chosen and requests its list for the current type. The list appears only
    /// when the reply callback runs. Each request raises rankingRequests, and the callbacks lower
    /// it.
    /// </summary>
    public void InitData(int _index)
    {
        rankingLableIndex = _index;
        // Dims every tab and hides every scroll view. Only the chosen tab ends up lit, and its
        // view stays hidden until a reply arrives.
        CloseAllPanel();
        Image btnImg = button_lable[_index].GetComponent<Image>();
        // Full white, against the 0.5 grey that CloseAllPanel gives to unchosen tabs.
        btnImg.color = new Color(255.0f/255.0f, 255.0f/255.0f, 255.0f/255.0f);
        CanvasGroup canvasGp = button_lable[_index].GetComponent<CanvasGroup>();
        canvasGp.alpha = 1.0f;
        for (int i = 0; i < text_lable.Length; i++)
        {
            // StaticText.RANKING_LABLE needs at least as many entries as text_lable.
            text_lable[i].text = StaticText.RANKING_LABLE[i];
        }

        // A type other than World or Friend sends nothing and leaves the view hidden.
        switch (rankingType)
        {
            case (int)RankType.World:
                rankingRequests++;
                Messager.Instance.GetRankInfo(_index, OnGetRankInfoComplete);
                break;
            case (int)RankType.Friend:
                rankingRequests++;
                Messager.Instance.GetFriendRanking(_index, OnGetFriendRankInfoComplete);
                break;
        }
    }

    /// <summary>
    /// Tab button handler: plays the click sound, then runs InitData for that tab. It clears no
    /// rows, so rows already built for that tab are kept.
    /// </summary>
    public void PopRankingLableButtonClick(int _index)
    {
        SoundManager.instance.PlayNewAUD((int)BGM_AUD.EFFECT_BUTTON_CLICK);
        InitData(_index);
    }

    /// <summary>
    /// Type button handler. It stores the type and gives the chosen button its "1" sprite and the
    /// other its "0" sprite. It then clears every tab's rows, so the reply for the current tab
    /// rebuilds them from the new list.
    /// </summary>
    public void PopRackingTypeButtonClick(int _type)
    {
        SoundManager.instance.PlayNewAUD((int)BGM_AUD.EFFECT_BUTTON_CLICK);
        rankingType = _type;
        string resourceSBFileName = string.Empty;
        switch (rankingType)
        {
            case (int)RankType.World:
                resourceSBFileName = "r_button_world1";
                btn_type[0].image.overrideSprite = ToolFunc.loadSprite(resourceSBFileName);
                resourceSBFileName = "r_button_friend0";
                btn_type[1].image.overrideSprite = ToolFunc.loadSprite(resourceSBFileName);
                break;
            case (int)RankType.Friend:
                resourceSBFileName = "r_button_world0";
                btn_type[0].image.overrideSprite = ToolFunc.loadSprite(resourceSBFileName);
                resourceSBFileName = "r_button_friend1";
                btn_type[1].image.overrideSprite = ToolFunc.loadSprite(resourceSBFileName);
                break;
        }
        // Must come before InitData: with the row arrays still set, the reply would leave the old
        // type's rows in place.
        ClearRankingData();
        InitData(rankingLableIndex);
    }

    /// <summary>
    /// Destroys every row under all four holders and nulls the four row arrays. Unity defers
    /// Destroy to the end of the frame, so childCount does not shrink while the loops run and each
    /// index stays valid.
    /// </summary>
    private void ClearRankingData()
    {
        for (int i = 0; i < add_rankingLevel_item.transform.childCount; i++)
        {
            GameObject go = add_rankingLevel_item.transform.GetChild(i).gameObject;
            Destroy(go);
        }
        for (int i = 0; i < add_rankingMoney_item.transform.childCount; i++)
        {
            GameObject go = add_rankingMoney_item.transform.GetChild(i).gameObject;
            Destroy(go);
        }
        for (int i = 0; i < add_rankingBall_item.transform.childCount; i++)
        {
            GameObject go = add_rankingBall_item.transform.GetChild(i).gameObject;
            Destroy(go);
        }
        for (int i = 0; i < add_rankingScore_item.transform.childCount; i++)
        {
            GameObject go = add_rankingScore_item.transform.GetChild(i).gameObject;
            Destroy(go);
        }
        // Null arrays make the next init call build rows again.
        go_rankingLevel_item = null;
        go_rankingMoney_item = null;
        go_rankingBall_item = null;
        go_rankingScore_item = null;
    }

    /// <summary>
    /// On code 0, fills the selected tab, unless a later request is still waiting: the reply is
    /// then for a tab or type no longer chosen, and is dropped. Any other code shows header.desc
    /// as a warning.
    /// </summary>
    private void OnGetRankInfoComplete(Header header, string s)
    {
        // For example, clicking Money then Ball before any reply gives rankingRequests 2. The
        // Money reply lowers it to 1 and is dropped; the Ball reply lowers it to 0 and fills Ball.
        // Failed replies count down too.
        if (--rankingRequests > 0)
        {
            return;
        }
        if (header.code == Header.SUCCEED)
        {
            // resp.data holds one entry per row, in the order the rows are built.
            var resp = JsonParser.ToObject<RankResp>(s);
            switch (rankingLableIndex)
            {
                case (int)RankingLableIndex.Level:
                    initRankingLevelData(resp.data);
                    break;
                case (int)RankingLableIndex.Money:
                    initRankingMoneyData(resp.data);
                    break;
                case (int)RankingLableIndex.Ball:
                    initRankingBallData(resp.data);
                    break;
                case (int)RankingLableIndex.Score:
                    initRankingScoreData(resp.data);
                    break;
            }
            // Shows the chosen tab's scroll view, which InitData hid.
            scrollRect_panel[rankingLableIndex].gameObject.SetActive(true);
        }
        else
        {
            // No row is built, and the scroll view stays hidden.
            WarningManager.instance.ShowWarning(WarningManager.WARNING_TYPE_0, header.desc);
        }
    }

    /// <summary>
    /// Same as OnGetRankInfoComplete, for friend lists parsed as FriendRankingResp. It shares the
    /// rankingRequests count, so a later world request makes a friend reply be dropped, and the
    /// reverse.
    /// </summary>
    private void OnGetFriendRankInfoComplete(Header header, string s)
    {
        if (--rankingRequests > 0)
        {
            return;
        }
        if (header.code == Header.SUCCEED)
        {
            var resp = JsonParser.ToObject<FriendRankingResp>(s);
            switch (rankingLableIndex)
            {
                case (int)RankingLableIndex.Level:
                    initRankingLevelData(resp.data);
                    break;
                case (int)RankingLableIndex.Money:
                    initRankingMoneyData(resp.data);
                    break;
                case (int)RankingLableIndex.Ball:
                    initRankingBallData(resp.data);
                    break;
                case (int)RankingLableIndex.Score:
                    initRankingScoreData(resp.data);
                    break;
            }
            scrollRect_panel[rankingLableIndex].gameObject.SetActive(true);
        }
        else
        {
            WarningManager.instance.ShowWarning(WarningManager.WARNING_TYPE_0, header.desc);
        }
    }

    /// <summary>
    /// Greys every tab button to 0.5 color and alpha, and hides that tab's scroll view.
    /// </summary>
    public void CloseAllPanel()
    {
        for (int i = 0; i < button_lable.Length; i++)
        {
            Image btnImg = button_lable[i].GetComponent<Image>();
            btnImg.color = new Color(0.5f, 0.5f, 0.5f);
            CanvasGroup canvasGp = button_lable[i].GetComponent<CanvasGroup>();
            canvasGp.alpha = 0.5f;
            scrollRect_panel[i].gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Plays the close sound and switches the animator to its closing state; the popup itself is
    /// not closed here.
    /// </summary>
    public void PopRankingCloseButtonClick()
    {
        SoundManager.instance.PlayNewAUD((int)BGM_AUD.BUTTON_POPPANEL_CLOSE);
        anim_pop_ranking.SetInteger("PopRankingState", (int)AnimState.UI_off_switch); //設定參數
    }

    /// <summary>
    /// Tells MainMenuMain to close the ranking popup.
    /// </summary>
    public void PopRankingCloseEvent()
    {
        MainMenuMain.instance.PopRankingOpen(false);
    }
}
