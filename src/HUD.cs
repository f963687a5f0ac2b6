/*
 * Drives the in-game overlay as a scene singleton reached through Instance. SwitchTurn is the hub:
 * it flags in Rules whose turn it is, tints the two ball rows, shows or hides the power slider and
 * spin ball, loads the right cue and may start a tournament clock. InitBallImage turns the table's
 * Ball array into lists of pocketed numbers for the two BallImageControllers. The countdown state
 * in countLeft, countRight and isCountDown is shared by ShowCountDown, CountDown and the stop
 * methods.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HUD : MonoBehaviour
{

    static HUD _instance;

    /// <summary>
    /// Resolved on first use by finding the scene object named HUD and then cached in _instance, so
    /// a HUD under any other name is not found.
    /// </summary>
    public static HUD Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = GameObject.Find("HUD").GetComponent<HUD>();
                if (_instance == null)
                {
                    Debug.LogError("HUD does not exsist !!");
                }
            }
            return _instance;
        }
    }

    public Panel_GameImageTisp.OnPlayFinish onFinished;

    /// <summary>
    /// Hidden from the Inspector, so it has to be assigned from code before ShowPockets or
    /// HidePockets run.
    /// </summary>
    [HideInInspector]
    public PocketController pocketController;

    #region Other

    public Text lbl_countDownLeft;

    public Text lbl_countDownRight;

    /// <summary>
    /// Seconds left on each side's tournament clock. Only ShowCountDown sets them and CountDown
    /// only lowers them, so a side's remaining time carries over from one turn to the next.
    /// </summary>
    [HideInInspector]
    int countLeft;

    [HideInInspector]
    int countRight;

    /// <summary>
    /// Set while a CountDown coroutine holds the clock. CountDown never clears it, so SwitchTurn or
    /// StopTournamentCountDown must reset it before another countdown can run.
    /// </summary>
    [HideInInspector]
    bool isCountDown = false;

    public VSCount vsCount;

    public Panel_GamblingCoin panel_gamebling_coin;
    #endregion

    #region General

    public bool isContinue;

    public Text lbl_prize;

    public UIPlayTween sprite_win;

    public UIPlayTween sprite_lose;

    public UIPlayTween sprite_closeTable;

    public Panel_GameImageTisp panel_tisp;

    public Panel_GameFineTune panel_fineTune;

    public Panel_GamePowerSlider powerSlider;

    public BallImageController leftBallImageController;

    public BallImageController rightBallImageController;

    public SpinBall spinBall;

    public PlayingPlayer leftPlayer;   //玩家自己

    public PlayingPlayer rightPlayer; //AI

    public GameObject hand;

    public Panel_GameBallRollDown panel_gameBallRollDown;
    

    public Panel_GameEffect panel_gameEffect;

    #endregion

    /// <summary>
    /// Tip 0 plays when the local player has the dot balls and tip 1 otherwise; the testShow
    /// callback only logs.
    /// </summary>
    public void ShowCloseTable(bool isPlayerDotBall)
    {
        if (isPlayerDotBall)
        {
            panel_tisp.Play(0, testShow);
        }
        else
        {
            panel_tisp.Play(1, testShow);
        }

    }

    public void testShow()
    {
        Debug.Log("testShow");
    }

    public void ShowPockets()
    {
        pocketController.StartShine();
    }

    public void HidePockets(int exception)
    {
        pocketController.StopShine(exception);
    }

    public void HidePockets()
    {
        pocketController.StopShine();
    }

    public void UpdatePlayerInfo(PlayerInfo _leftPlayer, PlayerInfo _rightPlayer)
    {
        leftPlayer.UpdateLabels(_leftPlayer);
        leftPlayer.UpdateHead(_leftPlayer.face);

        rightPlayer.UpdateLabels(_rightPlayer);
        rightPlayer.UpdateHead(_rightPlayer.face);
    }

    public void UpdateWatchPlayerInfo()
    {
    }

    /// <summary>
    /// Fills both sides with fixed labels. The left head comes from the local profile; the right
    /// head is a random id from "0" to "4", since integer Random.Range excludes 5.
    /// </summary>
    public void SetPlayerInfo()
    {

        leftPlayer.UpdateLabels("玩家一",1);
        leftPlayer.UpdateHead(PlayerManager.Instance.SelfInfo.face);

        rightPlayer.UpdateLabels("玩家二",1);
        rightPlayer.UpdateHead("" + UnityEngine.Random.Range(0, 5));
    }

    /// <summary>
    /// Clears per-game overlay state; StopTournamentCountDown also stops every other coroutine
    /// running on this HUD.
    /// </summary>
    public void Reset()
    {
        HideHand();
        HideAllBallImages();
        HidePowerSlider();
        StopTournamentCountDown();
        panel_gameBallRollDown.initData();
    }


    /// <summary>
    /// In sub mode 1, tip 4 plays whatever _state is. Otherwise states 0, 1 and 2 pick tips 2, 3
    /// and 5 with their sounds; any other state plays nothing, and of is never handed on from here.
    /// </summary>
    public void ShowWin(int _state, Panel_GameImageTisp.OnPlayFinish of)
    {
        if (GameInfoManager.instance.gameSubMode == 1)
        {
            panel_tisp.Play(4, of);
        }
        else
        {
            switch (_state)
            {
                case 0: //local player win
                    SoundManager.PlayWin();
                    panel_tisp.Play(2, of);
                    break;
                case 1: //local player lose
                    SoundManager.PlayLose();
                    panel_tisp.Play(3, of);
                    break;
                case 2: //吃分锦标赛
                    SoundManager.PlayWin();
                    panel_tisp.Play(5, of);
                    break;
                default:
                    break;
            }
        }
    }



    /// <summary>
    /// 切换轮到谁击球
    /// </summary>
    /// <param name="isLeft"></param>
    public void SwitchTurn(bool isLeft)
    {
        Debug.LogError("SwitchTurn : " + isLeft);

        // Clearing the flag and stopping all coroutines ends the previous side's clock, so the
        // StartCountDown below can begin a fresh CountDown. Any other coroutine on this HUD is
        // stopped too.
        isCountDown = false;
        StopAllCoroutines();
        if (isLeft)
        {
            SoundManager.PlayYourTurn();
            // The left side is the local player; InitBallImage reads this same flag to decide
            // which row to grey.
            Rules.smAITurn = false;
            leftPlayer.StartCountDown();
            rightPlayer.HideCountDown();
            leftBallImageController.SetWhite();
            rightBallImageController.SetGrey();

            ShowSpinBall();
            GameMain.instance.ReSetAiHit();
            // Offline play on one device shows a player label for either turn, and the power slider
            // stays available.
            if (Rules.smSubRules != (int)Rules.SUBRULES.offline)
            {
                if (GameInfoManager.instance.gameSubMode == 0)
                {
                    WarningManager.instance.ShowWarning(WarningManager.WARNING_TYPE_1, StaticText.yourTurn);
                }

                if (Cue.Instance != null)
                {
                    Cue.Instance.SetCue(PlayerManager.Instance.SelfInfo.cue);
                }
            }
            else
            {
                WarningManager.instance.ShowWarning(WarningManager.WARNING_TYPE_1, StaticText.playerOneTurn);
                Cue.Instance.SetCue(PlayerManager.Instance.SelfInfo.cue);
            }

            // When DecideShowPockets returns true, the slider is left as it was for this turn.
            if (!GameEngine.Instance.DecideShowPockets())
            {
                ShowPowerSlider();
            }
            // A non-zero TournamentsId marks a tournament game; the left clock then resumes from
            // whatever countLeft still holds.
            if (PlayerManager.Instance.TournamentsId != 0) //锦标赛
            {
                StartCountDown(true);
            }
        }
        else
        {
            Rules.smAITurn = true;
            GameMain.instance.ReSetMyHit();

            // Online, the waiting local player loses the slider and the spin ball is dimmed to
            // half alpha. Alpha alone does not change whether the CanvasGroup takes input.
            if (Rules.smSubRules != (int)Rules.SUBRULES.offline)
            {
                if (GameInfoManager.instance.gameSubMode == 0)
                {
                    WarningManager.instance.ShowWarning(WarningManager.WARNING_TYPE_1, StaticText.opponentTurn);
                }

                HidePowerSlider();
                HideSpinBall();

                if (Cue.Instance != null)
                {
                    Cue.Instance.SetCue(PlayerManager.Instance.OppenentInfo0.cue);
                }
            }
            else
            {
                // Offline, the second player shares this device, so the slider is brought in and
                // the cue comes from GameInfoManager.default_player.
                ShowPowerSlider();
                WarningManager.instance.ShowWarning(WarningManager.WARNING_TYPE_1, StaticText.playerTwoTurn);
                Cue.Instance.SetCue(GameInfoManager.default_player.cue);
            }
            if (PlayerManager.Instance.TournamentsId != 0) //锦标赛
            {
                StartCountDown(false);
            }
            // rightPlayer's own countdown starts on every opponent turn, apart from the tournament
            // clock kept by this HUD.
            rightPlayer.StartCountDown();
            leftPlayer.HideCountDown();
            leftBallImageController.SetGrey();
            rightBallImageController.SetWhite();
        }

        // Runs for either side after the branch, so every turn starts with the pocket choice at 0,
        // no shining pockets, a reset spin marker, default statics and a cue re-aimed from
        // GameEngine.
        GameEngine.Instance.smShowPockets = true;
        Rules.smCurPocket = 0;
        HidePockets();
        ResetSpinBall();
        ResetStatics();
        Cue.Instance.DirectCue(GameEngine.Instance);
    }

    /// <summary>
    /// Puts the shared static hit strength and aim-line length back to their Statics values, so a
    /// value set during one turn does not carry into the next.
    /// </summary>
    void ResetStatics()
    {
        GameEngine.MAX_HIT_STRENGTH = Statics.MAX_HIT_STRENGTH;
        Cue.AIM_LINE_LENGTH = Statics.AIM_LINE_LENGTH;
    }

    void HideSpinBall()
    {
        spinBall.gameObject.GetComponent<CanvasGroup>().alpha = 0.5f;
    }

    void ShowSpinBall()
    {
        spinBall.gameObject.GetComponent<CanvasGroup>().alpha = 1f;
    }

    /// <summary>
    /// Stops the countdowns on both PlayingPlayer panels; the tournament clock coroutine is stopped
    /// separately by StopTournamentCountDown.
    /// </summary>
    public void StopCountdown()
    {
        rightPlayer.StopCountDown();
        leftPlayer.StopCountDown();
    }

    public void ShowSelfChatMsg(string msg)
    {
        leftPlayer.ShowChatMsg(msg);
    }

    public void ShowOpponentChatMsg(string msg)
    {
        rightPlayer.ShowChatMsg(msg);
    }


    /// <summary>
    /// Only x and y of pos are used; z is fixed at -50 in the hand's local space.
    /// </summary>
    public void ShowHand(Vector3 pos)
    {
        hand.SetActive(true);
        hand.transform.localPosition = new Vector3(pos.x, pos.y, -50);
    }

    /// <summary>
    /// Tolerates an unassigned hand, so Reset can run without one.
    /// </summary>
    public void HideHand()
    {
        if (hand != null)
        {
            hand.SetActive(false);
        }
    }

    /// <summary>
    /// Each panel is checked for null, so hiding still works when either one is missing.
    /// </summary>
    public void HidePowerSlider()
    {
        Debug.Log("===== HUD HidePowerSlider!!! =====");
        if (powerSlider != null)
        {
            powerSlider.moveOut();
        }
        if (panel_fineTune != null)
        {
            panel_fineTune.moveOut();
        }
    }

    /// <summary>
    /// In sub mode 1, neither panel moves in, and this also applies to the calls SwitchTurn makes.
    /// </summary>
    public void ShowPowerSlider()
    {
        Debug.Log("===== HUD ShowPowerSlider!!! =====");
        if (GameInfoManager.instance.gameSubMode != 1)
        {
            powerSlider.moveIn();
            panel_fineTune.moveIn();
        }
    }

    public void SetPowerSliderValue()
    {
        powerSlider.slider.value = 0.5f;
    }

    /// <summary>
    /// balls is indexed by ball number and must reach index 15; indices 0 and 8 are never read, so
    /// neither number goes into either list.
    /// </summary>
    public void InitBallImage(bool isPlayerDotBall, Ball[] balls, bool isShowTisp)
    {
        Debug.Log("InitBallImage!!!");
        // The tip naming the player's group plays only when the game is online, isShowTisp is set
        // and the sub mode is 0.
        if (Rules.smSubRules != (int)Rules.SUBRULES.offline && isShowTisp)
        {
            if (GameInfoManager.instance.gameSubMode == 0)
            {
                ShowCloseTable(isPlayerDotBall);
            }
        }


        List<int> pocketedDotBalls = new List<int>();
        List<int> pocketedLineBalls = new List<int>();

        for (int i = 1; i <= 7; i++)
        {
            if (balls[i].mIsPocketed == true)
            {
                pocketedDotBalls.Add(i);
            }
        }

        for (int i = 9; i <= 15; i++)
        {
            if (balls[i].mIsPocketed == true)
            {
                pocketedLineBalls.Add(i);
            }
        }


        // The left row always belongs to the local player: it takes the dot group when
        // isPlayerDotBall is true and the line group otherwise, and the right row gets the other
        // group.
        if (isPlayerDotBall)
        {
            leftBallImageController.InitBallImage(true, pocketedDotBalls.ToArray());
            rightBallImageController.InitBallImage(false, pocketedLineBalls.ToArray());
        }
        else
        {
            leftBallImageController.InitBallImage(false, pocketedLineBalls.ToArray());
            rightBallImageController.InitBallImage(true, pocketedDotBalls.ToArray());
        }
        // Rows are then tinted from Rules.smAITurn, the same flag SwitchTurn sets, so the row of
        // the side to play is white.
        if (Rules.smAITurn)
        {
            leftBallImageController.SetGrey();
            rightBallImageController.SetWhite();
        }
        else
        {
            leftBallImageController.SetWhite();
            rightBallImageController.SetGrey();
        }
    }

    /// <summary>
    /// The same numbers go to both rows; a row that does not show a number finds no slot for it and
    /// skips it.
    /// </summary>
    public void HideBallImage(int[] ballNumber)
    {
        leftBallImageController.HidePocketBalls(ballNumber);
        rightBallImageController.HidePocketBalls(ballNumber);
    }

    public void HideAllBallImages()
    {
        leftBallImageController.HideAllImages();
        rightBallImageController.HideAllImages();
    }

    public void SetSpinBall(int x, int y)
    {
        spinBall.SetSpin(x, y);
    }

    public void ResetSpinBall()
    {
        spinBall.InitPosition();
    }

    public void SetPrize()
    {
        lbl_prize.text = PlayerManager.Instance.CurGameInfo.winaward.ToString();
    }

    public void HidePrize()
    {
        lbl_prize.gameObject.SetActive(false);
    }

    /// <summary>
    /// Shows the win counts kept on GameMain for the left and right sides.
    /// </summary>
    public void ShowVsCount()
    {
        vsCount.Show(GameMain.instance.leftWinCount, GameMain.instance.rightWinCount);
    }

    public void HideGamblingCoin()
    {
        panel_gamebling_coin.gameObject.SetActive(false);
    }

    #region CountDown

    /// <summary>
    /// Shows both labels and refills both sides to the full tournament time; this is the only place
    /// countLeft and countRight are refilled.
    /// </summary>
    public void ShowCountDown()
    {
        lbl_countDownLeft.gameObject.SetActive(true);
        lbl_countDownRight.gameObject.SetActive(true);
        lbl_countDownLeft.text = ToolFunc.ConvertInt2Time(Statics.TOURNAMENTS_COUNTDOWNTIME);
        lbl_countDownRight.text = ToolFunc.ConvertInt2Time(Statics.TOURNAMENTS_COUNTDOWNTIME);
        countLeft = Statics.TOURNAMENTS_COUNTDOWNTIME;
        countRight = Statics.TOURNAMENTS_COUNTDOWNTIME;
    }

    public void HideCountDown()
    {
        lbl_countDownLeft.gameObject.SetActive(false);
        lbl_countDownRight.gameObject.SetActive(false);
    }

    public void StartCountDown(bool isLeft)
    {
        StartCoroutine(CountDown(isLeft));
    }

    /// <summary>
    /// StopAllCoroutines halts a running CountDown, which never clears isCountDown itself, so the
    /// flag is reset here.
    /// </summary>
    public void StopTournamentCountDown()
    {
        StopAllCoroutines();
        isCountDown = false;
    }

    /// <summary>
    /// Example with countLeft 3: the label reads 2, 1 and then 0, one second apart, and the loop
    /// ends one second after 0. If countLeft is already 0, the loop is skipped and the timeout is
    /// sent at once. A call made while isCountDown is true does nothing.
    /// </summary>
    IEnumerator CountDown(bool isLeft)
    {
        if (isCountDown == false)
        {
            isCountDown = true;

            if (isLeft)
            {
                while (countLeft > 0)
                {
                    countLeft--;
                    Debug.LogWarning("countLeft" + countLeft);
                    lbl_countDownLeft.text = ToolFunc.ConvertInt2Time(countLeft);
                    yield return new WaitForSeconds(1);
                }
                // When the left clock reaches zero, the timeout is reported for
                // PlayerManager.Instance.TableId and GameFinish handles the reply.
                if (countLeft == 0)
                {
                    Debug.LogWarning("countLeft000000" + countLeft);
                    Messager.Instance.TournamentsTimeup(PlayerManager.Instance.TableId, GameFinish);
                }
            }
            else
            {
                // The right clock only updates its label; reaching zero sends nothing from here.
                while (countRight > 0)
                {
                    countRight--;
                    lbl_countDownRight.text = ToolFunc.ConvertInt2Time(countRight);
                    yield return new WaitForSeconds(1);
                }
            }
        }
    }


    /// <summary>
    /// The reply body is parsed before the header is checked. On a code other than Header.SUCCEED
    /// nothing more happens; on success the winner and won values go to GameEngine.ShowFinish.
    /// </summary>
    void GameFinish(Header header, string s)
    {
        TournamentsTimeupResp resp = JsonParser.ToObject<TournamentsTimeupResp>(s);
        if (header.code == Header.SUCCEED)
        {
            Debug.LogWarning(resp.data.winner.uid);
            GameEngine.Instance.ShowFinish(resp.data.winner, resp.data.won);
        }
    }

    #endregion

}
