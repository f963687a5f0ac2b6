using UnityEngine;

/// <summary>
/// The tutorial's steps: 1 the finger showing how to aim, 2 aiming freely and shooting.
/// </summary>
public class Panel_GameTut : MonoBehaviour
{
	public Panel_TutMoveFinger panel_tutMoveFinger;
	public Panel_TutMoveFree panel_tutMoveFree;

	public void ChangeState (int _state)
	{
		panel_tutMoveFinger.gameObject.SetActive (_state == 1);
		panel_tutMoveFree.gameObject.SetActive (_state == 2);
		if (_state == 1) {
			panel_tutMoveFinger.Init ();
		} else if (_state == 2) {
			panel_tutMoveFree.Init ();
		}
	}
}
