/*
 * Waiting screen before a tournament starts. On enable it asks the server how many players have
 * joined and lights one sign per other player. It repeats the request every two seconds until
 * every sign is filled, then fetches the tournament details and switches to the bracket panel. The
 * back button cancels the tournament, and isStop keeps any queued poll from sending. lastNum keeps
 * the previous count so the signs can also step back when the count falls.
 */
using UnityEngine;
using System.Collections;

public class PanelTournamentLoading : MonoBehaviour
{
    public GameObject[] playerSign;
    public UIButton btn_backToMainMenu;
    private bool isStop;
    private int lastNum;
    /// <summary>
    /// The handler is registered once here rather than in OnEnable, so re-enabling the panel does
    /// not add it twice.
    /// </summary>
    void Awake()
    {
        EventDelegate.Add(btn_backToMainMenu.onClick, ShowMainMenu);
    }

    void OnEnable()
    {
        // Only the first seven signs are hidden here, so playerSign needs at least seven entries.
        for (int i = 0; i < 7; i++)
            playerSign[i].SetActive(false);

        isStop = false;
        lastNum = 0;

        Messager.Instance.SyncTournamentsPlayerNumber(PlayerManager.Instance.TournamentsId, OnSyncTournamentsPlayerNumberComplete);
    }

    void ShowMainMenu()
    {
        // Stopping by name works because the coroutine is started by the same string name. isStop
        // also covers a reply that arrives later and starts the coroutine again.
        StopCoroutine("SyncPlayerNumber");
        isStop = true;

        Messager.Instance.CancelTournaments(PlayerManager.Instance.TournamentsId, OnCancelTournamentsComplete);
    }

    /// <summary>
    /// Only on success is the tournament id cleared and the main menu shown; a failed cancel leaves
    /// this panel up.
    /// </summary>
    void OnCancelTournamentsComplete(Header header, string s)
    {
        CancelTournamentsResp resp = JsonParser.ToObject<CancelTournamentsResp>(s);
        if (header.code == Header.SUCCEED)
        {
            PlayerManager.Instance.TournamentsId = 0;
            PanelManager.Instance.Show(PanelManager.PANEL_MAIN_MENU);
        }
    }

    void OnSyncTournamentsPlayerNumberComplete(Header header, string s)
    {
        SyncTournamentsPlayerNumberResp resp = JsonParser.ToObject<SyncTournamentsPlayerNumberResp>(s);
        if (header.code == Header.SUCCEED)
        {
            // A sign for each other player who has joined; until every sign is lit, it asks again.
            SyncPlayerNumber(resp.data.roles.Length - 1);
            // With seven signs, eight roles give 7, which is not below 7, so polling ends and the
            // details are requested.
            if (resp.data.roles.Length - 1 < playerSign.Length)
                StartCoroutine("SyncPlayerNumber");
            else
                Messager.Instance.GetTournamentsDetail(PlayerManager.Instance.TournamentsId, OnGetTournamentsDetailComplete);
        }
    }

    /// <summary>
    /// Two-second pause between polls; each reply starts a new run, and each run sends at most one
    /// request.
    /// </summary>
    IEnumerator SyncPlayerNumber()
    {
        yield return new WaitForSeconds(2f);
        if (!isStop)
            Messager.Instance.SyncTournamentsPlayerNumber(PlayerManager.Instance.TournamentsId, OnSyncTournamentsPlayerNumberComplete);
    }

    /// <summary>
    /// The round data is stored on PlayerManager before the bracket panel is shown; a failed reply
    /// leaves this panel up.
    /// </summary>
    void OnGetTournamentsDetailComplete(Header header, string s)
    {
        TournamentsDetailsResp resp = JsonParser.ToObject<TournamentsDetailsResp>(s);
        if (header.code == Header.SUCCEED)
        {
            PlayerManager.Instance.TournamentsDetails = resp.data.round;
            PanelManager.Instance.Show(PanelManager.PANEL_TOURNMENTS);
        }
    }

    /// <summary>
    /// Signs below number are lit solid with their tween off, and the sign at number, the next open
    /// seat, plays its tween. Rising from lastNum 1 to 3 lights signs 0 to 2 and starts sign 3 if
    /// it was hidden. Falling from 4 to 2 lights 0 and 1, replays sign 2's tween if it is shown,
    /// and hides 3 and 4; this branch reads up to playerSign[lastNum].
    /// </summary>
    public void SyncPlayerNumber(int number)
    {
        if (number >= lastNum)
        {

            for (int i = 0; i < number; i++)
            {
                playerSign[i].SetActive(true);
                playerSign[i].GetComponent<UISprite>().alpha = 1.0f;
                playerSign[i].GetComponent<UITweener>().enabled = false;
            }

            // number equals playerSign.Length when every seat is taken, and then there is no
            // pending sign to animate.
            if (number < playerSign.Length)
            {
                if (!playerSign[number].activeSelf)
                {
                    playerSign[number].SetActive(true);
                    playerSign[number].GetComponent<UITweener>().enabled = true;
                    playerSign[number].GetComponent<UITweener>().PlayForward();
                }
            }
        }
        else
        {
            for (int i = 0; i <= lastNum; i++)
            {
                if (i < number)
                {
                    playerSign[i].SetActive(true);
                    playerSign[i].GetComponent<UISprite>().alpha = 1.0f;
                    playerSign[i].GetComponent<UITweener>().enabled = false;
                }
                else if (i == number)
                {
                    if (playerSign[number].activeSelf)
                    {
                        playerSign[number].GetComponent<UITweener>().enabled = true;
                        playerSign[number].GetComponent<UITweener>().PlayForward();
                    }
                }
                else
                {
                    playerSign[i].SetActive(false);
                }
            }
        }
        lastNum = number;
    }

}
