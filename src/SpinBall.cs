using UnityEngine;

/// <summary>
/// The spin of the shot, shown as a red point on the small ball: spinX and spinY from -MAX_SPIN to
/// MAX_SPIN. A press opens the big spin ball (PanelSpin), whose red point this one follows.
/// </summary>
public class SpinBall : MonoBehaviour
{
	public RectTransform rt_redPoint;
	public PanelSpin panelSpin;
	public int smallRadius = 20;

	public int spinX;
	public int spinY;

	public void SetSpin (int _x, int _y)
	{
		spinX = _x;
		spinY = _y;
		rt_redPoint.anchoredPosition = new Vector2 ((float)_x * smallRadius / Statics.MAX_SPIN, (float)_y * smallRadius / Statics.MAX_SPIN);
	}

	public void InitPosition ()
	{
		SetSpin (0, 0);
		panelSpin.rt_bigRedPoint.anchoredPosition = Vector2.zero;
	}

	/// <summary>
	/// From the big ball's red point, which PanelSpin keeps within the big ball.
	/// </summary>
	public void UpdateSmallCenterPos (float _distance)
	{
		Vector2 point = panelSpin.rt_bigRedPoint.anchoredPosition;
		SetSpin (Mathf.RoundToInt (point.x * Statics.MAX_SPIN / panelSpin.bigRadius), Mathf.RoundToInt (point.y * Statics.MAX_SPIN / panelSpin.bigRadius));
	}

	public void OnClick ()
	{
		panelSpin.gameObject.SetActive (true);
	}
}
