using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

// The game scene (GameMain, GameEngine, Rules, AI, the HUD) played from the Player.
public class GameTests
{
    internal static Play Start(params string[] lines)
    {
        Play play = new Play();
        play.frameSleep = 0;
        play.Run(lines);
        return play;
    }

    static Play Offline()
    {
        return Start("wait 0.1", "click Panel_Login OnButtonClick_OffLineGame", "wait 0.5");
    }

    static Ball[] Balls()
    {
        return GameEngine.Instance.smTable.allBalls;
    }

    static int X(Ball ball) { return ball.mMovement.mFromPoint.mXCoord >> 12; }
    static int Y(Ball ball) { return ball.mMovement.mFromPoint.mYCoord >> 12; }

    static void Place(Ball ball, int x, int y)
    {
        ball.moveAbsolute(x << 12, y << 12, true);
        ball.mMovement.reset(0, 0);
        ball.SetBallPosition();
    }

    // The balls not named are parked in a row along the bottom middle, out of the shots' way.
    static void Clear(params int[] keep)
    {
        Ball[] balls = Balls();
        for (int i = 0; i < balls.Length; i++)
            if (Array.IndexOf(keep, i) < 0 && !balls[i].mIsPocketed) Place(balls[i], 420 + i * 30, 380);
    }

    static string Shoot(Play play, int x, int y, double power)
    {
        return play.Run("pointer GameEngine down " + x + " " + y, "pointer GameEngine up " + x + " " + y) + Release(play, power);
    }

    static string Release(Play play, double power)
    {
        return play.Run("set Panel_GamePowerSlider.slider " + power.ToString(CultureInfo.InvariantCulture), "click Panel_GamePowerSlider OnReleasePower", "wait 20");
    }

    [Fact]
    public void AnOfflineGameTakesTurnsByTheRulesToItsEnd()
    {
        Play play = Offline();
        Ball[] balls = Balls();
        Rules rules = GameEngine.Instance.smTable.rules;
        Assert.Equal(16, balls.Length);
        Assert.Equal(new[] { 355, 783 }, new[] { X(balls[0]), X(balls[1]) });
        Assert.False(Rules.smAITurn);

        string brk = Shoot(play, 783, 276, 1);
        Assert.Contains("first touched 1, pocketed 0, foul False", brk);
        Assert.NotEqual(783, X(balls[1]));
        Assert.True(Rules.smAITurn);

        // The right side pockets ball 3: the table closes, the dots are its group, it plays on.
        Clear(0, 3);
        Place(balls[0], 700, 250);
        Place(balls[3], 886, 131);
        string pot = Shoot(play, 886, 131, 0.3);
        Assert.Contains("Pocketed: ball 3 in pocket 3", pot);
        Assert.False(rules.smOpenTable);
        Assert.True(rules.smAIDotBalls);
        Assert.True(Rules.smAITurn);
        Assert.Equal(9, HUD.Instance.leftBallImageController.balls[0].num);
        Assert.Equal(new[] { 1, 2, 4 }, new[] { 0, 1, 2 }.Select(i => HUD.Instance.rightBallImageController.balls[i].num));

        // It touches nothing: a foul, and the left side has the cue ball in hand.
        Place(balls[0], 600, 200);
        string miss = Shoot(play, 800, 120, 0.2);
        Assert.Contains("first touched -1", miss);
        Assert.False(Rules.smAITurn);
        Assert.True(HUD.Instance.hand.activeSelf);
        play.Run("pointer GameEngine down " + X(balls[0]) + " " + Y(balls[0]), "pointer GameEngine drag 300 300", "pointer GameEngine up 300 300");
        Assert.Equal(new[] { 300, 300 }, new[] { X(balls[0]), Y(balls[0]) });

        // The left side pockets the 8 before its stripes: it loses.
        Clear(0, 8);
        Place(balls[8], 196, 422);
        string end = Shoot(play, 196, 422, 0.3);
        Assert.Contains("Pocketed: ball 8", end);
        Assert.Contains("end " + Rules.GAME_END_AI, end);
        play.Run("wait 3");
        Panel_GameFinish finish = GameMain.instance.panel_gameFinish;
        Assert.True(finish.gameObject.activeSelf);
        Assert.True(finish.player_right.sprite_win.activeSelf);
        Assert.False(finish.player_left.sprite_win.activeSelf);
        play.Run("click Panel_GameFinish OnClick_Back", "wait 0.2");
        Assert.Equal(0, Host.loadedScene);
    }

    static Play Practice()
    {
        PlayerInfo me = new PlayerInfo();
        me.nickname = "me";
        me.face = "1";
        me.image = "";
        me.cue = GameInfoManager.default_player.cue;
        PlayerManager.Instance.SelfInfo = me;
        return Start("wait 0.1", "click GameInfoManager setGameMode 2", "click LoadingManager ShowPanelLoading 2", "wait 0.5");
    }

