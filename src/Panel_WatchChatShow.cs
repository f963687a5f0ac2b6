using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class Panel_WatchChatShow : MonoBehaviour 
{
	private const int SPEED = 2;
	public ArrayList arl_watchText;

	public GameObject pfb_chatText;

	public int addLine;

	void Start()
	{
		this.arl_watchText = new ArrayList();
		this.addLine = 0;
	}

	void Update () 
	{
		for (int i = 0; i < this.arl_watchText.Count; i++)
		{
			GameObject go = (GameObject)this.arl_watchText[i];
			RectTransform goRts = go.transform.GetComponent<RectTransform>();
			float posX = goRts.anchoredPosition.x;
			float posY = goRts.anchoredPosition.y;


			if(posX <= -360)
			{
				this.arl_watchText.Remove(go);
				Destroy(go);	
				// Removing the current element shifts the later ones down, so the index steps back
				// to avoid skipping a line.
				i--;
			}
			else
			{
				posX -= SPEED;
				goRts.anchoredPosition = new Vector2(posX, posY);
			}
		}
	}

	public void AddWatchChat(string _s)
	{
		GameObject newGo = (GameObject)Instantiate(this.pfb_chatText);
		ToolFunc.AddChild(newGo.transform, this.transform);
		this.arl_watchText.Add(newGo);
		
		newGo.transform.GetComponent<Pfb_WatchChatText>().InitData(_s);

		RectTransform goRts = newGo.transform.GetComponent<RectTransform>();
		// Rows cycle through 0, 1 and 2, giving y values of -15, -45 and -75, then back to -15.
		goRts.anchoredPosition = new Vector2(1318, -15 - 30*this.addLine);

		this.addLine++;
		
		if (this.addLine > 2)
		{
			this.addLine = 0;
		}
	}
}
