/*
 * Shows or hides the main menu's notification dots from the counts in a red-point reply.
 */
using UnityEngine;

public class Panel_MainMenu : MonoBehaviour {
	
	public GameObject[] obj_redPoint;

	//obj_redPoint
	//0-shop
	//1-Act
	//2-Mail
	//3-Ranking
	private const int RED_SHOP = 0;
	private const int RED_ACT = 1;
	private const int RED_MAIL = 2;
	private const int RED_RANKING = 3;
	private const int RED_ACH = 4;
	private const int RED_TASK = 5;
	private const int RED_FRIEND = 6;
	private const int RED_PACKAGE = 7;

	void Awake () {
		HideAllPoint();
	}
	
	void Start () {

	}

	void Update () {
	
	}

	public void InitData(RedPointData _data){

		HideAllPoint();
		// Only mail, task, bag, achievement and activity dots can be switched on here. The shop,
		// ranking and friend dots stay hidden after InitData. The array needs at least 8 entries
		// for index 7.
		if(_data.mail > 0){
			obj_redPoint[RED_MAIL].SetActive(true);
		}

		if(_data.task > 0){
			obj_redPoint[RED_TASK].SetActive(true);
		}

		if(_data.bag > 0){
			obj_redPoint[RED_PACKAGE].SetActive(true);
		}

		if(_data.achievement > 0){
			obj_redPoint[RED_ACH].SetActive(true);
		}

		if(_data.activity > 0){
			obj_redPoint[RED_ACT].SetActive(true);
		}
	}

	public void HideAllPoint(){
		for(int i = 0; i < obj_redPoint.Length; i++){
			obj_redPoint[i].SetActive(false);
		}
	}
}
