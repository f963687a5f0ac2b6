/*
 * Runs the eight-player tournament waiting popup, which has one animated head per slot. initData
 * resets all heads and, unless eight players are already present, listens for message 3101. Each
 * 3101 message gives head images to slots that have not yet found a player. Every frame, Update
 * moves stopped heads to ST_OK. Once all heads are ST_OK, it requests the tournament details a
 * single time, guarded by b_enterGame8, and a successful reply stores the round and enters the
 * game.
 */
using UnityEngine;
using UnityEngine.UI;

public class Panel_Pop_EnrollGame8 : MonoBehaviour
{
    public EnrollPlayerHead[] enrollPlayerHead;

    /// <summary>
    /// Guards the details request so it is sent only once after all heads are ready. initData
    /// resets it to false.
    /// </summary>
    public bool b_enterGame8;

    void Start()
    {

    }

    void Update()
    {
        int _count = 0;

        // The first pass moves stopped heads to ST_OK, and the second pass counts them in the same
        // frame.
        for (int i = 0; i < enrollPlayerHead.Length; i++)
        {
            if (enrollPlayerHead[i].enrollPlayerHeadState == EnrollPlayerHead.ST_STOP)
            {
                enrollPlayerHead[i].enrollPlayerHeadState = EnrollPlayerHead.ST_OK;
            }
        }

        for (int i = 0; i < enrollPlayerHead.Length; i++)
        {
            if (enrollPlayerHead[i].enrollPlayerHeadState == EnrollPlayerHead.ST_OK)
            {
                _count++;
            }
        }

        if (_count == enrollPlayerHead.Length && b_enterGame8 == false)
        {
            b_enterGame8 = true;
            Messager.Instance.GetTournamentsDetail(PlayerManager.Instance.TournamentsId, OnGetTournamentsDetailComplete);
        }
    }

    public void OnGetTournamentsDetailComplete(Header header, string s)
    {
        // The response is parsed before the code check; on a non-zero code the player is warned
        // and b_enterGame8 stays true.
        TournamentsDetailsResp _data = JsonParser.ToObject<TournamentsDetailsResp>(s);

        if (header.code == Header.SUCCEED)
        {
            SoundManager.instance.PlayNewAUD(9, false);
            PlayerManager.Instance.TournamentsDetails = _data.data.round;
            enterGame8();
        }
        else
        {
            WarningManager.instance.ShowWarning(WarningManager.WARNING_TYPE_0, header.desc);
        }
    }

    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="_playerNum"> 自己创建的比赛不需要匹配阶段 等于8</param>
    public void initData(int _playerNum)
    {
        for (int i = 0; i < enrollPlayerHead.Length; i++)
        {
            enrollPlayerHead[i].initData();
        }
        b_enterGame8 = false;

        // When eight players are already present, there is no matching step, so no 3101 handler is
        // registered and the heads only need to stop.
        if (_playerNum != 8)
        {
            MessageDispatcher.Instance.AddReceiveDelegate(3101, OnSearchTournamentsComplete);
        }
    }


    /// <summary>
    /// 报名8人赛
    /// </summary>
    public void OnSearchTournamentsComplete(Header header, string s)
    {
        if (header.code == Header.SUCCEED)
        {
            SyncTournamentsPlayerNumberResp _data = JsonParser.ToObject<SyncTournamentsPlayerNumberResp>(s);

            int _count = _data.data.roles.Length;

            Debug.Log(" === " + _count + " === ");

            // Role i fills slot i, and slots that already found a player are skipped. The image
            // index is derived from itemid, so itemid 5003 gives 3 - 1 = 2.
            for (int i = 0; i < _count; i++)
            {
                if (MainMenuMain.instance.panel_pop_enrollGame8.enrollPlayerHead[i].findPlayer == false)
                {
                    find(i, _data.data.roles[i].itemid % 5000 - 1);
                }
            }
        }
        else
        {
            WarningManager.instance.ShowWarning(WarningManager.WARNING_TYPE_0, header.desc);
        }
    }


    /// <summary>
    /// 进入8人赛
    /// </summary>
    public void enterGame8()
    {
        MainMenuMain.instance.CloseDrawMarquee();
        // The 3101 handler is removed when entering the game, as when cancelling.
        MessageDispatcher.Instance.RemoveReceiveDelegate(3101);
        GameInfoManager.instance.setGameMode(1);
        LoadingManager.instance.ShowPanelLoading(2);
    }

    public void find(int _headIndex, int _headImageIndex)
    {
        // The head takes its image index as a string.
        enrollPlayerHead[_headIndex].setEndHeadImage("" + _headImageIndex);
    }

    public void exitButtonClick()
    {
        SoundManager.instance.PlayNewAUD(SoundType.SOUND_IN_UI_FALSE, false);
        Messager.Instance.CancelTournaments(PlayerManager.Instance.TournamentsId, OnCancelGame8Complete);
    }

    public void OnCancelGame8Complete(Header header, string s)
    {
        if (header.code == Header.SUCCEED)
        {
            CancelTournamentsResp _data = JsonParser.ToObject<CancelTournamentsResp>(s);
            Debug.LogError("OnCancelGame8Complete " + _data.data);
            // Only a confirmed cancel removes the 3101 handler and closes the popup; a false
            // result keeps waiting.
            if (_data.data == true)
            {
                MessageDispatcher.Instance.RemoveReceiveDelegate(3101);
                MainMenuMain.instance.PopEnrollGame8Open(false);
            }
        }
        else
        {
            WarningManager.instance.ShowWarning(WarningManager.WARNING_TYPE_0, header.desc);
        }
    }
}
