/*
 * Runs the 1V1 matchmaking popup. initData listens for message 3206 and resets the head animation
 * and exit button. A successful match stores the table data, passes the opponent's face to the
 * head, hides the exit button and stops listening. Update enters the game once, when the head
 * reaches ST_STOP, by setting game mode 0 and showing the loading panel. Exit sends a cancel
 * request, and only a confirmed cancel closes the popup and removes the 3206 handler.
 */
using UnityEngine;
using UnityEngine.UI;

public class Panel_Pop_EnrollGame1V1 : MonoBehaviour
{
    public Button button_exit;

    public EnrollPlayerHead enrollPlayerHead;

    void Start()
    {

    }

    void Update()
    {
        // Setting ST_OK first keeps enterGame1V1 from running again on later frames.
        if (enrollPlayerHead.enrollPlayerHeadState == EnrollPlayerHead.ST_STOP)
        {
            enrollPlayerHead.enrollPlayerHeadState = EnrollPlayerHead.ST_OK;
            enterGame1V1();
        }
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public void initData()
    {
        // The handler stays registered across messages until it is removed after a match or a
        // confirmed cancel.
        MessageDispatcher.Instance.AddReceiveDelegate(3206, OnNewSearchOppenentComplete);
        enrollPlayerHead.initData();
        Debug.LogWarning("Panel_Pop_EnrollGame1V1 initData()!!!");
        button_exit.enabled = true;
        button_exit.gameObject.SetActive(true);
    }

    // 匹配1V1 对手
    void OnNewSearchOppenentComplete(Header header, string s)
    {
        Debug.Log("OnNewSearchOppenentComplete!!!");

        if (header.code == Header.SUCCEED)
        {
            NewSearchOppenentResp _data = JsonParser.ToObject<NewSearchOppenentResp>(s);
            // A successful reply with no data or no roles changes nothing and keeps the handler
            // registered, so a later 3206 can still complete the match.
            if (_data.data != null && _data.data.roles != null)
            {
                SoundManager.instance.PlayNewAUD(9, false);
                GameInfoManager.instance.newSyncTableData = _data.data;
                string _headIndex = "0";
                // Keeps the face of the last role that is not the player, or "0" when there is
                // none.
                for (int i = 0; i < _data.data.roles.Length; i++)
                {
                    if (_data.data.roles[i].uid != PlayerManager.Instance.SelfInfo.uid)
                    {
                        _headIndex = _data.data.roles[i].face;
                    }
                }
                Debug.LogWarning("_headIndex " + _headIndex);
                find(_headIndex);
                // Hiding exit after the match means the player can no longer cancel while the head
                // animation finishes.
                button_exit.gameObject.SetActive(false);
                MessageDispatcher.Instance.RemoveReceiveDelegate(3206);
            }
        }
        else
        {
            WarningManager.instance.ShowWarning(WarningManager.WARNING_TYPE_0, header.desc);
        }
    }


    /// <summary>
    /// 进入1V1比赛
    /// </summary>
    public void enterGame1V1()
    {
        MainMenuMain.instance.CloseDrawMarquee();
        GameInfoManager.instance.setGameMode(0);
        GameInfoManager.instance.gameSubMode = 0;
        LoadingManager.instance.ShowPanelLoading(2);
    }

    public void find(string _face)
    {
        enrollPlayerHead.setEndHeadImage(_face);
    }

    public void exitButtonClick()
    {
        SoundManager.instance.PlayNewAUD(SoundType.SOUND_IN_UI_FALSE, false);
        Messager.Instance.CancelSearchOppenent(OnCancelSearchOppenentComplete);
    }

    public void OnCancelSearchOppenentComplete(Header header, string s)
    {
        if (header.code == Header.SUCCEED)
        {
            CancelSearchOppenentResp _data = JsonParser.ToObject<CancelSearchOppenentResp>(s);
            // A successful reply with data false leaves the popup open and still listening.
            if (_data.data == true)
            {
                MainMenuMain.instance.PopEnrollGame1V1Open(false);
                MessageDispatcher.Instance.RemoveReceiveDelegate(3206);
            }
        }
        else
        {
            WarningManager.instance.ShowWarning(WarningManager.WARNING_TYPE_0, header.desc);
        }
    }
}