    // Only the computer's target and the 8 are left on the table; returns the target.
    static int LeaveTheComputersTarget()
    {
        Rules rules = GameEngine.Instance.smTable.rules;
        int target = rules.smOpenTable ? 11 : rules.smAINextBall;
        Ball[] balls = Balls();
        for (int i = 1; i < balls.Length; i++)
            if (i != target && i != 8) balls[i].mIsPocketed = true;
        return target;
    }

    [Fact]
    public void InPracticeTheComputerShootsItsTurnsAndTakesTheCueBallInHand()
    {
        Play play = Practice();
        Ball[] balls = Balls();
        // After the break the computer has its turn: it aims, chooses a strength and shoots.
        string turns = Shoot(play, 783, 276, 1);
        int computer = turns.IndexOf("SwitchTurn : False");
        Assert.True(computer > 0, turns);
        Assert.Contains("Shot:", turns.Substring(computer));
        Assert.Contains("Shot over", turns.Substring(computer));

        // After a foul of the player the computer has the cue ball in hand: it places it behind a
        // ball it can pocket, and shoots from there.
        while (Rules.smAITurn) play.Run("wait 20");
        int target = LeaveTheComputersTarget();
        Place(balls[8], 900, 450);
        Place(balls[0], 600, 200);
        Place(balls[target], 300, 150);
        string placed = Shoot(play, 800, 120, 0.2);
        Assert.Contains("first touched -1", placed);
        string computerShot = placed.Substring(placed.IndexOf("SwitchTurn : False"));
        Assert.True(computerShot.Contains("first touched " + target), placed);
        Assert.Contains("Pocketed: ball " + target, computerShot);
    }

    // The computer's turn without the cue ball in hand: a release of the player's slider does
    // not shoot for it, and it aims from the cue ball at a ball it can pocket.
    [Fact]
    public void TheComputersTurnIsItsOwnAndItAimsFromTheCueBall()
    {
        Play play = Practice();
        Ball[] balls = Balls();
        play.Run("pointer GameEngine down 783 276", "pointer GameEngine up 783 276", "set Panel_GamePowerSlider.slider 1", "click Panel_GamePowerSlider OnReleasePower");
        while (GameEngine.Instance.IsRolling()) play.Run("wait 0.1");
        Assert.True(Rules.smAITurn);
        int target = LeaveTheComputersTarget();
        Place(balls[8], 200, 400);
        Place(balls[0], 500, 350);
        Place(balls[target], 820, 180);
        Assert.DoesNotContain("Shot:", play.Run("set Panel_GamePowerSlider.slider 1", "click Panel_GamePowerSlider OnReleasePower"));
        string shot = play.Run("wait 20");
        Assert.True(shot.Contains("first touched " + target), shot);
    }

    [Fact]
    public void TheTutorialShowsTheAimThenPotsBallOne()
    {
        GameInfoManager.instance.setGameMode(3);
        Play play = Start("wait 0.1", "click LoadingManager ShowPanelLoading 2", "wait 0.5");
        Ball[] balls = Balls();
        Assert.Equal(2, balls.Length);
        Panel_GameTut tut = GameMain.instance.panel_play.panel_gameTut;
        Assert.True(tut.panel_tutMoveFinger.gameObject.activeSelf);
        int y = Cue.smCueVector.mYComponent;
        play.Run("wait 2");
        Assert.NotEqual(y, Cue.smCueVector.mYComponent);

        play.Run("click Panel_TutMoveFinger ClickCollider", "wait 0.1");
        Assert.True(tut.panel_tutMoveFree.obj_tisp0.activeSelf);
        play.Run("pointer GameEngine down " + X(balls[1]) + " " + Y(balls[1]), "wait 0.1");
        Assert.True(Cue.Instance.isCollideWithBall);
        Assert.True(tut.panel_tutMoveFree.obj_tisp1.activeSelf);
        Assert.Same(HUD.Instance.powerSlider, tut.panel_tutMoveFree.panel_powerSlider);
        Assert.Same(HUD.Instance.powerSlider, Assert.Single(UnityEngine.Object.FindObjectsOfType<Panel_GamePowerSlider>()));

        string pot = play.Run("set Panel_GamePowerSlider.slider 0.5", "click Panel_GamePowerSlider OnReleasePower", "wait 20");
        Assert.True(pot.Contains("Pocketed: ball 1"), pot);
        Assert.Contains("end " + Rules.GAME_END_PLAYER, pot);
        play.Run("wait 3", "click Panel_GameFinish OnClick_Back", "wait 0.2");
        Assert.Equal(0, Host.loadedScene);
    }

