/*
 * Shows achievements in three tabbed scroll views. While go_achievement1_item is null, InitData
 * requests every achievement through Messager, and the reply builds one item per entry in each
 * tab's content area. After that, tab changes only switch the visible scroll view. lable_Index,
 * the chosen tab, is read by the reply handler and by item clicks. Closing takes two steps: the
 * close button clears the item array and sets animator state 1, then PopAchievementCloseEvent
 * destroys the item objects and hides the panel.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System;

//===============================================================================
//授勋
//===============================================================================

public class Panel_Pop_Achievement : MonoBehaviour {

    /// <summary>
    /// Grid layout: a gap of ITEM_Y, rows ITEM_HIGHT tall, and ITEM_COL_NUM items to a row.
    /// </summary>
    private const int ITEM_Y = 5;
    private const int ITEM_HIGHT = 150;
    private const int ITEM_COL_NUM = 4;
    //动画控件
    private Animator anim_pop_achievement;
    //子面板 按钮
    public Button[] button_lable;
    public Text[] text_lable;
    //子面板
    public ScrollRect[] scrollRect_panel;
    //滚动展示区
    public Transform[] add_achievement1_item;
    //物件预设
    public GameObject pfb_achievement1_item;
    /// <summary>
    /// The outer index is the tab (0 to 2) and the inner index is the item's place in it. Null
    /// means nothing is built, which makes InitData request the data again.
    /// </summary>
    private Pop_Achievement_Item[][] go_achievement1_item;

    private int lable_Index;
    

	void Awake () {
        Debug.Log("Panel_Pop_Achievement Awake!!!");
        anim_pop_achievement = transform.GetComponent<Animator>();
        anim_pop_achievement.SetInteger("PopAchievementState", 0);
	}
	
	void Start () {
	
	}
	
	void Update () {
	
	}

	public void InitData(int _index) {
        // Stored before any request, because the reply handler shows the tab given here.
        lable_Index = _index;
        // Every tab is dimmed to grey at half alpha and hidden, then only the chosen one is lit.
        CloseAllPanel();
        Image image_lable = button_lable[_index].GetComponent<Image>();
        image_lable.color = new Color(255.0f / 255.0f, 255.0f / 255.0f, 255.0f / 255.0f);
        CanvasGroup group_lable = button_lable[_index].GetComponent<CanvasGroup>();
        group_lable.alpha = 1.0f;
        for (int i = 0; i < text_lable.Length; i++)
        {
            text_lable[i].text = StaticText.ACHIEVEMENT_LABLE[i];
        }
        
        if (go_achievement1_item == null)
        {         
            Messager.Instance.GetAllAchievements(OnGetAllAchievementsComplete);
        }
        else
        {          
            scrollRect_panel[lable_Index].gameObject.SetActive(true);
        	ToolFunc.staticSR = scrollRect_panel[lable_Index];
        }
    }

    //授勋按钮点击
    public void PopAchievementLableButtonClick(int _index)
    {
        SoundManager.instance.PlayNewAUD(SoundType.SOUND_IN_UI_LABLE, false);
        InitData(_index);
    }

    private void OnGetAllAchievementsComplete(Header header, string s)
    {
        if (header.code == Header.SUCCEED)
        {
            AchievementsListResp resp = JsonParser.ToObject<AchievementsListResp>(s);
            // Tabs 0, 1 and 2 take type1, type2 and type3 in that order.
            go_achievement1_item = new Pop_Achievement_Item[3][];
            UpdateAchievement1Data(resp.data.type1, 0);
            UpdateAchievement1Data(resp.data.type2, 1);
            UpdateAchievement1Data(resp.data.type3, 2);
            
            scrollRect_panel[lable_Index].gameObject.SetActive(true);
       	 	ToolFunc.staticSR = scrollRect_panel[lable_Index];
        }
        else
        {
            WarningManager.instance.ShowWarning(WarningManager.WARNING_TYPE_0, header.desc);
        }
    }

    //初始化授勋数据
    public void UpdateAchievement1Data(NewOneAchievementsData[] _data , int _scrollRectIndex)
    {
        int _length = _data.Length;
        // A tab is built once, and its items stay until the array is cleared on close.
        if (go_achievement1_item[_scrollRectIndex] == null)
        {
            go_achievement1_item[_scrollRectIndex] = new Pop_Achievement_Item[_length];

            RectTransform content = add_achievement1_item[_scrollRectIndex].transform.GetComponent<RectTransform>();
            float contentWidth = content.sizeDelta.x;

            // The row count is the length divided by 4, rounded up. For example, 10 entries give 3
            // rows and a height of 5 + 155 × 3 = 470. An empty list gives 0 rows and a height of
            // 5.
            int _length_col = _data.Length % ITEM_COL_NUM == 0 ? _data.Length / ITEM_COL_NUM : _data.Length / ITEM_COL_NUM + 1;
            float contentHeight = ITEM_Y + (ITEM_HIGHT + ITEM_Y)*_length_col;
            content.sizeDelta = new Vector2(contentWidth, contentHeight);

            for (int i = 0; i < go_achievement1_item[_scrollRectIndex].Length; i++)
            {
                GameObject _item = UnityEngine.Object.Instantiate(pfb_achievement1_item) as GameObject;
                _item.name = "Pop_Achievement_Item" + i;
                ToolFunc.AddChild(_item.transform, add_achievement1_item[_scrollRectIndex]);
                go_achievement1_item[_scrollRectIndex][i] = _item.GetComponent<Pop_Achievement_Item>();
                go_achievement1_item[_scrollRectIndex][i].InitAchievementItem(_data[i]);
                // Item i is registered with its own index, so a tap reports its place in the tab.
                ToolFunc.setScrollRectItem(_item, scrollRect_panel[_scrollRectIndex], i, PopAchievement1ItemClick);
            }           
        }
        else
        {
        	ToolFunc.staticSR = scrollRect_panel[_scrollRectIndex];
        }
    }

    //点击授勋item
    private void PopAchievement1ItemClick(int _index)
    {
        // canClick keeps a drag on the scroll view from also opening the detail popup; once the
        // close button has cleared the items, a tap during the close animation does nothing.
        if (ToolFunc.canClick && go_achievement1_item != null)
        {
            // The item comes from the tab now shown, at the tapped index, and its infoData is
            // passed on.
            MainMenuMain.instance.panel_pop_achievementInfo.PopAchievementInfoOpen(go_achievement1_item[lable_Index][_index].infoData);           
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
            // scrollRect_panel is paired with button_lable by index and needs at least as many
            // entries.
            scrollRect_panel[i].gameObject.SetActive(false);
        }      
    }

    //清除授勋数据
    private void ClearAchievementData()
    {
       
        for (int i = 0; i < add_achievement1_item.Length; i++)
        {
            // Destroy takes effect after the current frame, so childCount does not shrink during
            // the loop and every child is reached.
            for (int j = 0; j < add_achievement1_item[i].transform.childCount; j++)
            {
                GameObject _go = add_achievement1_item[i].transform.GetChild(j).gameObject;
                UnityEngine.Object.Destroy(_go);
            }
        }        
        go_achievement1_item = null; ;      
    }

    //点击了授勋界面关闭按钮
    public void PopAchievementCloseButtonClick()
    {
        SoundManager.instance.PlayNewAUD(SoundType.SOUND_IN_UI_FALSE, false);    
        // This also makes the next InitData fetch and build again.
        go_achievement1_item = null;
        anim_pop_achievement.SetInteger("PopAchievementState", 1);
    }

    //关闭授勋界面
    public void PopAchievementCloseEvent()
    {
        // Destroys the built items before MainMenuMain hides the panel, so a reopen starts from an
        // empty content area.
        ClearAchievementData();
        MainMenuMain.instance.UpdateRedPoint();
        MainMenuMain.instance.PopAchievementOpen(false);
    }
}
