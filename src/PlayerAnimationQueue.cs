/*
 * Plays the VS intro as a chain of TweenGroups, each stage's finish callback starting the next.
 * Stage 1 plays with the slot reel, whose callback starts stage 2, and stage 2's end starts stage
 * 3. In stage 3, the mask's finish hides the reel, and the money-box arrival calls BurstCoins.
 * BurstCoins bursts VS coins, tweens the money labels with iTween and plays stage 5 after 3 s.
 * Stage 5 leads to stage 6, which calls LoadPlayScene. OnEnable rebuilds every group, and Reset
 * rewinds them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlayerAnimationQueue : MonoBehaviour {

	//animation array
	public List<TweenGroup> tweenList;

	/// <summary>
	/// Each object's UITweeners are split by tweenGroup: 0 for the entry tweens and 1 for the move
	/// tweens in stage 3.
	/// </summary>
	public GameObject[] playerInfo;

	public TigerMachine showHeadSwitch;

	public TweenAlpha[] showLevelStar;

	public TweenAlpha showHeadWhiteMask;

	public TweenPosition[] showMoneyBoxCome;

	public TweenPosition showAllMoneyBox;

	public TweenPosition showVSMove;

	public TweenAlpha[] showMoneyBoxDispear;

	public TweenAlpha[] showMoneyLabelDispear;

	public TweenAlpha showAllMoneyLabelApear;

	public TweenAlpha showBlackMask;

	public UILabel moneyLeft;
	
	public UILabel moneyRight;

	public UILabel moneyAll;

	UITweener[] showPlayerInfo;

	UITweener[] showPlayerInfoMove;

	TweenGroup stage1_showPlayerInfo;

	TweenGroup stage2_showLevelStar;

	TweenGroup stage3_showHeadWhiteMask;

	TweenGroup stage4_showMoneyLabelDispear;

	TweenGroup stage5_showMoneyBoxDispear;

	TweenGroup stage6_showBlackMask;

	int coins;

	int coinsAll;
	
	// Use this for initialization
	void Start () {
	}

	void OnEnable () {
		Init ();
	}

	#region normal methods

	void Init () {
		// Runs on every enable, so groups and finish callbacks are rebuilt from the inspector
		// tweeners each time.
		tweenList = new List<TweenGroup> ();

		showPlayerInfo = GetTweensFromGameObject (playerInfo, 0);
		showPlayerInfoMove = GetTweensFromGameObject (playerInfo, 1);
		
		stage1_showPlayerInfo = new TweenGroup (showPlayerInfo);

		stage2_showLevelStar = new TweenGroup (showLevelStar);
		// SetFinishMethod hooks the longest-duration tweener, so the next stage waits for the
		// slowest star.
		stage2_showLevelStar.SetFinishMethod (ShowHeadWhiteMask);

		stage3_showHeadWhiteMask = new TweenGroup ();
		stage3_showHeadWhiteMask.Add (showHeadWhiteMask);
		stage3_showHeadWhiteMask.Add (showPlayerInfoMove);
		stage3_showHeadWhiteMask.Add (showMoneyBoxCome);
		stage3_showHeadWhiteMask.Add (showAllMoneyBox);
		stage3_showHeadWhiteMask.Add (showVSMove);
		stage3_showHeadWhiteMask.SetFinishMethodExplicit (showHeadWhiteMask, ShowRealHeadImage);
		// showMoneyBoxCome is an array, so this overload hooks the longest tweener among the money
		// boxes only.
		stage3_showHeadWhiteMask.SetFinishMethodExplicit (showMoneyBoxCome, BurstCoins);

		stage4_showMoneyLabelDispear = new TweenGroup (showMoneyLabelDispear);
		stage4_showMoneyLabelDispear.Add (showAllMoneyLabelApear);

		stage5_showMoneyBoxDispear = new TweenGroup (showMoneyBoxDispear);
		stage5_showMoneyBoxDispear.SetFinishMethod (ShowBlack);

		stage6_showBlackMask = new TweenGroup (showBlackMask);
		stage6_showBlackMask.SetFinishMethod (LoadPlayScene);

		// In this class only Reset reads the list, and it covers stages 1, 2, 3, 5 and 6.
		tweenList.Add (stage6_showBlackMask);
		tweenList.Add (stage5_showMoneyBoxDispear);
		tweenList.Add (stage3_showHeadWhiteMask);
		tweenList.Add (stage2_showLevelStar);
		tweenList.Add (stage1_showPlayerInfo);

		// Reset disables every tweener, so nothing plays until BeginPlayerAnimation.
		Reset ();
	}

	#region 开始播放

	public void BeginPlayerAnimation () {
		ShowStage1 ();
	}

	#endregion

	/// <summary>
	/// Slows the reel; once its speed reaches the minimum, the reel fires ShowLevelStar.
	/// </summary>
	public void StopHeadTigerMachine () {
		showHeadSwitch.DecreaseMoveSpeed ();
	}
	
	public void ShowRealHeadImage () {
		showHeadSwitch.gameObject.SetActive (false);
	}

	public void Reset () {
		foreach (TweenGroup tg in tweenList) {
			tg.Reset ();
		}
	}

	/// <summary>
	/// Gets the tweens from game object.
	/// </summary>
	/// <returns>The tweens from game object.</returns>
	/// <param name="objects">Objects.</param>
	UITweener[] GetTweensFromGameObject (GameObject[] objects, int tweenGroup) {
		List<UITweener> result = new List<UITweener> ();
		for (int i = 0; i < objects.Length; i++) {
			foreach(UITweener tweener in objects[i].GetComponents<UITweener> ()) {
				if (tweener.tweenGroup == tweenGroup) {
					result.Add (tweener);
				}
			}
		}

		return result.ToArray ();
	}

	/// <summary>
	/// Shows the stage1.
	/// </summary>
	void ShowStage1 () {
		showHeadSwitch.gameObject.SetActive (true);
		// The reel invokes this callback directly in Update, so it must be set before the reel
		// slows to its minimum.
		showHeadSwitch.SetCallback (ShowLevelStar);
		stage1_showPlayerInfo.PlayForward ();
	}

	void ShowLevelStar () {
		stage2_showLevelStar.PlayForward ();
	}

	void ShowHeadWhiteMask () {
		stage3_showHeadWhiteMask.PlayForward ();
	}

	void BurstCoins () {
		BurstCoinsSystem.Instance.BurstVSCoins ();

		iTween.ValueTo (gameObject, iTween.Hash ("from", 1, "to", 0, "time", 1.5f, "easetype", iTween.EaseType.linear, "onupdate", "OnUpdateLeftAlpha"));
		iTween.ValueTo (gameObject, iTween.Hash ("from", 1, "to", 0, "time", 1.5f, "easetype", iTween.EaseType.linear, "onupdate", "OnUpdateRightAlpha"));
		iTween.ValueTo (gameObject, iTween.Hash ("from", 0, "to", 1, "time", 1.5f, "easetype", iTween.EaseType.linear, "onupdate", "OnUpdateAllAlpha"));

		// int.Parse throws on non-numeric label text, and then the lines after it, including the
		// stage 5 timer, never run.
		iTween.ValueTo (gameObject, iTween.Hash ("from", int.Parse (moneyLeft.text), "to", 0, "time", 1.5f, "easetype", iTween.EaseType.linear, "onupdate", "OnUpdateLeft"));
		iTween.ValueTo (gameObject, iTween.Hash ("from", int.Parse (moneyRight.text), "to", 0, "time", 1.5f, "easetype", iTween.EaseType.linear, "onupdate", "OnUpdateRight"));
		// The total counts from 0 to twice the right label; for example, 500 on the right gives 0
		// → 1000. The left label does not enter into it.
		iTween.ValueTo (gameObject, iTween.Hash ("from", 0, "to", int.Parse (moneyRight.text) * 2, "time", 1.5f, "easetype", iTween.EaseType.linear, "onupdate", "OnUpdateAll"));
		
		StartCoroutine (ShowMoneyBoxDispear ());
	}

	/// <summary>
	/// iTween reaches these update methods by their string names, so renaming one silently stops
	/// its label from updating.
	/// </summary>
	void OnUpdateLeft (int value) {
		moneyLeft.text = value.ToString ();
	}

	void OnUpdateRight (int value) {
		moneyRight.text = value.ToString ();
	}

	void OnUpdateAll (int value) {
		moneyAll.text = value.ToString ();
	}

	void OnUpdateLeftAlpha (float value) {
		moneyLeft.alpha = value;
	}
	
	void OnUpdateRightAlpha (float value) {
		moneyRight.alpha = value;
	}

	void OnUpdateAllAlpha (float value) {
		moneyAll.alpha = value;
	}
	
	IEnumerator ShowMoneyBoxDispear () {
		// Three seconds gives the 1.5 s label tweens time to finish before the boxes fade.
		yield return new WaitForSeconds (3);
		stage5_showMoneyBoxDispear.PlayForward ();
	}

	void ShowBlack () {
		stage6_showBlackMask.PlayForward ();
	}

	/// <summary>
	/// Rewinds every stage before switching, so the sequence starts from scratch next time.
	/// </summary>
	void LoadPlayScene () {
		Reset ();
		PanelManager.Instance.Show (PanelManager.PANEL_PLAY);
	}

	#endregion

}
