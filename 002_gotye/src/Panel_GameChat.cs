using UnityEngine;

/// <summary>
/// The chat of a table, closed until opened.
/// </summary>
public class Panel_GameChat : MonoBehaviour
{
	public void InitChatData ()
	{
		gameObject.SetActive (false);
	}
}
