using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The game loop. It builds the table for the mode, takes each shot, steps every moving ball
/// through GamePhysics until all rest, then asks Rules about fouls, pocketed balls, the groups, the
/// next ball and the end, and hands the turn on through the HUD; the computer plays its own turns.
/// A drag on the table aims, or moves the cue ball when it is in hand.
/// Online (1v1, tournament and wager tables) this side's cue moves go to the server (3201) and
/// each of its shots, once over, with its set-up and outcome (3202); the other side's arrive as
/// pushes (3200, 3202) and are played here the same way, and the server's end (push 3205) names
/// the winner and the prize. A watcher (sub mode 1) plays both sides' shots from where the balls
/// lie, beside the watch panel.
/// Physics units are 4096 to one table unit; the balls sit on rt_table at their table units.
/// </summary>
public class GameEngine : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
{
	public static GameEngine Instance;

	/// <summary>
	/// 4 for the tutorial, 0 for every other game.
	/// </summary>
	public static int smGameMode;
	public static int MAX_HIT_STRENGTH = Statics.MAX_HIT_STRENGTH;

	public const int STEPS_PER_FRAME = 2;
	public const int AI_DIFFICULTY = 1;

	public Table smTable;
	public bool smShowPockets;

	public RectTransform rt_table;
	public Cue cue;

	private bool isRolling;
	private int firstTouchedBall;
	private List<InputBall> pocketedBalls = new List<InputBall> ();
	private bool isCueBallInHand;
	private bool isMovingCueBall;
	private bool isComputerThinking;
	private float computerShotTime;
	private bool isOwnOnlineShot;
	private int[] shotHit;
	private NetPoint shotWhite;
	private int shotPower;
	private NewSyncTableRespData tableEnd;
	private bool isFinishing;
	private Panel_Watch panel_watch;

	private class ShotPush : Resp
	{
		public HitBallReq data;
	}

	public static bool IsOnline ()
	{
		int mode = GameInfoManager.instance.gameMode;
		return mode == 0 || mode == 1 || mode == 4;
	}

	/// <summary>
	/// Builds the table and its balls for the mode and gives the first turn.
	/// </summary>
	public void InitGame ()
	{
		Instance = this;
		unloadGame ();
		GameConstant.init ();
		int tableType = 0;
		if (smGameMode == 4) {
			tableType = 1;
		} else if (GameInfoManager.instance.gameMode == 4) {
			tableType = 2;
		}
		smTable = new Table (tableType, GameConstant.resetInitBalls (), GameConstant.getWallHighPoint (), GameConstant.getPocketHighPoint (), GameConstant.getAIPocketHighPoint ());
		Point[] spots = BallSpots (tableType);
		Ball[] balls = new Ball[smTable.rules.smNumberOfBalls];
		for (int i = 0; i < balls.Length; i++) {
			GameObject go = (GameObject)Instantiate (Resources.Load<GameObject> ("Prefabs/_Game/Ball"));
			go.transform.AddChild (rt_table);
			balls [i] = new Ball (new Point (spots [i]), i, go);
			balls [i].mType = i <= Statics.BALL_INDEX_8 ? Statics.TYPE_DOT_MARKED_BALL : Statics.TYPE_LINE_MARKED_BALL;
			balls [i].SetBallPosition ();
			balls [i].ShowBall ();
		}
		smTable.allBalls = balls;
		if (IsWatching ()) {
			Watch (balls);
		}
		smTable.rules.findNextBall (balls);

		isRolling = false;
		isCueBallInHand = false;
		isComputerThinking = false;
		tableEnd = null;
		isFinishing = false;
		if (IsOnline ()) {
			MessageDispatcher.Instance.AddReceiveDelegate (3200, OnCueMove);
			MessageDispatcher.Instance.AddReceiveDelegate (3202, OnShot);
			MessageDispatcher.Instance.AddReceiveDelegate (3205, OnTableEnd);
		}
		HUD.Instance.Reset ();
		if (PlayerManager.Instance.TournamentsId != 0) {
			HUD.Instance.ShowCountDown ();
		}
		if (GameInfoManager.instance.gameMode == -1) {
			HUD.Instance.SetPlayerInfo ();
		} else if (IsWatching ()) {
			HUD.Instance.UpdatePlayerInfo (PlayerManager.Instance.OppenentInfo1, PlayerManager.Instance.OppenentInfo0);
		} else {
			HUD.Instance.UpdatePlayerInfo (PlayerManager.Instance.SelfInfo, PlayerManager.Instance.OppenentInfo0);
		}
		if (GameInfoManager.instance.gameMode == 4) {
			HUD.Instance.vsCount.UpdateGamblingUI (GameInfoManager.instance.newSyncTableData.endingCoins);
		}
		HUD.Instance.SwitchTurn (!Rules.smAITurn);
		ComputerTurn ();
	}

