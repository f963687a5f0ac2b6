/*
 * Holds the Text of one scrolling spectator chat line and sets it from the given string.
 */
using UnityEngine;
using UnityEngine.UI;

public class Pfb_WatchChatText : MonoBehaviour 
{
	public Text text_chat;

	void Awake()
	{

	}

	void Start () 
	{

	}

	void Update () 
	{
	
	}

	public void InitData(string _s)
	{
		this.text_chat.text = _s;
	}
}
