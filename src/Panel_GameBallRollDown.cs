using UnityEngine;

/// <summary>
/// The tray the pocketed balls roll down into; roolBallNum counts them.
/// </summary>
public class Panel_GameBallRollDown : MonoBehaviour
{
	public int roolBallNum;

	public void initData ()
	{
		roolBallNum = 0;
	}
}
