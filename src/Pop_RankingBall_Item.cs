/*
 * Fills one row of the ball ranking from a RankPlayerInfo and the row's position.
 */
using UnityEngine;
using UnityEngine.UI;

public class Pop_RankingBall_Item : MonoBehaviour {
	public Image image_num;
	public Image image_playerHead;
	public Text text_playerName;
	public Text text_playerBall;

	public RankPlayerInfo playerInfo;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void SetRankingBallItemInfo(RankPlayerInfo _data , int _num){
		
		playerInfo = _data;
		
		// Positions below 3 get a medal sprite named after the position, so 1 loads "r_icon1".
		// Later positions hide the medal image.
		if(_num < 3){
			string _spriteName = "r_icon" + _num;
			image_num.overrideSprite = ToolFunc.loadSprite(_spriteName);
		}else{
			image_num.gameObject.SetActive(false);
		}
		
		string _headPicName = string.Empty;
		// An itemid of 0 falls back to "player_head0". Otherwise face picks the sprite, so face 3
		// loads "player_head3".
		if(playerInfo.itemid != 0){
			_headPicName = "player_head" + playerInfo.face;
		}else{
			_headPicName = "player_head0";
		}
		image_playerHead.overrideSprite = ToolFunc.loadSprite(_headPicName);

		text_playerName.text = playerInfo.nickname;
		
		text_playerBall.text = StaticText.RANKING_INFO[2] + playerInfo.inputBalls;
	}
}
