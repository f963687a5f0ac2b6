using UnityEngine;

/// <summary>
/// Turns the aim a little either way, by Statics.FINE_TUNE_DELTA (radians) a press.
/// </summary>
public class Panel_GameFineTune : MonoBehaviour
{
	public void moveIn ()
	{
		gameObject.SetActive (true);
	}

	public void moveOut ()
	{
		gameObject.SetActive (false);
	}

	public void OnClick_Up ()
	{
		Turn (Statics.FINE_TUNE_DELTA);
	}

	public void OnClick_Down ()
	{
		Turn (-Statics.FINE_TUNE_DELTA);
	}

	private void Turn (float _delta)
	{
		MathVector aim = Cue.smCueVector;
		double angle = System.Math.Atan2 (aim.mYComponent, aim.mXComponent) + _delta;
		aim.reset ((int)(System.Math.Cos (angle) * aim.mLength), (int)(System.Math.Sin (angle) * aim.mLength));
	}
}
