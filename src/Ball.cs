/*
 * Couples a ball's fixed-point physics state with its Unity UI object. hitWithMovement and
 * collisionWithMovement set the velocity (mMovement) and the forward spin (smSpinForwardVector).
 * moveWithSpin advances them one step, with side-spin decay and slide-to-roll friction. drawFrame
 * ends in SetBallPosition, which copies the position to the RectTransform and rolls the child
 * "Ball" transform. Pocketing runs BeginPocketAnimation, then PocketAnimation, whose one-second
 * HOTween tween calls BallAround on every update and BallFall at the end. The drawing and
 * pocketing methods need the GameObject constructor, because only it sets rt_ball and
 * ballToRotate.
 */
using Holoville.HOTween;
using Holoville.HOTween.Core;
using UnityEngine;
using System.Collections;

public class Ball : MovableObject
{
	/// <summary>
	/// Wrap bound for the shared smRandomFrameIndex in drawWithSprites, so that index cycles
	/// through 0 to 19.
	/// </summary>
	public const int LINE_MARKED_BALL_NUMBER_OF_FRAMES = 20;
	/// <summary>
	/// ShowBall puts the GameObject at this local z, and BallFall subtracts it from the current z,
	/// which moves a ball at -30 to 0.
	/// </summary>
	public const int BALLGAMEOBJECT_POS_Z = -30;
	//In case smSpin is enabled, we need to know the sideways spin of the ball
	public int smSpinSide;
	public int mLastCushion = -1;
	public int mPocketAnimationFrameIndex;
	/// <summary>
	/// Set to -4 when pocketing begins and raised by one per pocketAnimation call: the calls
	/// reaching -3 to 0 move the ball, and reaching 6 ends the animation.
	/// </summary>
	private int mPocketAnimationCounter;
	public int mPocketAnimationState;

	/// <summary>
	/// Static, so every moving ball drawn in non-realistic mode advances the same counter; with
	/// three moving balls it steps three times per frame.
	/// </summary>
	private static int smRandomFrameIndex;
	public GameObject ballGameObject;
    public RectTransform rt_ball;
    /// <summary>
    /// Holds the tween started by PocketAnimation.
    /// </summary>
    public Tweener curTweener;
    private UnityEngine.UI.Image sprite_shadow;
    private Transform ballToRotate;
	public int mMarkPosition;
	public int mMarkDeflection;
	private Vector3 pocketPos;
	private int mScores;
	public int mNumber;
	/// <summary>
	/// Orbit angle in radians for BallAround; it keeps accumulating across calls.
	/// </summary>
	private float orbitAngle;
	/// <summary>
	/// Spiral radius around the pocket, set to 12 or 8 by PocketAnimation and shrunk on each
	/// BallAround update.
	/// </summary>
	private float pocketRadius;
	/// <summary>
	/// Stored by PocketAnimation; BallFall starts the roll-down only when it is not 0.
	/// </summary>
	private int ballIndex;
	private int pocketIndex;
	/// <summary>
	/// BallFall sets this to 0 when it starts the roll-down clip.
	/// </summary>
	public int ballRollDownState = -1;
	// -1:无动画，0:滚入动画进行中

	public Ball (int type, Point aCenter, int index)
	{
		mNumber = index;
		setParameters (type, aCenter);
	}