	/// <summary>
	/// The rack; in the tutorial the cue ball and ball 1 on the way to the top right pocket (its aim
	/// point); in the wager game the positions the table was synced with.
	/// </summary>
	private Point[] BallSpots (int _tableType)
	{
		Point[] spots = smTable.smBallSpots;
		if (_tableType == 1) {
			MovableObject pocket = smTable.smAIPockets [3];
			int x = spots [0].mXCoord + (pocket.mMovement.mFromPoint.mXCoord - spots [0].mXCoord) * 2 / 3;
			int y = spots [0].mYCoord + (pocket.mMovement.mFromPoint.mYCoord - spots [0].mYCoord) * 2 / 3;
			spots = new Point[] { spots [0], new Point (x, y, true) };
		} else if (_tableType == 2) {
			NewSyncBallData[] synced = GameInfoManager.instance.newSyncTableData.balls;
			spots = new Point[synced.Length];
			for (int i = 0; i < synced.Length; i++) {
				spots [synced [i].number] = new Point (synced [i].mXcoord, synced [i].mYcoord, true);
			}
		}
		return spots;
	}

	public static bool IsWatching ()
	{
		return GameInfoManager.instance.gameSubMode == 1;
	}

	/// <summary>
	/// The balls where the watched table has them, and the watch panel for it: from a tournament's
	/// bracket or a friend's row.
	/// </summary>
	private void Watch (Ball[] balls)
	{
		NewSyncTableRespData table = GameInfoManager.instance.newSyncTableData;
		if (table.balls != null) {
			foreach (NewSyncBallData b in table.balls) {
				balls [b.number].moveAbsolute (b.mXcoord, b.mYcoord, true);
				balls [b.number].mIsPocketed = b.isInPocket;
				balls [b.number].SetBallPosition ();
				if (b.isInPocket) {
					balls [b.number].HideBall ();
				}
			}
		}
		if (panel_watch == null) {
			panel_watch = ToolFunc.loadPopPanel ("Panel_Watch").GetComponent<Panel_Watch> ();
		}
		panel_watch.InitData (table.tableId, PlayerManager.Instance.TournamentsId != 0 ? 0 : 1);
	}

	public void unloadGame ()
	{
		if (panel_watch != null) {
			Destroy (panel_watch.gameObject);
			panel_watch = null;
		}
		if (smTable != null && smTable.allBalls != null) {
			foreach (Ball ball in smTable.allBalls) {
				Destroy (ball.ballGameObject);
			}
		}
		smTable = null;
	}

	/// <summary>
	/// Whether the rules ask the shooter to call a pocket: on every shot, or on the 8. The power
	/// slider then waits for the choice, and the pockets shine once the turn has begun
	/// (smShowPockets).
	/// </summary>
	public bool DecideShowPockets ()
	{
		int next = Rules.smAITurn ? smTable.rules.smAINextBall : smTable.rules.smNextBall;
		return Rules.smSubRules == (int)Rules.SUBRULES.callPocketOnAllShots
			|| (Rules.smSubRules == (int)Rules.SUBRULES.callPocketOn8Ball && next == Statics.BALL_INDEX_8);
	}

	public bool IsRolling ()
	{
		return isRolling;
	}

	/// <summary>
	/// The shot of the side to play: along the cue's aim, power 0..1 of the cue's strength, and
	/// the spin set on the spin ball.
	/// </summary>
	public void Shoot (float _power)
	{
		if (!CanPlay ()) {
			return;
		}
		MathVector hit = new MathVector (Cue.smCueVector);
		hit.normalize ();
		hit.mul ((int)(_power * MAX_HIT_STRENGTH * cue.PowerRatio ()), true);
		SpinBall spin = HUD.Instance.spinBall;
		isOwnOnlineShot = IsOnline ();
		shotPower = (int)(_power * MAX_HIT_STRENGTH);
		Hit (hit.mXComponent, hit.mYComponent, cue.Spin (spin.spinX), cue.Spin (spin.spinY));
	}

