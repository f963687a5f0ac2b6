/*
 * Runs a two-tab popup: tab 0 lists notices and tab 1 lists activities, and InitData requests the
 * chosen tab's data through Messager each time it opens. Each reply handler swaps to the matching
 * detail panel and selects the first entry. It builds its list on the first successful reply only;
 * later replies keep the existing items because the item arrays are never cleared. Selecting an
 * activity shows its text and sets up the go button from its click_link. It shows the activity's
 * picture from a png under the Resources folder, or downloads it with GetImage, which saves it
 * there. PlayerPrefs flags turn off each tab's new-content mark once that tab has been opened.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections;
using UnityEngine.UI;
using System;
using System.IO;

//===============================================================================
//公告活动
//===============================================================================

public class Panel_Pop_Activities : MonoBehaviour {

    /// <summary>
    /// Content height is ITEM_Y + (ITEM_HIGHT + ITEM_Y) × count. Items are placed 78 apart, which
    /// equals ITEM_HIGHT + ITEM_Y.
    /// </summary>
    private const int ITEM_Y = 8;
    private const int ITEM_HIGHT = 70;
    //动画控件
    private Animator anim_pop_activities;
    //子面板 按钮
    public Button[] button_lable;
    //子面板
    public ScrollRect[] scrollRect_panel;
    //滚动展示区
    public Transform add_notice_item;
    public Transform add_activity_item;
    //物件预设
    public GameObject pfb_notice_item;
    public GameObject pfb_activity_item;
    /// <summary>
    /// Built items for each list, in the same order as the reply data; null until the first build.
    /// </summary>
    private GameObject[] go_notice_item;
    private GameObject[] go_activity_item;
    //公告信息
    private string[] s_notice_info;
    public GameObject panel_notice;
    public Text text_noticeInfo;
    public Image image_noticeTisp;
    //活动信息
    public GameObject panel_activity;
    /// <summary>
    /// These three arrays run parallel to go_activity_item by index; i_acitvity_buttonType holds
    /// each entry's click_link.
    /// </summary>
    private string[] s_activity_name;
    private string[] s_activity_info;
    private int[] i_acitvity_buttonType;
    public Image image_activityTisp;
    public Image image_default;
    public Image image_get;
    public Text text_activityName;
    public Text text_activityInfo;
    public Button button_go;
    /// <summary>
    /// Target png path of the current picture. It is shared by the click handler, InitGetImageData
    /// and the GetImage coroutine, which writes the download to it.
    /// </summary>
    private string filePath;
    private int linkType;
    /// <summary>
    /// The click_link of the selected activity, read by OnClick_Go: 1 opens the money popup, 2
    /// opens the shop, and any other value only closes this popup.
    /// </summary>
    private int activityGoButtonType;


	void Awake () {
        anim_pop_activities = transform.GetComponent<Animator>();
        anim_pop_activities.SetInteger("PopActivitiesState", 0);
	}
	
	void Start () {
	
	}

	void Update () {
	
	}

    //初始化公告数据
    public void initNoticeData(SystemNotifyRespData[] _data)
    {
        // Only the first call builds; after that the given data is ignored and only
        // ToolFunc.staticSR is updated.
        if (go_notice_item == null)
        {
            go_notice_item = new GameObject[_data.Length];
            s_notice_info = new string[_data.Length];
            string[] notice_name = new string[_data.Length];
            for(int i = 0; i < s_notice_info.Length; i++){
                // Turns each two-character backslash-n in the notice text into a real line break.
                s_notice_info[i] = _data[i].notice.Replace("\\n","\n");
                notice_name[i] = _data[i].name;
            }
            RectTransform content = add_notice_item.transform.GetComponent<RectTransform>();
            float contentWidth = content.sizeDelta.x;
            // For example, 3 notices give 8 + 78 × 3 = 242.
            float contentHeight = ITEM_Y + (ITEM_HIGHT + ITEM_Y)*_data.Length;
            content.sizeDelta = new Vector2(contentWidth, contentHeight);

            for (int i = 0; i < go_notice_item.Length; i++)
            {
                GameObject _item = UnityEngine.Object.Instantiate(pfb_notice_item) as GameObject;
                go_notice_item[i] = _item;
                ToolFunc.AddChild(_item.transform, add_notice_item);
                _item.name = "Pop_Notice_Item" + i;
                Text _text = _item.GetComponentInChildren<Text>();
                _text.text = string.Empty + notice_name[i];
                ToolFunc.setScrollRectItem(_item, scrollRect_panel[0], i,PopNoticeItemClick);
                RectTransform content_item = _item.transform.GetComponent<RectTransform>();
                // Item i sits at y = −43 − 78i: item 0 at −43, item 1 at −121, item 2 at −199.
                content_item.anchoredPosition = new Vector2(0.0f, -43 - i * 78);
            }
        }
        else
        {
        	ToolFunc.staticSR = scrollRect_panel[0];
        }
    }
    //初始化活动数据
    public void initActivityData(ActivityRespData[] _data)
    {
        if (go_activity_item == null)
        {
            go_activity_item = new GameObject[_data.Length];       
            s_activity_name = new string[_data.Length];
            s_activity_info = new string[_data.Length];
            i_acitvity_buttonType = new int[_data.Length];
            for (int i = 0; i < s_activity_info.Length; i++)
            {
                s_activity_name[i] = _data[i].name;
                s_activity_info[i] = _data[i].desc;
                // click_link chooses the go button: 0 hides it, and other values pick its sprite
                // and OnClick_Go's action.
                i_acitvity_buttonType[i] = _data[i].click_link;
            }
            RectTransform content = add_activity_item.transform.GetComponent<RectTransform>();
            float contentWidth = content.sizeDelta.x;
            float contentHeight = ITEM_Y + (ITEM_HIGHT + ITEM_Y)*_data.Length;
            content.sizeDelta = new Vector2(contentWidth, contentHeight);

            for (int i = 0; i < go_activity_item.Length; i++)
            {
                GameObject _item = UnityEngine.Object.Instantiate(pfb_activity_item) as GameObject;
                go_activity_item[i] = _item;
                ToolFunc.AddChild(_item.transform, add_activity_item);
                _item.name = "Pop_Activity_Item" + i;
                Text _text = _item.GetComponentInChildren<Text>();
                _text.text = string.Empty + s_activity_name[i];
                ToolFunc.setScrollRectItem(_item, scrollRect_panel[1], i, PopActivityItemClick);
                RectTransform content_item = _item.transform.GetComponent<RectTransform>();
                content_item.anchoredPosition = new Vector2(0.0f, -43 - i * 78);
            }
        }
        else
        {
        	ToolFunc.staticSR = scrollRect_panel[1];
        }
    }

    //点击了公告条目
    public void PopNoticeItemClick(int _index)
    {
        if (ToolFunc.canClick)
        {
            SoundManager.instance.PlayNewAUD(SoundType.SOUND_IN_UI_BUTTON, false);
            if (go_notice_item != null)
            {
                Image _image;
                // Every item is reset to the plain background, then only the chosen one gets the
                // highlight.
                for (int i = 0; i < go_notice_item.Length; i++)
                {
                    _image = go_notice_item[i].GetComponent<Image>();
                    _image.overrideSprite = ToolFunc.loadSprite("a_item_bg0");
                }
                _image = go_notice_item[_index].GetComponent<Image>();
                _image.overrideSprite = ToolFunc.loadSprite("a_item_bg1");
            }

            // Guards the index against a list that was never built; the text is blanked instead.
            if (s_notice_info == null)
            {
                text_noticeInfo.text = string.Empty;
            }
            else
            {
                text_noticeInfo.text = s_notice_info[_index];
            }
        }
    }

    //点击了活动条目
    public void PopActivityItemClick(int _index)
    {
        if (ToolFunc.canClick)
        {
            SoundManager.instance.PlayNewAUD(SoundType.SOUND_IN_UI_BUTTON, false);
            if (go_activity_item != null)
            {
                Image _image;
                Text _text;
                for (int i = 0; i < go_activity_item.Length; i++)
                {
                    _image = go_activity_item[i].GetComponent<Image>();
                    _image.overrideSprite = ToolFunc.loadSprite("a_item_bg0");
                    // Each activity item needs a child named Text_Activity, whose label is reset
                    // to the unselected colour (122, 100, 175).
                    _text = go_activity_item[i].transform.FindChild("Text_Activity").GetComponent<Text>();
                    _text.color = new Color(122.0f / 255.0f, 100.0f / 255.0f, 175.0f / 255.0f);
                }
                _image = go_activity_item[_index].GetComponent<Image>();
                _image.overrideSprite = ToolFunc.loadSprite("a_item_bg1");
                _text = go_activity_item[_index].transform.FindChild("Text_Activity").GetComponent<Text>();
                _text.color = new Color(255.0f / 255.0f, 255.0f / 255.0f, 255.0f / 255.0f);
                text_activityName.text = s_activity_name[_index];
                text_activityInfo.text = s_activity_info[_index];
                activityGoButtonType = i_acitvity_buttonType[_index];
                // 0 hides the go button; any other value shows it with the sprite named after that
                // value, e.g. type 2 loads a_button_type2.
                if (i_acitvity_buttonType[_index] == 0)
                {
                    button_go.gameObject.SetActive(false);
                }
                else
                {
                    button_go.gameObject.SetActive(true);
                    string _image_path = "a_button_type" + i_acitvity_buttonType[_index];
                    button_go.image.overrideSprite = ToolFunc.loadSprite(_image_path);
                }
            }

            // An earlier entry's download still running is stopped, so it neither shows nor caches
            // its image under this entry's file name.
            StopAllCoroutines();
            // Both pictures are hidden first, and the default one comes back only while a download
            // runs.
            image_default.gameObject.SetActive(false);
            image_get.gameObject.SetActive(false);
            // The picture data comes from GameInfoManager's info_actData at the same index, not
            // from the reply stored here, so that array must list activities in the same order.
            ActivityRespData _activityData = GameInfoManager.instance.info_actData[_index];
            // The file name is image_name plus .png, placed directly in the Resources folder under
            // Application.dataPath.
            filePath = Application.dataPath + "/Resources/" + _activityData.image_name + ".png";
            if (File.Exists(filePath))
            {
                Debug.Log("文件" + _activityData.image_name + "已存在");
                // The file is read from its path: Resources.Load sees only what the build packed,
                // not a file written at run time.
                Texture2D _tempTexture = new Texture2D(2, 2);
                // LoadImage resizes the 2×2 placeholder to the file's own size.
                _tempTexture.LoadImage(File.ReadAllBytes(filePath));
                image_get.gameObject.SetActive(true);
                // A pivot of Vector2.zero puts the sprite's pivot at its bottom-left corner.
                image_get.overrideSprite = Sprite.Create(_tempTexture, new Rect(0, 0, _tempTexture.width, _tempTexture.height), Vector2.zero);
            }
            else
            {
                Debug.Log("文件 " + _activityData.image_name + " 开始下载 " + _activityData.image_addr);
                image_default.gameObject.SetActive(true);

                StartCoroutine(GetImage((_activityData.image_addr)));
            }          
        }
    }

    //点击去按钮
    public void OnClick_Go()
    {
        // The popup starts closing before the target panel opens.
        PopActivitiesCloseButtonClick();
        switch (activityGoButtonType)
        {
            //金币购买
            case 1:               
                MainMenuMain.instance.PopMoneyOpen(true);
                MainMenuMain.instance.panel_pop_money.InitData(1);
                break;
            //宝石购买
            case 2:
                MainMenuMain.instance.PopShopOpen(true);
                break;          
        }
    }

    //初始化活动图片
    public void InitGetImageData(ActivityRespData _data)
    {
        // filePath is a field, so an earlier download still running is stopped first.
        StopAllCoroutines();
        // Does the same lookup as the activity click path for the given entry, but without hiding
        // image_default and image_get first.
        linkType = _data.click_link;
        filePath = Application.dataPath + "/Resources/" + _data.image_name + ".png";
        if (File.Exists(filePath))
        {
            Debug.Log("文件" + _data.image_name + "已存在");
            Texture2D _tempTexture = new Texture2D(2, 2);
            _tempTexture.LoadImage(File.ReadAllBytes(filePath));
            image_get.gameObject.SetActive(true);
            image_get.overrideSprite = Sprite.Create(_tempTexture, new Rect(0, 0, _tempTexture.width, _tempTexture.height), Vector2.zero);
        }
        else
        {
            Debug.Log("文件 " + _data.image_name + " 开始下载 " + _data.image_addr);
            image_default.gameObject.SetActive(true);

            StartCoroutine(GetImage((_data.image_addr)));
        }
    }

    IEnumerator GetImage(string _url)
    {
        WWW _www = new WWW(_url);
        // Yielding the WWW waits until the download completes or fails.
        yield return _www;
        // A failed download leaves the default image up and caches nothing.
        if (!string.IsNullOrEmpty(_www.error))
        {
            yield break;
        }
        // Only a successful download swaps the default picture for the fetched one.
        image_default.gameObject.SetActive(false);
        image_get.gameObject.SetActive(true);
        Texture2D _tempTexture = _www.texture;
        image_get.overrideSprite = Sprite.Create(_tempTexture, new Rect(0, 0, _tempTexture.width, _tempTexture.height), Vector2.zero);
        // The picture is shown either way, but it is saved only when filePath, once normalised,
        // stays inside the Resources folder. For example, an image_name of ../x resolves next to
        // Resources and is not written.
        if (!IsInsideResources(filePath))
        {
            yield break;
        }
        // The texture is re-encoded as PNG whatever format the server sent.
        byte[] pngData = _tempTexture.EncodeToPNG();
        File.WriteAllBytes(filePath, pngData);
        Debug.Log("文件下载完毕");      
    }

    private static bool IsInsideResources(string _path)
    {
        // The trailing separator stays in the full path, so a sibling folder whose name merely
        // starts with Resources fails the prefix test. The comparison is ordinal and therefore
        // case-sensitive.
        string _base = Path.GetFullPath(Application.dataPath + "/Resources/");
        string _full = Path.GetFullPath(_path);
        return _full.StartsWith(_base, StringComparison.Ordinal);
    }






    //初始化活动，公告数据
    public void InitData(int _index)
    {
        // Dims and hides every tab and resets the detail texts, then lights and shows only the
        // chosen tab.
        CloseAllPanel();
        Image image_lable = button_lable[_index].GetComponent<Image>();
        image_lable.color = new Color(255.0f / 255.0f, 255.0f / 255.0f, 255.0f / 255.0f);
        CanvasGroup group_lable = button_lable[_index].GetComponent<CanvasGroup>();
        group_lable.alpha = 1.0f;
        scrollRect_panel[_index].gameObject.SetActive(true);

        // GetInt returns 0 for a missing key, so each mark shows until its tab is first opened.
        // The flags are read before the switch below sets them, so the tab opened now still shows
        // its mark on this visit.
        if (PlayerPrefs.GetInt("NoticeTisp") == 0)
        {
            image_noticeTisp.gameObject.SetActive(true);
        }
        else
        {
            image_noticeTisp.gameObject.SetActive(false);
        }

        if (PlayerPrefs.GetInt("ActivityTisp") == 0)
        {
            image_activityTisp.gameObject.SetActive(true);
        }
        else
        {
            image_activityTisp.gameObject.SetActive(false);
        }

        // Only indexes 0 and 1 request data; any other index just shows its scroll view.
        switch (_index)
        {
            //公告
            case 0:
                PlayerPrefs.SetInt("NoticeTisp", 1);
                Messager.Instance.SystemNotify(OnSystemNotifyComplete);
                break;
            //活动
            case 1:
                PlayerPrefs.SetInt("ActivityTisp", 1);
                Messager.Instance.GetActivity(OnGetActivityComplete);
                break;
        }   

    }

    //活动，公告按钮点击
    public void PopActivitiesLableButtonClick(int _index)
    {
        SoundManager.instance.PlayNewAUD(SoundType.SOUND_IN_UI_LABLE, false);     
        InitData(_index);
    }

    //获取公告数据
    private void OnSystemNotifyComplete(Header header, string s)
    {
        if (header.code == Header.SUCCEED)
        {
            SystemNotifyResp resp = JsonParser.ToObject<SystemNotifyResp>(s);   
            // The reply, not the tab click, swaps panel_notice and panel_activity.
            panel_activity.gameObject.SetActive(false);
            panel_notice.gameObject.SetActive(true);
            initNoticeData(resp.data);
            // The first entry is selected automatically when there is one.
            if (go_notice_item.Length > 0)
            {
                PopNoticeItemClick(0);
            }
        }
        else
        {
            WarningManager.instance.ShowWarning(WarningManager.WARNING_TYPE_0, header.desc);
        }
    }
    
    //获取活动数据
    private void OnGetActivityComplete(Header header, string s)
    {
        if (header.code == Header.SUCCEED)
        {
            ActivityResp resp = JsonParser.ToObject<ActivityResp>(s);          
            panel_activity.gameObject.SetActive(true);
            panel_notice.gameObject.SetActive(false);
            initActivityData(resp.data);
            // As with notices, the first activity is selected when the list has any.
            if (go_activity_item.Length > 0)
            {
                PopActivityItemClick(0);
            }
        }
        else
        {
            WarningManager.instance.ShowWarning(WarningManager.WARNING_TYPE_0, header.desc);
        }     
    }

    //关闭所有子界面
    public void CloseAllPanel()
    {
        for (int i = 0; i < button_lable.Length; i++)
        {
            Image image_lable = button_lable[i].GetComponent<Image>();
            image_lable.color = new Color(0.5f, 0.5f, 0.5f);
            CanvasGroup group_lable = button_lable[i].GetComponent<CanvasGroup>();
            group_lable.alpha = 0.5f;
            scrollRect_panel[i].gameObject.SetActive(false);
        }
        // The detail texts go back to the first three StaticText.ACTIVITY_INFO entries until an
        // entry is selected.
        text_noticeInfo.text = StaticText.ACTIVITY_INFO[0];
        text_activityName.text = StaticText.ACTIVITY_INFO[1];
        text_activityInfo.text = StaticText.ACTIVITY_INFO[2];
    }


    //点击了活动，公告界面关闭按钮
    public void PopActivitiesCloseButtonClick()
    {
        SoundManager.instance.PlayNewAUD(SoundType.SOUND_IN_UI_FALSE, false);    
        // This only starts the closing animation; PopActivitiesCloseEvent hides the popup and
        // refreshes the red points.
        anim_pop_activities.SetInteger("PopActivitiesState", 1);
    }

    //关闭活动，公告界面
    public void PopActivitiesCloseEvent()
    {
        MainMenuMain.instance.UpdateRedPoint();
        MainMenuMain.instance.PopActivitiesOpen(false);
    }
}