	/// <summary>
	/// Binds the given GameObject and looks up its "Image_Shadow" and "Ball" children. The built
	/// name "ball&lt;id&gt;-ipadhd" both names the object and loads the texture from Resources.
	/// Only ID 0 gets the CueBall tag and a SphereCollider of radius 50.
	/// </summary>
	public Ball (Point aCenter, int imageID, GameObject ball)
	{
		SetParameters (aCenter);
		ballGameObject = ball;
		rt_ball = ballGameObject.transform.GetComponent<RectTransform> ();
		rt_ball.anchoredPosition = new Vector2 (aCenter.mXCoord, aCenter.mYCoord);
        ballGameObject.transform.localEulerAngles = new Vector3 (0, 0, 0);
        sprite_shadow = ballGameObject.transform.FindChild("Image_Shadow").GetComponent<UnityEngine.UI.Image>();
        ballToRotate = ballGameObject.transform.FindChild("Ball");
		mNumber = imageID;
		string res;
			res = "ball" + imageID.ToString () + "-ipadhd";
		if (imageID == 0) {
			ballGameObject.tag = "CueBall";
			ballGameObject.AddComponent < SphereCollider> ().radius = 50;
		}
		ballGameObject.name = res;
		ballGameObject.GetComponentInChildren<Renderer> ().material.mainTexture = Resources.Load<Texture2D>(res);
    }

    /// <summary>
    /// Unlike SetParameters, this sets mType but leaves the pocket animation fields alone; the
    /// movement starts as a zero-length vector at aCenter.
    /// </summary>
    private void setParameters (int type, Point aCenter)
	{
		mMovement = new MathVector (aCenter, new Point (aCenter));
		mRadius = Statics.RADIUS;
		mMass = Statics.MASS;
		mType = type;
	}

	public void destroy ()
	{
	}

	/// <summary>
	/// Gap between the two surfaces: center distance minus both radii. Centers 10 apart with radii
	/// 3 and 3 give 4, and overlapping balls give a negative value.
	/// </summary>
	public int distance (MovableObject obj)
	{
		return MathExtended.calculateDistance (mMovement.mFromPoint, obj.mMovement.mFromPoint) - mRadius - obj.mRadius;
	}

	public void resetSpin ()
	{
		smSpinSide = 0;
		smSpinForwardVector.reset (0, 0);
	}

	/// <summary>
	/// Side spin is stored negated and scaled, so a positive spinX gives a negative smSpinSide.
	/// Forward spin is the strike vector scaled by spinY and divided by 2·r² in fixed point, so
	/// spinY 0 gives zero forward spin and the ball starts purely sliding.
	/// </summary>
	public void hitWithMovement (int x, int y, int spinX, int spinY)
	{
		smSpinSide = -spinX * Statics.BALL_SIDE_MUL;

		int spinmul = spinY * Statics.BALL_SPIN_MUL;

		// The product is formed in long before the shift, so it cannot overflow int. Shifting the
		// numerator left and the denominator right by FIXED_POINT_PRECISION keeps the quotient in
		// the fixed-point scale.
		int spinVx = (int)(((long)spinmul * x << Statics.FIXED_POINT_PRECISION) / (2L * mRadius * mRadius >> Statics.FIXED_POINT_PRECISION));
		int spinVy = (int)(((long)spinmul * y << Statics.FIXED_POINT_PRECISION) / (2L * mRadius * mRadius >> Statics.FIXED_POINT_PRECISION));
		smSpinForwardVector.resetRelative (spinVx, spinVy);
		mMovement.resetRelative (x, y);
	}

	/// <summary>
	/// Same conversion as hitWithMovement but with a constant in place of the player's spin; both
	/// vectors are then scaled down by fixed factors.
	/// </summary>
	public void collisionWithMovement (int x, int y)
	{
		int spinVx = (int)(((long)Statics.BALL_COLLISION_MONVEMENT_MUL * x << Statics.FIXED_POINT_PRECISION) / (2L * mRadius * mRadius >> Statics.FIXED_POINT_PRECISION));
		int spinVy = (int)(((long)Statics.BALL_COLLISION_MONVEMENT_MUL * y << Statics.FIXED_POINT_PRECISION) / (2L * mRadius * mRadius >> Statics.FIXED_POINT_PRECISION));
		smSpinForwardVector.resetRelative (spinVx, spinVy);
		smSpinForwardVector.mul (2457, true);
		mMovement.resetRelative (x, y);
		mMovement.mul (3686, true);
	}