	private static NetPoint ToNet (int _x, int _y)
	{
		NetPoint p = new NetPoint ();
		p.x = _x;
		p.y = _y;
		return p;
	}

	private static NetPoint ToNet (Point _p)
	{
		return ToNet (_p.mXCoord, _p.mYCoord);
	}

	// The cue ball where the other side has it.
	private void PlaceCueBall (NetPoint _white)
	{
		Ball cueBall = smTable.allBalls [0];
		cueBall.moveAbsolute (new Point (_white.x, _white.y, true));
		cueBall.SetBallPosition ();
	}

	private static void Ignore (Header header, string s)
	{
	}

	/// <summary>
	/// The other side's shot, played from the same set-up.
	/// </summary>
	private void OnShot (Header header, string s)
	{
		HitBallReq shot = JsonParser.ToObject<ShotPush> (s).data;
		if (smTable == null || isRolling || shot == null) {
			return;
		}
		PlaceCueBall (shot.white);
		Cue.smCueVector.reset (shot.cue.x, shot.cue.y);
		isOwnOnlineShot = false;
		Hit (shot.cue.x, shot.cue.y, shot.spin.x, shot.spin.y);
	}

	/// <summary>
	/// The other side aiming, or moving the cue ball in hand.
	/// </summary>
	private void OnCueMove (Header header, string s)
	{
		GetCueInfoResp resp = JsonParser.ToObject<GetCueInfoResp> (s);
		if (smTable == null || isRolling || resp.data == null || resp.data.moveVector == null) {
			return;
		}
		foreach (MoveVector move in resp.data.moveVector) {
			PlaceCueBall (move.white);
			if (move.cue.x != 0 || move.cue.y != 0) {
				Cue.smCueVector.reset (move.cue.x, move.cue.y);
			}
		}
	}

	private void OnTableEnd (Header header, string s)
	{
		NewSearchOppenentResp resp = JsonParser.ToObject<NewSearchOppenentResp> (s);
		if (header.code == Header.SUCCEED && resp.data != null && resp.data.winner != null) {
			tableEnd = resp.data;
			// An end that no shot here brings (the other side's time ran out) shows at once.
			if (!isRolling && !isFinishing) {
				ShowFinish (tableEnd.winner, tableEnd.won);
			}
		}
	}

	private void SendCueMove ()
	{
		if (!IsOnline () || Rules.smAITurn) {
			return;
		}
		Messager.Instance.SendCueInfo (PlayerManager.Instance.TableId, 0, ToNet (Cue.smCueVector.mXComponent, Cue.smCueVector.mYComponent), ToNet (0, 0),
			ToNet (smTable.allBalls [0].mMovement.mFromPoint), 0, 0, 0, MAX_HIT_STRENGTH, -1, Ignore);
	}

	/// <summary>
	/// This side's shot, once over: its set-up, the first ball touched, the balls pocketed and
	/// where every ball lies.
	/// </summary>
	private void SendShot ()
	{
		Ball[] balls = smTable.allBalls;
		NetPoint[] points = new NetPoint[balls.Length];
		for (int i = 0; i < balls.Length; i++) {
			points [i] = ToNet (balls [i].mMovement.mFromPoint);
		}
		Messager.Instance.HitBall (PlayerManager.Instance.TableId, firstTouchedBall, pocketedBalls.Count > 0 ? pocketedBalls [0].pocketindex : -1, shotPower,
			ToNet (shotHit [0], shotHit [1]), ToNet (shotHit [2], shotHit [3]), shotWhite, pocketedBalls.ToArray (), points, Ignore);
	}

	private void Hit (int _x, int _y, int _spinX, int _spinY)
	{
		Ball cueBall = smTable.allBalls [0];
		shotHit = new int[] { _x, _y, _spinX, _spinY };
		shotWhite = ToNet (cueBall.mMovement.mFromPoint);
		cueBall.mMovement.reset (0, 0);
		cueBall.smSpinForwardVector.reset (0, 0);
		cueBall.hitWithMovement (_x, _y, _spinX, _spinY);
		cueBall.mIsMoving = true;
		Debug.Log ("Shot: " + _x + "," + _y + " spin " + _spinX + "," + _spinY);

		firstTouchedBall = -1;
		pocketedBalls.Clear ();
		isRolling = true;
		isCueBallInHand = false;
		isMovingCueBall = false;
		HUD.Instance.HideHand ();
		HUD.Instance.HidePowerSlider ();
		HUD.Instance.StopCountdown ();
		cue.gameObject.SetActive (false);
	}

