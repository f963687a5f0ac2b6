/*
 * Shows a watcher's head icon by parsing the face string as a number, with values above 5 falling
 * back to 0; for example, "7" loads "player_head0".
 */
using UnityEngine;
using UnityEngine.UI;

public class Pfb_WatchPlayer : MonoBehaviour 
{
	public Image img_head;

	void Start () 
	{
	
	}

	void Update () 
	{
	
	}


	public void SetWatchPlayer(WatchPlayerHeadData _data)
	{
		int index = int.Parse(_data.face);
		if (index > 5)
		{
			index = 0;
		}
		string path = "player_head" + index;
		this.img_head.overrideSprite = ToolFunc.loadSprite(path);	
	}
}