	/// <summary>
	/// Moves by the velocity scaled by multiplier in the 4096 == 1.0 scale, so 2048 moves half a
	/// step; no friction or spin is applied.
	/// </summary>
	public void move (int multiplier)
	{
		mMovement.moveRelative ((int)((long)mMovement.mXComponent * multiplier >> Statics.FIXED_POINT_PRECISION), (int)((long)mMovement.mYComponent * multiplier >> Statics.FIXED_POINT_PRECISION), true);
	}

	public void moveWithSpin ()
	{
		moveWithSpin (4096); // 4096 == 1.0F
	}

	/// <summary>
	/// One physics step. Side spin decays toward zero, the ball moves, and then the slip (velocity
	/// minus forward spin) is checked. A small slip means rolling: both vectors shrink together or
	/// stop. A large slip means sliding: friction pairs pull velocity and spin toward each other.
	/// </summary>
	public void moveWithSpin (int multiplier)
	{
		// Decay stops at zero instead of crossing it: with a decay of 3, a side spin of 5 goes to
		// 2 and then to 0, not -1.
		if (smSpinSide > 0) {
			smSpinSide = (smSpinSide - Statics.BALL_SIDE_DECAY);
			if (smSpinSide < 0) {
				smSpinSide = 0;
			}
		} else if (smSpinSide < 0) {
			smSpinSide = (smSpinSide + Statics.BALL_SIDE_DECAY);
			if (smSpinSide > 0) {
				smSpinSide = 0;
			}
		}
		mMovement.moveRelative ((int)((long)mMovement.mXComponent * multiplier >> Statics.FIXED_POINT_PRECISION), (int)((long)mMovement.mYComponent * multiplier >> Statics.FIXED_POINT_PRECISION), true);

		MathVector slip = new MathVector (mMovement);
		slip.sub (smSpinForwardVector);
		if (slip.mLength < Statics.BALL_SLIDE_ROLL_DELTA) {
			if (mMovement.mLength < Statics.BALL_SPINFORWARD_DELTA && smSpinForwardVector.mLength < Statics.BALL_SPINFORWARD_DELTA) {
				mMovement.reset (0, 0);
				smSpinForwardVector.reset (0, 0);
			} else {
				int newX = 0;
				int newY = 0;
				// When the velocity is zero the spin length is at least BALL_SPINFORWARD_DELTA
				// (else the branch above stopped the ball), so with a positive delta the division
				// below cannot be by zero.
				if (mMovement.mLength != 0) {
					// Shortens the velocity by BALL_SPINFORWARD_DELTA along its own direction;
					// (300,400) of length 500 with a delta of 50 becomes (270,360). Spin is then
					// set equal to it, so no slip remains.
					newX = mMovement.mXComponent - Statics.BALL_SPINFORWARD_DELTA * mMovement.mXComponent / mMovement.mLength;
					newY = mMovement.mYComponent - Statics.BALL_SPINFORWARD_DELTA * mMovement.mYComponent / mMovement.mLength;
				} else {
					newX = mMovement.mXComponent - Statics.BALL_SPINFORWARD_DELTA * smSpinForwardVector.mXComponent / smSpinForwardVector.mLength;
					newY = mMovement.mYComponent - Statics.BALL_SPINFORWARD_DELTA * smSpinForwardVector.mYComponent / smSpinForwardVector.mLength;
				}
				smSpinForwardVector.reset (newX, newY);
				mMovement.reset (newX, newY);
			}
		} else {
			// These defaults matter only in the branch where the spin's projection is shorter than
			// the speed; there F1 stays 400.
			int F1 = 400;
			int F4 = 400;

			MathVector F11 = new MathVector ();
			MathVector F14 = new MathVector ();
			MathVector F41 = new MathVector ();
			MathVector F44 = new MathVector ();

			// Projects the spin onto the direction of motion. A projection shorter than the speed
			// gives a negative F4 scaled by projection over spin length. Otherwise F4 is a fifth
			// of the projection, capped at 1600, with F1 = -F4/4; a projection of 4000 gives F4
			// 800 and F1 -200.
			MathVector temp1 = new MathVector (mMovement);
			if (mMovement.mLength != 0) {
				temp1.normalize ();
				int temp = temp1.dot (smSpinForwardVector);
				temp1.mul (temp, true);
				if (temp < mMovement.mLength) {
					if (smSpinForwardVector.mLength != 0) {
						F4 = (-F1 * 4) * temp1.mLength / smSpinForwardVector.mLength;
					} else {
						F4 = (-F1 * 4);
					}
				} else {
					F4 = temp1.mLength / 5;
					if (F4 > 1600) {
						F4 = 1600;
					}
					F1 = -F4 / 4;
				}
				F11.copy (mMovement);
				F11.normalize ();
				F11.mul (F1, true);
				F14.copy (mMovement);
				F14.normalize ();
				F14.mul (F4, true);
			}

			// Spin component perpendicular to the motion; when the velocity is zero, temp1 is the
			// zero copy, so this is the whole spin.
			MathVector temp2 = new MathVector ();
			temp2.copy (smSpinForwardVector);
			temp2.sub (temp1);
			// Same rule for the perpendicular part: a length of 10000 gives 2000, capped to 1600,
			// so F1 is -400.
			F4 = temp2.mLength / 5;
			if (F4 > 1600) {
				F4 = 1600;
			}
			F1 = -F4 / 4;
			F41.copy (temp2);
			F41.normalize ();
			F41.mul (F1, true);
			F44.copy (temp2);
			F44.normalize ();
			F44.mul (F4, true);

			// In every branch F1 and F4 have opposite signs, so velocity and spin are pushed in
			// opposite senses; in the capped branches the spin change is four times the velocity
			// change.
			mMovement.sub (F11);
			mMovement.sub (F41);
			smSpinForwardVector.sub (F14);
			smSpinForwardVector.sub (F44);
		}
	}