	void Update ()
	{
		if (smTable == null) {
			return;
		}
		if (isRolling) {
			for (int i = 0; i < STEPS_PER_FRAME && isRolling; i++) {
				StepBalls ();
			}
		} else if (isComputerThinking && Time.time >= computerShotTime) {
			isComputerThinking = false;
			ComputerShot ();
		} else if (smShowPockets) {
			smShowPockets = false;
			if (CanPlay () && DecideShowPockets ()) {
				HUD.Instance.ShowPockets ();
			}
		}
	}

	/// <summary>
	/// One step of every moving ball; when none moves any more, the shot is judged.
	/// </summary>
	private void StepBalls ()
	{
		Ball[] balls = smTable.allBalls;
		bool moving = false;
		for (int i = 0; i < balls.Length; i++) {
			if (balls [i].mIsMoving && !balls [i].mIsPocketed) {
				StepBall (balls [i]);
				moving = true;
			}
		}
		if (!moving) {
			isRolling = false;
			EndShot ();
		}
	}

	/// <summary>
	/// The earliest contact of the step — another ball, a pocket, a cushion or a corner — takes the
	/// ball to it and reacts; with none the ball rolls on with friction and spin.
	/// </summary>
	private void StepBall (Ball ball)
	{
		Ball[] balls = smTable.allBalls;
		Wall[] walls = smTable.smWalls;
		int ratio = int.MaxValue;
		int collision = -1;
		MovableObject other = null;
		int pocketIndex = -1;

		for (int i = 0; i < balls.Length; i++) {
			if (balls [i] == ball || balls [i].mIsPocketed) {
				continue;
			}
			int r = balls [i].mIsMoving ? GamePhysics.detectDynamicCollision (ball, balls [i]) : GamePhysics.detectDynamicStaticCollision (ball, balls [i]);
			if (r < ratio) {
				ratio = r;
				collision = GamePhysics.COLLISION_OBJECT;
				other = balls [i];
			}
		}
		for (int i = 0; i < smTable.smPockets.Length; i++) {
			int r = GamePhysics.detectDynamicStaticCollision (ball, smTable.smPockets [i]);
			if (r < ratio) {
				ratio = r;
				collision = GamePhysics.COLLISION_POCKET;
				pocketIndex = i;
			}
		}
		MathVector corner = new MathVector ();
		for (int i = 0; i < walls.Length; i += 4) {
			int wall = GamePhysics.detectPolygonCircleCollision (walls, ball, i, i + 3, true);
			if (wall < 0) {
				continue;
			}
			int type = GamePhysics.COLLISION_WALL;
			int r;
			if (wall > walls.Length) {
				// A corner: the index is shifted left by 12 and the corner is the end of the
				// edge before.
				wall = (wall >> 12) - 1;
				ball.mMovement.mFromPoint.sub (walls [wall].mMovement.mToPoint, corner);
				r = GamePhysics.moveBack (ball, corner);
				type = GamePhysics.COLLISION_CORNER;
			} else {
				r = GamePhysics.moveBack (ball, walls [wall]);
			}
			if (r < ratio) {
				ratio = r;
				collision = type;
				other = walls [wall];
			}
		}

		switch (collision) {
		case GamePhysics.COLLISION_OBJECT:
			ball.move (ratio);
			GamePhysics.react (ball, other, GamePhysics.COLLISION_OBJECT);
			other.mIsMoving = true;
			smTable.rules.smBallCollisionHappened = true;
			if (ball.mNumber == 0 && firstTouchedBall == -1) {
				firstTouchedBall = ((Ball)other).mNumber;
			}
			((Ball)other).SetBallPosition ();
			break;
		case GamePhysics.COLLISION_WALL:
		case GamePhysics.COLLISION_CORNER:
			ball.move (ratio);
			GamePhysics.react (ball, other, collision);
			break;
		case GamePhysics.COLLISION_POCKET:
			ball.moveWithSpin (ratio);
			PocketBall (ball, pocketIndex);
			return;
		default:
			ball.moveWithSpin ();
			break;
		}
		if (ball.mMovement.mLength == 0 && ball.smSpinForwardVector.mLength == 0) {
			ball.mIsMoving = false;
		}
		ball.SetBallPosition ();
	}

