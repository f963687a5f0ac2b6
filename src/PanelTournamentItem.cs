/*
 * Shows one bracket table. UpdateStatus fills the player slots, marks the winner and losers, and
 * sets the status text from the table state. When a table reaches state 6 with the local player
 * seated, it stores the table id and asks the server to begin the game. The reply starts a 1v1
 * game only while the isPlayGame flag on the tournaments panel is still false. The watch button
 * asks to spectate the table last passed to UpdateStatus.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PanelTournamentItem : MonoBehaviour
{
    public Text lbl_status;
    public PanelPlayersInGroup[] players;
    public Button btn_watch;

    /// <summary>
    /// Set by UpdateStatus, and OnClick_Watch reads its tableID, so UpdateStatus must run before
    /// the watch button is used.
    /// </summary>
    private SearchOppenentRespData _data;

    void OnEnable()
    {
    }

    /// <summary>
    /// Refreshes this item from one table record; PanelTournaments calls it on each poll of the
    /// bracket details, so the same table can arrive many times.
    /// </summary>
    public void UpdateStatus(SearchOppenentRespData item)
    {
        _data = item;

        if (item.roles != null)
        {
            // roles is indexed by slot, so it must hold at least players.Length entries; a null
            // entry resets that slot through Init.
            for (int i = 0; i < players.Length; i++)
            {
                if (item.roles[i] != null)
                {
                    players[i].UpdateLabels(item.roles[i]);
                }
                else
                {
                    players[i].Init();
                }
            }
        }

        // A non-zero winnerPlayer marks a finished table; empty seats are passed over. This text
        // is overwritten by the tableStatus switch below when the status is 0 or 1.
        if (item.winnerPlayer != 0 && item.roles != null)
        {
            for (int i = 0; i < item.roles.Length; i++)
            {
                if (item.roles[i] == null)
                    continue;
                if (item.roles[i].uid == item.winnerPlayer)
                {
                    if (item.roles[i].uid == PlayerManager.Instance.SelfInfo.uid)
                        players[i].SetWinner(true);
                    else
                        players[i].SetWinner(false);
                    lbl_status.text = players[i].player.nickname + StaticText.playerWin + "!";
                    lbl_status.color = Color.yellow;
                }
                else
                {
                    players[i].SetLoser();
                }
            }
        }

        // States 0 and 1 replace any winner text set above; state 2, state 6 and other values
        // leave the text as it is.
        switch (item.tableStatus)
        {
            case 0:
                lbl_status.text = StaticText.tourWaitBegin;
                lbl_status.color = Color.white;
                if (CheckPlayer(item.roles))
                {
                }
                break;
            case 1:
                lbl_status.text = StaticText.tourBegin;
                lbl_status.color = Color.white;
                break;
            case 2:

                break;
            // Acts only when the local player sits at this table. Because the bracket is polled
            // again and again, this request can repeat; the isPlayGame check in the reply keeps
            // the game from starting twice.
            case 6:
                if (CheckPlayer(item.roles))
                {
                    PlayerManager.Instance.TableId = item.tableID;

                    Messager.Instance.TournamentBeginGame(PlayerManager.Instance.TableId, OnTournamentGotoGameComplete);
                }
                break;
        }
	}


    public void OnClick_Watch()
    {
        Debug.Log("OnClick_Watch " + _data.tableID);
        Messager.Instance.OpenWatch(_data.tableID, OnWatchComplete);
    }

    /// <summary>
    /// On success the parsed sync data becomes the shared table data before spectating starts; a
    /// null parse result does nothing, and a failure shows the server's message.
    /// </summary>
    public void OnWatchComplete(Header header, string s)
    {
        if (header.code == Header.SUCCEED)
        {
            NewSyncTableResp resp = JsonParser.ToObject<NewSyncTableResp>(s);
            if (resp != null)
            {
                GameInfoManager.instance.newSyncTableData = resp.data;
                GameMain.instance.StartWatchGame();
            }
        }
        else
        {
            WarningManager.instance.ShowWarning(WarningManager.WARNING_TYPE_0, header.desc);
        }
    }

    /// <summary>
    /// Waits three seconds, then only stores the table id.
    /// </summary>
    IEnumerator LagEnterGame(SearchOppenentRespData item)
    {
        yield return new WaitForSeconds(3f);

        PlayerManager.Instance.TableId = item.tableID;
    }

    /// <summary>
    /// Stores the reply as the shared table data on every success, but starts the game only while
    /// isPlayGame is still false; gameSubMode is set to 0 before the start.
    /// </summary>
    void OnTournamentGotoGameComplete(Header header, string s)
    {
        Debug.Log("OnTournamentGotoGameComplete!!!");
        if (header.code == Header.SUCCEED)
        {
            NewSearchOppenentResp resp = JsonParser.ToObject<NewSearchOppenentResp>(s);
            GameInfoManager.instance.newSyncTableData = resp.data;

            if (GameMain.instance.panel_tournaments.isPlayGame == false)
            {
                GameMain.instance.panel_tournaments.isPlayGame = true;
                GameInfoManager.instance.gameSubMode = 0;

                GameMain.instance.Start1V1ContinueGame();
            }
            return;
        }
        else
        {
            WarningManager.instance.ShowWarning(WarningManager.WARNING_TYPE_0, header.desc);
        }
    }

    /// <summary>
    /// True when any non-null role has the local player's uid; a null array or no match gives
    /// false.
    /// </summary>
    bool CheckPlayer(PlayerInfo[] roles)
    {
        if (roles != null)
        {
            for (int i = 0; i < roles.Length; i++)
            {
                if (roles[i] != null)
                {
                    if (roles[i].uid == PlayerManager.Instance.SelfInfo.uid)
                        return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Takes the first role whose uid differs from the local player's as OppenentInfo0; entries
    /// must be non-null, and with no such role the field keeps its old value.
    /// </summary>
    void SetOpponent(PlayerInfo[] roles)
    {
        for (int i = 0; i < roles.Length; i++)
        {
            if (roles[i].uid != PlayerManager.Instance.SelfInfo.uid)
            {
                PlayerManager.Instance.OppenentInfo0 = roles[i];
                break;
            }
        }
    }
}