	/// <summary>
	/// A quarter of the offset to the pocket becomes the per-step speed, so the four move steps in
	/// pocketAnimation (counter -3 to 0) cover it. A ball at x 1000 with the pocket at 1400 moves
	/// 100 per step, and integer division can leave up to 3 units short.
	/// </summary>
	public void beginPocketAnimation (MovableObject smPocket, bool moveToPocketBar, int scores)
	{
		mScores = scores;
		if (moveToPocketBar == true) {
			mPocketAnimationState = Statics.POCKET_ANIMATION_MOVE_TO_BAR; //Animate and move to the pocket bar
		} else {
			mPocketAnimationState = 4; //Animate and drop into the hole
		}
		mPocketAnimationCounter = -4;
		setSpeed ((smPocket.mMovement.mFromPoint.mXCoord - mMovement.mFromPoint.mXCoord) / 4, (smPocket.mMovement.mFromPoint.mYCoord - mMovement.mFromPoint.mYCoord) / 4);
	}

	/// <summary>
	/// Ten calls in all from -4: calls 1 to 4 move and draw, calls 5 to 9 only draw, and call 10
	/// reaches 6, stops the ball and clears the state. mScores becomes -1 after the first drawing
	/// call.
	/// </summary>
	public void pocketAnimation ()
	{
		mPocketAnimationCounter++;
		if (mPocketAnimationCounter <= 0) {
			moveWithoutFriction ();
			draw ();
		}
		if (mPocketAnimationCounter >= 6) { //End of the animation
			setSpeed (0, 0);
			mPocketAnimationCounter = 0;
			mPocketAnimationState = Statics.POCKET_ANIMATION_NONE;
			mScores = 0;
		} else {
			draw ();
			if (mScores != -1) {
				mScores = -1;
			}
		}
	}

	public void draw ()
	{
	}

	public void draw (Graphic g)
	{
		if (Statics.USE_BALLS_ANIMATION) {
			drawWithSprites (g);
		} else {
			drawFrame (g, 0);
		}
	}

	public void draw (int deflection)
	{
	}