	private void PocketBall (Ball ball, int _pocketIndex)
	{
		ball.mIsPocketed = true;
		ball.BeginPocketAnimation (this, _pocketIndex, false, 0);
		ball.PocketAnimation (this, ball.mNumber);
		ball.mIsMoving = false;
		InputBall input = new InputBall ();
		input.number = ball.mNumber;
		input.pocketindex = _pocketIndex;
		pocketedBalls.Add (input);
		Debug.Log ("Pocketed: ball " + ball.mNumber + " in pocket " + _pocketIndex);
	}

	/// <summary>
	/// Judges the shot in the rules' order: cue-ball contact and fouls, the pocketed balls, closing
	/// the table, the next ball, the end. A legal pocket without a foul keeps the turn; a foul
	/// gives the other side the turn with the cue ball in hand.
	/// </summary>
	private void EndShot ()
	{
		Rules rules = smTable.rules;
		Ball[] balls = smTable.allBalls;
		if (isOwnOnlineShot) {
			isOwnOnlineShot = false;
			SendShot ();
		}
		bool cueBallPocketed = balls [0].mIsPocketed;
		bool foul = cueBallPocketed || firstTouchedBall == -1 || rules.checkCueBallContact (firstTouchedBall);
		bool legal = false;
		int firstLegal = -1;
		foreach (InputBall pocketed in pocketedBalls) {
			int number = pocketed.number;
			if (rules.checkPocketedBall (number, balls)) {
				legal = true;
				if (firstLegal == -1 && number != Statics.BALL_INDEX_8) {
					firstLegal = number;
				}
			}
		}
		if (rules.smOpenTable && firstLegal != -1 && !foul) {
			rules.closeTable (firstLegal);
		}
		if (!rules.smOpenTable && pocketedBalls.Count > 0) {
			HUD.Instance.HideBallImage (pocketedBalls.Select (b => b.number).ToArray ());
		}
		rules.findNextBall (balls);
		int end = rules.checkEndGame (balls, foul);
		Debug.Log ("Shot over: first touched " + firstTouchedBall + ", pocketed " + pocketedBalls.Count + ", foul " + foul + ", end " + end);
		if (end == Rules.GAME_CONTINUE && foul) {
			end = Rules.checkForEarlyGameEnd ();
		}
		if (end != Rules.GAME_CONTINUE) {
			Finish (end == Rules.GAME_END_PLAYER);
			return;
		}
		if (!foul) {
			Rules.resetFoulCounters ();
		}
		if (cueBallPocketed) {
			smTable.handleFoulSituation ();
			balls [0].ballGameObject.transform.localScale = Vector3.one;
			balls [0].SetBallPosition ();
			balls [0].ShowBall ();
		}
		bool keepTurn = (legal && !foul) || smGameMode == 4;
		isCueBallInHand = foul && smGameMode != 4;
		HUD.Instance.SwitchTurn (keepTurn ? !Rules.smAITurn : Rules.smAITurn);
		if (isCueBallInHand) {
			HUD.Instance.ShowHand (balls [0].ballGameObject.transform.localPosition);
		}
		cue.gameObject.SetActive (true);
		ComputerTurn ();
	}

	/// <summary>
	/// In practice the right side is the computer: it shoots after thinking a moment.
	/// </summary>
	private void ComputerTurn ()
	{
		if (GameInfoManager.instance.gameMode == 2 && Rules.smAITurn) {
			isComputerThinking = true;
			computerShotTime = Time.time + Statics.AI_THINK_TIME;
		}
	}

	private void ComputerShot ()
	{
		Ball[] balls = smTable.allBalls;
		if (isCueBallInHand) {
			if (!smTable.smAi.placeCueBall (smTable, balls, smTable.smAIPockets)) {
				smTable.handleFoulSituation ();
			}
			balls [0].SetBallPosition ();
		}
		// The AI aims from the start of the vector: the cue ball's centre.
		MathVector hit = new MathVector (new Point (balls [0].mMovement.mFromPoint), new Point (balls [0].mMovement.mFromPoint));
		smTable.smAi.selectHitVector (smTable, hit, AI_DIFFICULTY, smTable.smAIPockets);
		hit.normalize ();
		hit.mul (smTable.smAi.selectHitStrength (Statics.FRICTION, Statics.RUBBER_FRICTION), true);
		Cue.smCueVector.reset (hit.mXComponent, hit.mYComponent);
		Hit (hit.mXComponent, hit.mYComponent, 0, 0);
	}

