/*
 * Tournament bracket screen. While it runs, it polls the server for the tournament details and
 * passes each quarter-final, semi-final and final table to a PanelTournamentItem. It then picks an
 * info image and vs counts from how far the bracket has got. Once the final has a winner it stops
 * polling, hides the back button and, after three seconds, either asks for the prize info if the
 * local player won or records the winner and returns to the main menu. The items read isPlayGame
 * so a begin-game reply starts the game only once per enable.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PanelTournaments : MonoBehaviour
{
    public Text lbl_finalPrize;
    public Image sprite_cup;
    public Image image_Info;
    public Button btn_backToMainMenu;
    public PanelTournamentItem[] quater;
    public PanelTournamentItem[] semi;
    public PanelTournamentItem final;
    /// <summary>
    /// Time.time of the last details request; initData resets it to 0.
    /// </summary>
    private float timer;
    /// <summary>
    /// Set when the tournament ends or is being left; while true, Update sends no more polls.
    /// </summary>
    private bool isStop;
    /// <summary>
    /// Stored by LagShowWinPanel for the prize reply, which passes it on to the finish screen.
    /// </summary>
    private bool isWin;

    /// <summary>
    /// Read and set by PanelTournamentItem; OnEnable clears it so the next game can start.
    /// </summary>
    public bool isPlayGame = false;

    void Awake()
    {
    }
    void OnEnable()
    {
        Debug.Log("PanelTournaments OnEnable");
        isStop = false;
        isPlayGame = false;
    }

    /// <summary>
    /// Shows the final prize from the current game info, hides the info image and resets timer to
    /// 0, so Update polls as soon as Time.time reaches the interval.
    /// </summary>
    public void initData()
    {
        lbl_finalPrize.text = "奖金" + PlayerManager.Instance.CurGameInfo.winaward.ToString();

        setInfo(0);
        timer = 0.0f;
    }

    /// <summary>
    /// 0 hides the info image; 1 and 2 show the sprites tou_Info0 and tou_Info1 at native size;
    /// other values change nothing.
    /// </summary>
    public void setInfo(int _infoState)
    {
        Debug.Log("setInfo " + _infoState);
        string spriteName = string.Empty;
        switch (_infoState)
        {
            case 0:
                image_Info.gameObject.SetActive(false);
                break;
            case 1:
                spriteName = "tou_Info0";
                image_Info.gameObject.SetActive(true);
                image_Info.overrideSprite = ToolFunc.loadSprite(spriteName);
                image_Info.SetNativeSize();
                break;
            case 2:
                spriteName = "tou_Info1";
                image_Info.gameObject.SetActive(true);
                image_Info.overrideSprite = ToolFunc.loadSprite(spriteName);
                image_Info.SetNativeSize();
                break;
        }
    }

    /// <summary>
    /// isStop is set before the cancel is sent, so no more details polls go out while it is
    /// pending.
    /// </summary>
    void ShowMainMenu()
    {
        isStop = true;

        Messager.Instance.CancelTournaments(PlayerManager.Instance.TournamentsId, OnCancelTournamentsComplete);
    }

    /// <summary>
    /// Only a successful cancel clears the tournament id and leaves for the main menu; otherwise
    /// the server's message is shown.
    /// </summary>
    void OnCancelTournamentsComplete(Header header, string s)
    {
        if (header.code == Header.SUCCEED)
        {

            CancelTournamentsResp resp = JsonParser.ToObject<CancelTournamentsResp>(s);
            PlayerManager.Instance.TournamentsId = 0;
            GameMain.instance.gotoMainMenu();
        }
        else
        {
            WarningManager.instance.ShowWarning(WarningManager.WARNING_TYPE_0, header.desc);
        }
    }

    /// <summary>
    /// Stores the round data on PlayerManager, then redraws the whole bracket from it.
    /// </summary>
    void OnGetTournamentsDetailComplete(Header header, string s)
    {
        if (header.code == Header.SUCCEED)
        {
            TournamentsDetailsResp resp = JsonParser.ToObject<TournamentsDetailsResp>(s);
            PlayerManager.Instance.TournamentsDetails = resp.data.round;
            Debug.Log("OnGetTournamentsDetailComplete resp.data " + (resp.data != null));
            SetTournamentsItem(resp.data.round);
        }
        else
        {
            WarningManager.instance.ShowWarning(WarningManager.WARNING_TYPE_0, header.desc);
        }
    }


    /// <summary>
    /// Polls every HEART_BEAT_RATE plus 2 seconds while not stopped; timer moves only when a
    /// request is sent.
    /// </summary>
    void Update()
    {
        if (Time.time - timer >= Config.HEART_BEAT_RATE + 2.0f)
        {
            if (!isStop)
            {

                Messager.Instance.GetTournamentsDetail(PlayerManager.Instance.TournamentsId, OnGetTournamentsDetailComplete);
                timer = Time.time;
            }
        }
    }
    /// <summary>
    /// Each UI item reads the entry with the same index, so Quarter and Semi must be at least as
    /// long as quater and semi, and Final needs one entry.
    /// </summary>
    void SetTournamentsItem(TournamentsDetailsRespData detail)
    {
        for (int i = 0; i < quater.Length; i++)
        {
            quater[i].UpdateStatus(detail.Quarter[i]);
        }
        for (int i = 0; i < semi.Length; i++)
        {
            semi[i].UpdateStatus(detail.Semi[i]);
        }
        final.UpdateStatus(detail.Final[0]);
        setInfo(getInfoState(detail));

        //判断是否進度結束
        if (detail.Final[0].winnerPlayer != 0)
        {
            isStop = true;
            btn_backToMainMenu.gameObject.SetActive(false);
            StartCoroutine(LagShowWinPanel(detail));
        }
    }
    /// <summary>
    /// Checks from the final backward. A decided final gives 0 with vs (0,0). A semi won by the
    /// local player gives 1 with (2,1), and two finished semis give 2 with (2,1). A quarter won by
    /// the local player gives 1 with (4,2), and four finished quarters give 2 with (4,2). Otherwise
    /// the result is 0 with (8,4). For example, with no semi finished and three quarters done, none
    /// won by the local player, it returns 0. Tables with null roles are not counted.
    /// </summary>
    int getInfoState(TournamentsDetailsRespData detail)
    {
        Debug.Log("getInfoState");
        int infoState = 2;
        int finishedNum = 0;
        if (detail.Final[0].roles != null &&
            detail.Final[0].winnerPlayer != 0)
        {
            finishedNum++;
            infoState = 0;
            GameMain.instance.SetVsCount(0, 0);
            return infoState;
        }
        infoState = 2;
        for (int i = 0; i < semi.Length; i++)
        {
            if (detail.Semi[i].roles != null)
            {
                if (detail.Semi[i].winnerPlayer != 0)
                {
                    finishedNum++;
                }

                if (detail.Semi[i].winnerPlayer == PlayerManager.Instance.SelfInfo.uid)
                {
                    infoState = 1;
                    GameMain.instance.SetVsCount(2, 1);
                    return infoState;
                }
            }
        }
        Debug.Log("temp 1 " + finishedNum);
        if (finishedNum == 2)
        {
            GameMain.instance.SetVsCount(2, 1);
            return infoState;
        }

        // The quarters are counted on their own, so a finished semi does not add to them.
        finishedNum = 0;
        infoState = 2;
        for (int i = 0; i < quater.Length; i++)
        {
            if (detail.Quarter[i].roles != null)
            {
                if (detail.Quarter[i].winnerPlayer != 0)
                {
                    finishedNum++;
                }
                if (detail.Quarter[i].winnerPlayer == PlayerManager.Instance.SelfInfo.uid)
                {
                    infoState = 1;
                    GameMain.instance.SetVsCount(4, 2);
                    return infoState;
                }
            }
        }
        Debug.Log("temp 2 " + finishedNum);
        if (finishedNum == 4)
        {
            GameMain.instance.SetVsCount(4, 2);
            return infoState;
        }


        infoState = 0;
        GameMain.instance.SetVsCount(8, 4);
        return infoState;
    }

    /// <summary>
    /// The 3-second delay leaves the finished bracket visible before leaving. The tournament id is
    /// cleared right away, without waiting for the won-info reply, which brings the prize.
    /// </summary>
    IEnumerator LagShowWinPanel(TournamentsDetailsRespData detail)
    {
        yield return new WaitForSeconds(3f);

        if (detail.Final[0].winnerPlayer == PlayerManager.Instance.SelfInfo.uid)
        {

            isWin = true;
            Messager.Instance.GetTournamentsWonInfo(PlayerManager.Instance.TournamentsId, OnGetTournamentsWonInfoComplete);
        }
        else
        {
            isWin = false;
            // Stores the final role whose uid equals winnerPlayer as TourWinnerInfo before going
            // to the main menu; roles and its entries must be non-null.
            for (int i = 0; i < detail.Final[0].roles.Length; i++)
            {
                if (detail.Final[0].roles[i].uid == detail.Final[0].winnerPlayer)
                {
                    PlayerManager.Instance.TourWinnerInfo = detail.Final[0].roles[i];
                }
            }
            GameMain.instance.gotoMainMenu();
        }
        PlayerManager.Instance.TournamentsId = 0;
    }
    /// <summary>
    /// Requested only when the local player won the final; on success the prize data is stored on
    /// GameMain before the finish screen opens with isWin.
    /// </summary>
    void OnGetTournamentsWonInfoComplete(Header header, string s)
    {
        TournamentsWonInfoResp resp = JsonParser.ToObject<TournamentsWonInfoResp>(s);
        if (header.code == Header.SUCCEED)
        {
            GameMain.instance.tournamentsWonInfo = resp.data;
            Debug.Log("锦标赛冠军 奖金" + GameMain.instance.tournamentsWonInfo.coins);
            Debug.Log("锦标赛冠军 经验" + GameMain.instance.tournamentsWonInfo.winexp);
            GameMain.instance.startTournamentsFinish(isWin);
        }
    }
    /// <summary>
    /// True when any non-null entry of roles shares a uid with any entry of data.roles; data.roles
    /// and its entries must be non-null.
    /// </summary>
    bool CheckPlayer(PlayerInfo[] roles, SearchOppenentRespData data)
    {
        for (int i = 0; i < roles.Length; i++)
        {
            for (int j = 0; j < data.roles.Length; j++)
            {
                if (roles[i] != null)
                {
                    if (roles[i].uid == data.roles[j].uid)
                        return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Asks the server to quit the tournament; the reply decides whether the screen is left.
    /// </summary>
    public void OnClick_Exit()
    {
        Messager.Instance.QuitTournaments(PlayerManager.Instance.TournamentsId, OnQuitTableComplete);
    }

    /// <summary>
    /// Returns to the main menu only when the call succeeded and the reply's data is true;
    /// otherwise nothing changes.
    /// </summary>
    public void OnQuitTableComplete(Header header, string s)
    {
        QuitTournamentsResp resp = JsonParser.ToObject<QuitTournamentsResp>(s);

        if ((header.code == Header.SUCCEED) && (resp.data == true))
        {
            GameMain.instance.gotoMainMenu();
        }
    }
}
