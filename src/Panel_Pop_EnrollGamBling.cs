/*
 * Runs the matchmaking popup for the mode that sets game mode 4. initData registers a handler for
 * message 3206 and starts the head animation. When a match message arrives, the handler stores the
 * table data, hands the opponent's face to the head and hides the exit button. Update waits for
 * the head to reach ST_STOP and then starts loading the game once. Cancelling sends a request and,
 * if the server confirms, hides the popup and unregisters the 3206 handler.
 */
using UnityEngine;
using UnityEngine.UI;

public class Panel_Pop_EnrollGamBling : MonoBehaviour
{
    public Button button_exit;

    public EnrollPlayerHead enrollPlayerHead;

    void Start()
    {

    }

    void Update()
    {
        // Changing the state to ST_OK before entering means enterGamBling runs only once per stop.
        if (enrollPlayerHead.enrollPlayerHeadState == EnrollPlayerHead.ST_STOP)
        {
            enrollPlayerHead.enrollPlayerHeadState = EnrollPlayerHead.ST_OK;
            enterGamBling();
        }
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public void initData()
    {
        // Receiving 3206 routes to this panel until a match with roles arrives or a cancel is
        // confirmed; both paths remove it.
        MessageDispatcher.Instance.AddReceiveDelegate(3206, OnNewSearchOppenentComplete);
        enrollPlayerHead.initData();
        button_exit.enabled = true;
        button_exit.gameObject.SetActive(true);
    }

    // 匹配1V1 对手
    void OnNewSearchOppenentComplete(Header header, string s)
    {
        if (header.code == Header.SUCCEED)
        {
            NewSearchOppenentResp _data = JsonParser.ToObject<NewSearchOppenentResp>(s);
            if (_data.data != null && _data.data.roles != null)
            {
                SoundManager.instance.PlayNewAUD(9, false);
                GameInfoManager.instance.newSyncTableData = _data.data;
                string _headIndex = "0";
                // The opponent's face is taken from the last role whose uid differs from the
                // player's. If every role is the player, the face stays "0".
                for (int i = 0; i < _data.data.roles.Length; i++)
                {
                    if (_data.data.roles[i].uid != PlayerManager.Instance.SelfInfo.uid)
                    {
                        _headIndex = _data.data.roles[i].face;
                    }
                }
                Debug.LogWarning("_headIndex " + _headIndex);
                find(_headIndex);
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
    /// 进入比赛巴厘
    /// </summary>
    public void enterGamBling()
    {
        MainMenuMain.instance.CloseDrawMarquee();
        GameInfoManager.instance.setGameMode(4);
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
            if (_data.data == true)
            {
                // Hides the popup directly, while the 1V1 version closes through MainMenuMain.
                MainMenuMain.instance.panel_pop_enrollGambling.gameObject.SetActive(false);
                MessageDispatcher.Instance.RemoveReceiveDelegate(3206);
            }
        }
        else
        {
            WarningManager.instance.ShowWarning(WarningManager.WARNING_TYPE_0, header.desc);
        }
    }
}