	private void Finish (bool _leftWins)
	{
		isFinishing = true;
		GameMain.instance.AddVsCount (_leftWins ? 0 : 1);
		HUD.Instance.ShowVsCount ();
		HUD.Instance.StopCountdown ();
		HUD.Instance.ShowWin (_leftWins ? 0 : 1, delegate {
			if (tableEnd != null) {
				ShowFinish (tableEnd.winner, tableEnd.won);
			} else {
				ShowFinish (_leftWins, null);
			}
		});
	}

	/// <summary>
	/// The finish panel for the winner (as the server names it when a tournament game times out).
	/// </summary>
	public void ShowFinish (PlayerInfo winner, WonInfo won)
	{
		ShowFinish (winner.uid == PlayerManager.Instance.SelfInfo.uid, won);
	}

	private void ShowFinish (bool _leftWins, WonInfo won)
	{
		isRolling = false;
		isComputerThinking = false;
		GameMain.instance.showGameFinish (true);
		GameMain.instance.panel_gameFinish.InitData (_leftWins, won);
	}

	// ---- input: aiming, and the cue ball in hand ----

	private Point TablePoint (PointerEventData eventData)
	{
		Vector2 local;
		RectTransformUtility.ScreenPointToLocalPointInRectangle (rt_table, eventData.position, eventData.pressEventCamera, out local);
		return new Point ((int)local.x, (int)local.y, false);
	}

	private bool CanPlay ()
	{
		return smTable != null && !isRolling && !isComputerThinking && !IsWatching () && !(GameInfoManager.instance.gameMode != -1 && Rules.smAITurn);
	}

	public void OnPointerDown (PointerEventData eventData)
	{
		if (!CanPlay ()) {
			return;
		}
		Point p = TablePoint (eventData);
		Ball cueBall = smTable.allBalls [0];
		isMovingCueBall = isCueBallInHand && MathExtended.calculateDistance (p, cueBall.mMovement.mFromPoint) < 2 * cueBall.mRadius;
		if (!isMovingCueBall) {
			Aim (p);
		}
	}

	public void OnDrag (PointerEventData eventData)
	{
		if (!CanPlay ()) {
			return;
		}
		Point p = TablePoint (eventData);
		if (isMovingCueBall) {
			MoveCueBall (p);
		} else {
			Aim (p);
		}
	}

	public void OnPointerUp (PointerEventData eventData)
	{
		isMovingCueBall = false;
	}

	private void Aim (Point p)
	{
		Point from = smTable.allBalls [0].mMovement.mFromPoint;
		if (p.mXCoord != from.mXCoord || p.mYCoord != from.mYCoord) {
			Cue.smCueVector.reset (p.mXCoord - from.mXCoord, p.mYCoord - from.mYCoord);
			SendCueMove ();
		}
	}

	/// <summary>
	/// The cue ball follows the pointer inside the cushions, and stays where it was when it would
	/// lie on another ball.
	/// </summary>
	private void MoveCueBall (Point p)
	{
		Ball[] balls = smTable.allBalls;
		Point before = new Point (balls [0].mMovement.mFromPoint);
		balls [0].mMovement.reset (p.mXCoord - before.mXCoord, p.mYCoord - before.mYCoord);
		balls [0].mIsMoving = true;
		smTable.MoveWithoutMark (0);
		balls [0].mIsMoving = false;
		balls [0].mMovement.reset (0, 0);
		for (int i = 1; i < balls.Length; i++) {
			if (!balls [i].mIsPocketed && GamePhysics.detectStaticStaticCollision (balls [i], balls [0])) {
				balls [0].moveAbsolute (before);
				balls [0].mMovement.reset (0, 0);
				break;
			}
		}
		balls [0].SetBallPosition ();
		HUD.Instance.ShowHand (balls [0].ballGameObject.transform.localPosition);
		SendCueMove ();
	}
}
