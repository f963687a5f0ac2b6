/*
 * Shows one task with its first reward, a progress bar and a button state, and lets the player
 * claim the reward. SetMissonInfo stores the task, the reward list built by ToolFunc.getItemData,
 * and the gold and diamond amounts; the claim callbacks read these later. A claim goes through
 * Messager. On success it refreshes the mission panel's current tab and opens the reward popup.
 * The gold and diamonds are added to the main menu display only when that popup's OK is pressed.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 任务单元
/// date: 2016/9/6
/// </summary>
public class Pop_Mission_Item : MonoBehaviour
{
    public Text text_missionName;
    public Image image_icon;
    public Text text_rewardName;
    public Text text_info;

    public Text text_barInfo;
    public Image image_bar;
    public Button button_go;
    public Button button_complete;
    public Text text_complete;

    private PlayerTasksData missionData;

    private GetItemData[] getItemData;
    private int addCoin;
    private int addDiamond;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SetMissonInfo(PlayerTasksData _data)
    {
        missionData = _data;

        Debug.Log(string.Empty + missionData.taskInfo.name);

        text_missionName.text = missionData.taskInfo.name;

        text_info.text = missionData.taskInfo.desc;

        getItemData = ToolFunc.getItemData(missionData.taskInfo.itemDraw.gold, missionData.taskInfo.itemDraw.diamond, missionData.taskInfo.itemDraw.items);

        addCoin = missionData.taskInfo.itemDraw.gold;
        addDiamond = missionData.taskInfo.itemDraw.diamond;

        // The row shows only the first entry of the reward list. The full list appears in the
        // popup after a claim.
        string itemIcon = ToolFunc.getItemIcon(getItemData[0].itemID);
        image_icon.overrideSprite = ToolFunc.loadSprite(itemIcon);

        text_rewardName.text = ToolFunc.getItemName(getItemData[0].itemID) + "*" + getItemData[0].itemNum;

        // Progress above the target is clamped in the stored data itself. For example, a cuvalue
        // of 12 against a t_value of 10 shows 10/10 and a full bar.
        bool isComplete = missionData.cuvalue >= missionData.taskInfo.t_value ? true : false;
        if (isComplete)
        {
            missionData.cuvalue = missionData.taskInfo.t_value; 
        }

        // The cast to float prevents integer division, so 3 of 10 fills 0.3 of the bar.
        image_bar.fillAmount = missionData.cuvalue / (float)missionData.taskInfo.t_value;
        text_barInfo.text = string.Empty + missionData.cuvalue + "/" + missionData.taskInfo.t_value;

        // All three controls start hidden and at most one is then shown. An unfinished task shows
        // the go button. A finished, unclaimed task (isaward 0) shows the claim button, and a
        // finished, claimed task (isaward 1) shows the completed text.
        button_go.gameObject.SetActive(false);
        button_complete.gameObject.SetActive(false);
        text_complete.gameObject.SetActive(false);

        if (isComplete)
        {
            if (missionData.isaward == 0)
            {
                button_complete.gameObject.SetActive(true);
            }
            else if (missionData.isaward == 1)
            {
                text_complete.gameObject.SetActive(true);
            }
        }
        else
        {
            button_go.gameObject.SetActive(true);
        }
    }

    public void CompleteMissionButtonClick()
    {
        Messager.Instance.GetMissionComplete(missionData.id, OnGetCompleteMissionComplete);
    }

    /// <summary>
    /// 领取成功之后才会弹出阿
    /// </summary>
    private void OnGetCompleteMissionComplete(Header header, string s)
    {
        if (header.code == Header.SUCCEED)
        {
            // The claim reply is parsed with the mail-item reply type, and only its boolean data
            // flag is read.
            GetMailItemResp getCompleteMissionResp = JsonParser.ToObject<GetMailItemResp>(s);
            if (getCompleteMissionResp.data)
            {
                // The panel reloads the tab it is already showing, passing its own
                // missionLableIndex, before the reward popup opens.
                MainMenuMain.instance.panel_pop_mission.PopMissionButtonClick(MainMenuMain.instance.panel_pop_mission.missionLableIndex);
                GetItemManager.instance.ShowGetItem(getItemData, OnOKButtonClick);
            }
        }
        else
        {
            WarningManager.instance.ShowWarning(WarningManager.WARNING_TYPE_0, header.desc);
        }
    }

    /// <summary>
    /// 获得物体的回调
    /// </summary>
    private void OnOKButtonClick()
    {
        MainMenuMain.instance.UpdateMainMenuMoney(addCoin, addDiamond);
    }
}
