/*
 * Holds one chat line's Text and sets it from the given string.
 */
using UnityEngine;
using UnityEngine.UI;

public class Pfb_ChatText : MonoBehaviour 
{
	public Text text_chat;

	void Start () 
	{
	    
	}

	void Update () 
	{
	
	}

	public void InitData(string _chat)
	{
		text_chat.text = _chat;
	}
}