    // Where the cue ball rests after a shot along +x from (200,276): alone, or at ball 1 on (400,276).
    static int CueBallEnd(double power, string spin, bool ballInWay, params string[] before)
    {
        Play play = Offline();
        Ball[] balls = Balls();
        Clear(0);
        Place(balls[0], 200, 276);
        if (ballInWay) Place(balls[1], 400, 276);
        play.Run("pointer GameEngine down 600 276", "pointer PanelSpin.rt_bigSpinBall down " + spin);
        play.Run(before);
        Release(play, power);
        return X(balls[0]) * 1000 + Y(balls[0]);
    }

    [Fact]
    public void PowerSpinAndFineTuneChangeTheShot()
    {
        Assert.True(CueBallEnd(0.2, "0 0", false) / 1000 > CueBallEnd(0.1, "0 0", false) / 1000 + 100);
        // Top spin follows the struck ball; back spin draws the cue ball back.
        Assert.True(CueBallEnd(0.1, "0 80", true) / 1000 > CueBallEnd(0.1, "0 -80", true) / 1000 + 10);
        // A touch of fine-tune turns the aim: the ball ends off the line.
        Assert.NotEqual(276, CueBallEnd(0.2, "0 0", false, "click Panel_GameFineTune OnClick_Up", "click Panel_GameFineTune OnClick_Up") % 1000);
        // A press beyond the spin ball's edge, straight up, is full top spin.
        Offline().Run("pointer PanelSpin.rt_bigSpinBall down 0 200");
        Assert.Equal(new[] { 0, Statics.MAX_SPIN }, new[] { HUD.Instance.spinBall.spinX, HUD.Instance.spinBall.spinY });
    }

    [Fact]
    public void AScratchRespotsTheCueBallOnTheNextFreeSpot()
    {
        Offline();
        Table table = GameEngine.Instance.smTable;
        Ball[] balls = table.allBalls;
        Clear(0, 5);
        Place(balls[5], 355, 276);
        balls[0].mIsPocketed = true;
        table.handleFoulSituation();
        Assert.False(balls[0].mIsPocketed);
        Assert.Equal(new[] { 783, 276 }, new[] { X(balls[0]), Y(balls[0]) });
    }

    [Fact]
    public void ACornerBounceWithSideSpinKeepsTheBallWhereItIs()
    {
        // A cushion bounce elsewhere leaves its state behind in GamePhysics.
        Ball other = new Ball(Statics.TYPE_DOT_MARKED_BALL, new Point(100, 100, false), 1);
        other.mMovement.reset(0, 4096);
        GamePhysics.react(other, new Wall(new Point(200, 50, false), new Point(0, 50, false)), GamePhysics.COLLISION_WALL);

        Ball ball = new Ball(Statics.TYPE_DOT_MARKED_BALL, new Point(500, 300, false), 2);
        ball.mMovement.reset(40960, 0);
        ball.smSpinSide = 3000;
        GamePhysics.react(ball, new Wall(new Point(520, 250, false), new Point(520, 300, false)), GamePhysics.COLLISION_CORNER);
        Assert.Equal(new[] { 500, 300 }, new[] { X(ball), Y(ball) });
        Assert.True(ball.mMovement.mXComponent < 0);
    }

    // Two balls rolling at each other, 40 apart at 10 a step each: the 12 between their edges
    // closes in six tenths of the step.
    [Fact]
    public void TwoRollingBallsMeetPartWayThroughTheStep()
    {
        Ball ball = new Ball(Statics.TYPE_DOT_MARKED_BALL, new Point(100, 276, false), 1);
        ball.mMovement.reset(40960, 0);
        Ball other = new Ball(Statics.TYPE_DOT_MARKED_BALL, new Point(140, 276, false), 2);
        other.mMovement.reset(-40960, 0);
        other.mIsMoving = true;
        Assert.InRange(GamePhysics.detectDynamicCollision(ball, other), 2400, 2500);
    }

    [Fact]
    public void WhereTheRulesAskForACalledPocketTheShooterChoosesOne()
    {
        Play play = Offline();
        play.Run("click Rules TranslateSubRules CallPocketOnAllShots", "wait 0.1");
        Shoot(play, 783, 276, 1);
        Pocket[] pockets = UnityEngine.Object.FindObjectsOfType<Pocket>();
        Assert.Equal(6, pockets.Length);
        Assert.False(HUD.Instance.powerSlider.gameObject.activeSelf);

        play.Run("pointer Pocket#4.btn_choose down 0 0", "pointer Pocket#4.btn_choose up 0 0");
        Assert.Equal(3, Rules.smCurPocket);
        Assert.Equal(new[] { 3 }, UnityEngine.Object.FindObjectsOfType<Pocket>().Select(p => p.num));
        Assert.True(HUD.Instance.powerSlider.gameObject.activeSelf);
    }
}
