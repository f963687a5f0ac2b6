/*
 * Drives a tutorial step by polling, every frame, whether the cue touches the ball. On first
 * contact it slides the power slider in, swaps the first tip for the second and starts a looping
 * hand animation. While the slider value is above zero only the third tip shows, and once power is
 * released with the slider at zero all tips hide. When contact ends it slides the slider out and
 * returns to the first tip.
 */
using Holoville.HOTween;
using Holoville.HOTween.Core;
using UnityEngine;
using UnityEngine.UI;

public class Panel_TutMoveFree : MonoBehaviour 
{
	public Panel_GamePowerSlider panel_powerSlider;
	public Image img_hand;
	public GameObject obj_tisp0;
	public GameObject obj_tisp1;
	public GameObject obj_tisp2;

	/// <summary>
	/// Edge flag, so the slide-in and slide-out run once per change of contact instead of every
	/// frame.
	/// </summary>
	private bool isMoveIn;
	private Tweener fingerTweener;

	// Use this for initialization
	void Start () 
	{
		isMoveIn = false;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(Cue.Instance.isCollideWithBall)
		{
			if(!isMoveIn)
			{
				isMoveIn = true;
				Debug.Log("Show!!!!!!!!!!!!");
				panel_powerSlider.gameObject.SetActive(true);
				panel_powerSlider.moveIn();

				obj_tisp0.SetActive(false);
				obj_tisp1.SetActive(true);
				obj_tisp2.SetActive(false);

				img_hand.gameObject.SetActive(true);

				img_hand.transform.localPosition = new Vector3(img_hand.transform.localPosition.x,
				                                               100,
				                                               -200);
				// Any earlier hand tween is killed first, so two loops never drive the hand's
				// position at once.
				if(fingerTweener != null)
				{
					fingerTweener.Kill();
				}
				fingerTweener = HOTween.To(img_hand.transform,
				                           3f,
				                           new TweenParms().Prop("localPosition", new Vector3(img_hand.transform.localPosition.x,
				                                                                              -100,
				                                                                              -200))
				                           .Loops(-1, LoopType.Yoyo)
				                           .Delay(1f)
				                           .Ease(EaseType.Linear));
			}
			if(panel_powerSlider.slider.value > 0)
			{
				Debug.Log("isReleasePower : " + panel_powerSlider.isReleasePower);
				obj_tisp0.SetActive(false);
				obj_tisp1.SetActive(false);
				img_hand.gameObject.SetActive(false);
				obj_tisp2.SetActive(true);
			}
			else if(panel_powerSlider.isReleasePower)
			{
				obj_tisp0.SetActive(false);
				obj_tisp1.SetActive(false);
				img_hand.gameObject.SetActive(false);
				obj_tisp2.SetActive(false);
			}
		}
		else
		{
			if(isMoveIn)
			{
				isMoveIn = false;
				panel_powerSlider.moveOut();

				obj_tisp0.SetActive(true);
				obj_tisp1.SetActive(false);
				img_hand.gameObject.SetActive(false);
				obj_tisp2.SetActive(false);
			}
		}
	}

	public void Init()
	{
		// Resets to the no-contact view, with only the first tip shown; isMoveIn is left as it is.
		obj_tisp0.SetActive(true);
		obj_tisp1.SetActive(false);
		img_hand.gameObject.SetActive(false);
		obj_tisp2.SetActive(false);
	}


}
