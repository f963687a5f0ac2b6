using UnityEngine;

/// <summary>
/// The game's screen: the table with its engine, the chat and, in the tutorial, its steps.
/// </summary>
public class Panel_Play : MonoBehaviour
{
	public GameEngine gameEngine;
	public Panel_GameChat panel_gameChat;
	public Panel_GameTut panel_gameTut;

	/// <summary>
	/// Starts the game GameMain set up: the tutorial begins with its finger hint.
	/// </summary>
	public void initPanelPlay ()
	{
		panel_gameTut.gameObject.SetActive (GameEngine.smGameMode == 4);
		gameEngine.InitGame ();
		if (GameEngine.smGameMode == 4) {
			panel_gameTut.ChangeState (1);
		}
	}
}
