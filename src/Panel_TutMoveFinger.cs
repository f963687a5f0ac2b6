/*
 * Runs a tutorial step that teaches aiming with a finger. Init places a hand image and starts two
 * endless yoyo tweens of 3 seconds each, after a one second delay. One moves the hand between y
 * 120 and -170; the other sweeps cueY between 300 and -300 and pushes each value into the cue
 * vector. A click on the collider kills both tweens, moves the game tutorial to state 2 and hides
 * this panel.
 */
using Holoville.HOTween;
using Holoville.HOTween.Core;
using UnityEngine;
using UnityEngine.UI;

public class Panel_TutMoveFinger : MonoBehaviour 
{
	public Image img_hand;

	Tweener fingerTweener;
	Tweener cueTweener;
	/// <summary>
	/// Public so HOTween can tween it by name; UpdateCueY forwards each step to Cue.smCueVector.
	/// </summary>
	public int cueY;

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	public void Init()
	{
		img_hand.transform.localPosition = new Vector3(img_hand.transform.localPosition.x,
		                                               120,
		                                               -200);
		cueY = 300;
		Cue.smCueVector.reset(1024, cueY);
		fingerTweener = HOTween.To(img_hand.transform,
		                           3f,
		                           new TweenParms().Prop("localPosition", new Vector3(img_hand.transform.localPosition.x,
		                                                                              -170,
		                                                                              -200))
		                           .Loops(-1, LoopType.Yoyo)
		                           .Delay(1f)
		                           .Ease(EaseType.Linear));


		cueTweener = HOTween.To(this,
		                           3f,
		                           new TweenParms().Prop("cueY", -300)
		                           .Loops(-1, LoopType.Yoyo)
		                           .Delay(1f)
		                           .Ease(EaseType.Linear)
		                           .OnUpdate(UpdateCueY));
	}

	void UpdateCueY()
	{
		Cue.smCueVector.reset(1024, cueY);
	}

	public void ClickCollider()
	{
		fingerTweener.Kill();
		cueTweener.Kill();
		GameMain.instance.panel_play.panel_gameTut.ChangeState(2);
		gameObject.SetActive(false);
	}
}
