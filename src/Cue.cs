using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The cue of the side to play: it lies at the cue ball along the aim, smCueVector (a direction
/// in physics units), and shows the cue in use. isCollideWithBall says whether the aim meets a
/// ball first. The cue's power and spin scale the shot and its spin, the default cue's being 1.
/// </summary>
public class Cue : MonoBehaviour
{
	public static Cue Instance;
	public static MathVector smCueVector = new MathVector (0, 0, 4096, 0, true);
	public static int AIM_LINE_LENGTH = Statics.AIM_LINE_LENGTH;

	public bool isCollideWithBall;
	public GoodsItem_Cue cueInfo;

	public Image img_cue;

	void Awake ()
	{
		Instance = this;
	}

	public void SetCue (GoodsItem_Cue _cue)
	{
		cueInfo = _cue;
		img_cue.overrideSprite = ToolFunc.loadSprite ("shop_cue" + _cue.itemid % 2000);
	}

	public float PowerRatio ()
	{
		return (float)cueInfo.power / Statics.DEF_CUE_POWER;
	}

	/// <summary>
	/// A spin set on the spin ball (-MAX_SPIN to MAX_SPIN) as the cue gives it.
	/// </summary>
	public int Spin (int _spin)
	{
		return _spin * cueInfo.spin / Statics.DEF_CUE_SPIN;
	}

	/// <summary>
	/// Lays the cue at the cue ball, along the aim.
	/// </summary>
	public void DirectCue (GameEngine ge)
	{
		Ball cueBall = ge.smTable.allBalls [0];
		transform.localPosition = new Vector3 (cueBall.mMovement.mFromPoint.mXCoord >> Statics.FIXED_POINT_PRECISION, cueBall.mMovement.mFromPoint.mYCoord >> Statics.FIXED_POINT_PRECISION, 0);
		float angle = Mathf.Atan2 (smCueVector.mYComponent, smCueVector.mXComponent) * Mathf.Rad2Deg;
		transform.localEulerAngles = new Vector3 (0, 0, angle);
		isCollideWithBall = AimAtBall (ge);
	}

	void Update ()
	{
		GameEngine ge = GameEngine.Instance;
		if (ge != null && ge.smTable != null && !ge.IsRolling ()) {
			DirectCue (ge);
		}
	}

	/// <summary>
	/// A ghost of the cue ball sent along the aim, a ball's width a step: true when the first thing
	/// it meets is a ball.
	/// </summary>
	private bool AimAtBall (GameEngine ge)
	{
		Ball cueBall = ge.smTable.allBalls [0];
		if (smCueVector.mLength == 0 || cueBall.mIsPocketed) {
			return false;
		}
		Ball ghost = new Ball (Statics.TYPE_DOT_MARKED_BALL, new Point (cueBall.mMovement.mFromPoint), -1);
		ghost.mMovement.reset (smCueVector.mXComponent, smCueVector.mYComponent);
		ghost.mMovement.normalize ();
		ghost.mMovement.mul (2 * ghost.mRadius, true);
		ghost.mIsMoving = true;
		MovableObject first = GamePhysics.calculateAim (ge.smTable.allBalls, ge.smTable.smWalls, ghost, Statics.AIM_NUMBER_OF_ITERATIONS, false, ge.smTable.smPockets);
		return first != null && (first.mType == Statics.TYPE_DOT_MARKED_BALL || first.mType == Statics.TYPE_LINE_MARKED_BALL);
	}
}
