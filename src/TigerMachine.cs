/*
 * Scrolls a strip of slot objects by moveSpeed × deltaTime each frame; a vertical reel wraps its
 * top slot back to the bottom. Enabling resets the speed to 4. DecreaseMoveSpeed lowers it by 0.1
 * every 0.1 s until it falls below minSpeed. Update then invokes the cached callback once and
 * hides the object 2.5 s later.
 */
using UnityEngine;
using System.Collections;

public class TigerMachine : MonoBehaviour{
	
	public enum MoveDirection{horizontal, vertical}
	public delegate void Callback();

	/// <summary>
	/// Called without a null check in Update, so SetCallback must run before the speed reaches
	/// minSpeed.
	/// </summary>
	private Callback mCachedCallback;
	public GameObject[] slots;
	public MoveDirection direction = MoveDirection.vertical;
	public float slotWidth;
	public float slotHeight;
	/// <summary>
	/// Slot height for vertical reels and slot width otherwise, taken at Init, so slot sizes must
	/// be set before enable.
	/// </summary>
	private float posThreshold;
	
	private float moveSpeed;
	private float minSpeed;
	
	public float MoveSpeed {
		get { return moveSpeed; }
		set { moveSpeed = value; }
	}

	private bool isExecute;

	void OnEnable () {
		Init ();
	}
	
	void Update(){
		Move (Time.deltaTime * moveSpeed);

		// isExecute makes this fire once per enable. Going from 4 in 0.1 steps takes about 37–38
		// steps, roughly 3.8 s.
		if (moveSpeed <= minSpeed && ! isExecute) {
			mCachedCallback ();
			StartCoroutine (LagHide ());
			isExecute = true;
		}
	}

	IEnumerator LagHide () {
		yield return new WaitForSeconds (2.5f);
		gameObject.SetActive (false);
	}
	
	public void Init(){
		moveSpeed = 4;
		minSpeed = 0.3f;
		isExecute = false;
		posThreshold = direction == MoveDirection.vertical ? slotHeight : slotWidth;
	}

	public void SetCallback (Callback c) {
		mCachedCallback = c;
	}
	
	public void Move(float amount){
		foreach(GameObject slot in slots){
			if(direction == MoveDirection.vertical)
				slot.transform.Translate(0, amount, 0);
			else
				slot.transform.Translate(amount, 0, 0);
		}
		
		SwapPosition();
	}
	
	private void SwapPosition(){
		if(direction == MoveDirection.vertical){
			// Only vertical reels wrap: a slot above the threshold moves to one slot height below
			// the last slot, and becomes the last in the array.
			if(slots[0].transform.localPosition.y >= posThreshold){
				// The wrapped slot goes one threshold below the last slot, with x and z reset to
				// 0.
				slots[0].transform.localPosition = new Vector3(0, slots[slots.Length - 1].transform.localPosition.y - posThreshold, 0);
				SwapArrays();
			}
		}
	}
	
	/// <summary>
	/// Rotates the array by one: the first slot becomes the last.
	/// </summary>
	private void SwapArrays(){
		GameObject tempSlot = slots[0];
		int cnt = slots.Length;
		
		for(int i = 0; i < cnt - 1; i++){
			slots[i] = slots[i + 1];
		}
		
		slots[cnt - 1] = tempSlot;
	}

	/// <summary>
	/// Each call starts another coroutine, so calling it twice doubles the slowdown rate.
	/// </summary>
	public void DecreaseMoveSpeed () {
		StartCoroutine (ChangeSpeed (false, 0.1f));
	}

	IEnumerator ChangeSpeed (bool isIncrease, float factor) {
		while (moveSpeed >= minSpeed) {
			if (isIncrease) {
				moveSpeed += factor;
			} else {
				moveSpeed -= factor;
			}
			yield return new WaitForSeconds (0.1f);
		}
	}
}