	/// <summary>
	/// While moving in realistic mode, mMarkPosition 2, 0, 3 and 1 map to frames 2, 7, 12 and 17,
	/// offset by mMarkDeflection. Any other position gives frame 0 without the offset. A ball at
	/// rest always draws frame 0.
	/// </summary>
	public virtual void drawWithSprites (Graphic g)
	{
		int markIndex = 0;
		if (mIsMoving) {
			if (Statics.USE_REALISTIC_BALLS_ANIMATION) {
				switch (mMarkPosition) {
				case 2:
					markIndex = 2;
					break;
				case 0:
					markIndex = 7;
					break;
				case 3:
					markIndex = 12;
					break;
				case 1:
					markIndex = 17;
					break;
				}

				if (markIndex != 0) {
					markIndex += mMarkDeflection;
				}
			} else {
				if (mIsMoving) {
					smRandomFrameIndex++;
					if (smRandomFrameIndex >= LINE_MARKED_BALL_NUMBER_OF_FRAMES) {
						smRandomFrameIndex = 0;
					}
					markIndex = smRandomFrameIndex;
				}
			}
		}
		drawFrame (g, markIndex);
	}

	/// <summary>
	/// Subtraction binds tighter than the shift, so the radius is removed in fixed point before
	/// conversion to pixels. The result is scaled when IMAGE_SCALE_RELATIVE_TO_PHYSICS exceeds 1.
	/// Every path ends in SetBallPosition, so the Unity object follows the physics position.
	/// </summary>
	public void drawFrame (Graphic g, int index)
	{
		int x = mMovement.mFromPoint.mXCoord - mRadius >> Statics.FIXED_POINT_PRECISION;
		int y = mMovement.mFromPoint.mYCoord - mRadius >> Statics.FIXED_POINT_PRECISION;
		int ballSize = Statics.BALL_DIAMETER * Statics.IMAGE_SCALE_RELATIVE_TO_PHYSICS;
		if (Statics.USE_BALLS_ANIMATION) {
			g.drawImage (mMovement.mFromPoint.mXCoord - mRadius >> Statics.FIXED_POINT_PRECISION, mMovement.mFromPoint.mYCoord - mRadius >> Statics.FIXED_POINT_PRECISION, 0);
		} else {
			if (Statics.IMAGE_SCALE_RELATIVE_TO_PHYSICS <= 1) {
				g.setClip (x, y, ballSize, ballSize);
				g.drawImage (mMovement.mFromPoint.mXCoord - mRadius >> Statics.FIXED_POINT_PRECISION, mMovement.mFromPoint.mYCoord - mRadius >> Statics.FIXED_POINT_PRECISION, 0);
			} else {
				g.drawImage ((mMovement.mFromPoint.mXCoord - mRadius >> Statics.FIXED_POINT_PRECISION) * Statics.IMAGE_SCALE_RELATIVE_TO_PHYSICS, (mMovement.mFromPoint.mYCoord - mRadius >> Statics.FIXED_POINT_PRECISION) * Statics.IMAGE_SCALE_RELATIVE_TO_PHYSICS, 0);
			}
		}
		SetBallPosition ();
	}

    /// <summary>
    /// Divides by 4096 to turn fixed-point coordinates into UI units. The rolling axis is the
    /// in-plane perpendicular of the spin direction. The angle is spin length over radius converted
    /// to degrees with π ≈ 3.14, so a spin equal to the radius turns about 57 degrees. Side spin
    /// then turns the ball about z.
    /// </summary>
    public void SetBallPosition()
    {
		float x = mMovement.mFromPoint.mXCoord / 4096f;
		float y = mMovement.mFromPoint.mYCoord / 4096f;
		rt_ball.anchoredPosition = new Vector2(x, y);
		if (mIsMoving)
		{
			Vector3 v3 = new Vector3(smSpinForwardVector.mXComponent, smSpinForwardVector.mYComponent, 0);
			Vector3 axis = Vector3.Cross(v3.normalized, new Vector3(0, 0, 1));
			float speedF = smSpinForwardVector.mLength;
			float angleF = ((((speedF / mRadius) / 3.14f) * 360) / 2);
			ballToRotate.Rotate(axis, angleF);
			ballToRotate.Rotate(Vector3.forward, -smSpinSide / Statics.BALL_SPINE_ROTATE_RATIO);
		}
	}

