using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Ball that receives UI pointer clicks; the click handler does nothing yet.
/// </summary>
public class GameBall : MonoBehaviour , IPointerClickHandler  {
	
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void OnPointerClick(PointerEventData data){
	}


}