    /// <summary>
    /// Unlike setParameters, this also sets the pocket animation fields and does not set mType.
    /// </summary>
    private void SetParameters (Point aCenter)
	{
		mMovement = new MathVector (aCenter, new Point (aCenter));
		mRadius = Statics.RADIUS;
		mMass = Statics.MASS;
		mPocketAnimationFrameIndex = 26;
		mPocketAnimationState = Statics.POCKET_ANIMATION_NONE;
	}

    /// <summary>
    /// Restores z to BALLGAMEOBJECT_POS_Z before activation, undoing the shift that BallFall
    /// applies.
    /// </summary>
    public void ShowBall ()
	{
		ballGameObject.transform.localPosition = new Vector3 (ballGameObject.transform.localPosition.x,ballGameObject.transform.localPosition.y,BALLGAMEOBJECT_POS_Z);
		ballGameObject.SetActive (true);
	}

	public void HideBall ()
	{
        ballGameObject.SetActive (false);
	}


	/// <summary>
	/// Same setup as beginPocketAnimation, but the pocket comes from ge.smTable.smPockets by index,
	/// and the index is stored for PocketAnimation.
	/// </summary>
	public void BeginPocketAnimation (GameEngine ge, int pocketIndex, bool moveToPocketBar, int scores)
	{
		this.pocketIndex = pocketIndex;
		mScores = scores;
		if (moveToPocketBar == true) {
			mPocketAnimationState = Statics.POCKET_ANIMATION_MOVE_TO_BAR; //Animate and move to the pocket bar
		} else {
			mPocketAnimationState = 4; //Animate and drop into the hole
		}
		mPocketAnimationCounter = -4;
		setSpeed ((ge.smTable.smPockets [pocketIndex].mMovement.mFromPoint.mXCoord - mMovement.mFromPoint.mXCoord) / 4, (ge.smTable.smPockets [pocketIndex].mMovement.mFromPoint.mYCoord - mMovement.mFromPoint.mYCoord) / 4);
	}


	/// <summary>
	/// Makes at most one move toward the pocket and then at once clears the speed and state. It
	/// then starts a one-second tween to a random rotation at 0.8 scale. Pocket indices 2 and 5 get
	/// radius 8, the others 12. The pocket position is shifted to whole pixel units.
	/// </summary>
	public void PocketAnimation (GameEngine g, int _ballIndex)
	{
		ballIndex = _ballIndex;
		mPocketAnimationCounter++;
		if (mPocketAnimationCounter <= 0) {
			moveWithoutFriction ();
		}
		setSpeed (0, 0);
		mPocketAnimationCounter = 0;
		mPocketAnimationState = Statics.POCKET_ANIMATION_NONE;
		mScores = 0;
      
        pocketRadius = 12;
		if (pocketIndex == 2 || pocketIndex == 5) {
			pocketRadius = 8;
		}
		pocketPos = new Vector3 ((float)(g.smTable.smPockets [pocketIndex].mMovement.mFromPoint.mXCoord >> Statics.FIXED_POINT_PRECISION), (float)(g.smTable.smPockets [pocketIndex].mMovement.mFromPoint.mYCoord >> Statics.FIXED_POINT_PRECISION), 0);
        // The integer overload excludes its max, so the angle is 0 to 179, and it is used on all
        // three axes.
        float rdZ = Random.Range(0, 180);
        curTweener = HOTween.To(ballToRotate.transform, 1, new TweenParms().Prop("rotation", new Vector3(rdZ, rdZ, rdZ)).Prop("localScale", new Vector3(0.8f,0.8f,0.8f)).OnUpdate(BallAround).OnComplete(BallFall));

    }

	/// <summary>
	/// The angle advances 10 radians per second of frame time, but the radius shrinks 0.2 per
	/// update regardless of time. From 12 it reaches about zero after 60 updates, and it can end
	/// slightly below zero because the check comes before the subtraction.
	/// </summary>
	public void BallAround ()
	{
		float speed = 10;
		float X = ballGameObject.transform.localPosition.x;
		float Y = ballGameObject.transform.localPosition.y;
		float Z = ballGameObject.transform.localPosition.z;
		orbitAngle+=speed*Time.deltaTime;
		if (pocketRadius > 0) {
			pocketRadius -= 0.2f;
		}
		X=(float)(pocketPos.x+System.Math.Cos(orbitAngle)*pocketRadius);
		Y=(float)(pocketPos.y+System.Math.Sin(orbitAngle)*pocketRadius);
		rt_ball.anchoredPosition = new Vector2 (X, Y);
	}

	/// <summary>
	/// Always undoes the tween's 0.8 scale. When ballIndex is not 0 it also shifts z by
	/// -BALLGAMEOBJECT_POS_Z, sets the UIDepth order to 0, bumps the HUD roll-down count and plays
	/// the pocket clip.
	/// </summary>
	public void BallFall ()
	{
		UnityEngine.Debug.Log ("BallFall");
        ballToRotate.transform.localScale = new Vector3(1, 1, 1);

        if (ballIndex != 0) {
			ballRollDownState = 0;
			float X = ballGameObject.transform.localPosition.x;
			float Y = ballGameObject.transform.localPosition.y;
			float Z = ballGameObject.transform.localPosition.z - BALLGAMEOBJECT_POS_Z;
			rt_ball.anchoredPosition3D = new Vector3 (X, Y, Z);
			ballGameObject.GetComponent<UIDepth> ().setOreder (0);

			HUD.Instance.panel_gameBallRollDown.roolBallNum++;
			UnityEngine.Debug.Log ("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!" + HUD.Instance.panel_gameBallRollDown.roolBallNum);
			Animator anim = rt_ball.transform.GetComponent<Animator> ();
			anim.enabled = true;
			anim.Play ("Obj_Ball_Pocket0");
		}
	}

	/// <summary>
	/// Waits as many seconds as the HUD count when it starts, so each later pocketed ball waits one
	/// second longer before its clip plays.
	/// </summary>
	public IEnumerator IE_ShowBallRollAnimator ()
	{
		UnityEngine.Debug.Log ("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!" + HUD.Instance.panel_gameBallRollDown.roolBallNum);
		yield return new WaitForSeconds (HUD.Instance.panel_gameBallRollDown.roolBallNum);
		UnityEngine.Debug.Log ("OK!!!");
		Animator anim_ball = rt_ball.transform.GetComponent<Animator> ();
		anim_ball.enabled = true;
		anim_ball.Play ("Obj_Ball_Pocket0");
	}

	public float getY ()
	{
		return rt_ball.anchoredPosition.y;
	}

	public void setY (float _y)
	{
		rt_ball.anchoredPosition = new Vector2 (rt_ball.anchoredPosition.x, _y);
	}

	public void set_rt_BallPos (float _x, float _y)
	{
		rt_ball.anchoredPosition = new Vector2 (_x, _y);
	}

	/// <summary>
	/// Stops and disables the Animator that BallFall and IE_ShowBallRollAnimator enable.
	/// </summary>
	public void stopAnimator ()
	{
		Animator anim = rt_ball.transform.GetComponent<Animator> ();
		anim.Stop ();
		anim.enabled = false;
	}

	/// <summary>
	/// Scales only the child "Ball" transform, the same one the pocket tween scales and BallFall
	/// resets.
	/// </summary>
	public void setBallScale (Vector3 _scale)
	{
		ballToRotate.transform.localScale = _scale;
	}
}
