/*
 * Spawns bursts of coin objects that fly from a start point to an end point inside a UI parent,
 * one coroutine per burst. Each coin is instantiated from a prefab and parented with
 * ToolFunc.AddChild. Its start and end points are jittered by up to POINTDEVIATION on x and y. The
 * end point is handed to the coin's PathGenerator, which tweens the coin and destroys it when the
 * move completes. Only the falling burst keeps its coins and coroutine in fields, so
 * StopBurstFallCoins can cancel it. Callers reach the component through the static Instance, which
 * finds a scene object named "BurstCoinsSystem".
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;

public class BurstCoinsSystem : MonoBehaviour {

	/// <summary>
	/// Half-width of the random jitter. Random.Range with ints excludes the maximum, so each offset
	/// falls in -25..24.
	/// </summary>
	public const int POINTDEVIATION = 25;

	/// <summary>
	/// Coins per VS, win or tournament-win burst; BurstVSCoins runs two bursts at once, so it
	/// spawns 100 coins in total.
	/// </summary>
	public const int COINSNUMBER = 50;

	public const int BURSTTIME = 3;

	#region declare

	private static BurstCoinsSystem _instance;

	public GameObject coinPrefab;

	public GameObject fallCoinPrefab;

	public Transform vsParent;
	
	public Transform leftStartPos;

	public Transform rightStartPos;

	/// <summary>
	/// Shared target of both VS bursts; the left and right coins converge on it.
	/// </summary>
	public Transform endPos;

	public Transform winParent;
	
	public Transform winStartPos;

	public Transform winEndPosLeft;
	
	public Transform winEndPosRight;

	public Transform winTourParent;

	public Transform winTourStartPos;
	
	public Transform winTourEndPos;
	
	/// <summary>
	/// Coins spawned by the latest falling burst. It stays null until the first BurstFallCoins
	/// call, and each call replaces it, so StopBurstFallCoins only reaches the newest list.
	/// </summary>
	private List<GameObject> fallCoins;
	/// <summary>
	/// Kept so StopBurstFallCoins can stop this exact coroutine instance.
	/// </summary>
	private IEnumerator fallRoutine;
	
	#endregion
	
	#region unity methods
	
	/// <summary>
	/// Resolved lazily and cached. The error log only covers an object that is found but lacks the
	/// component; if no object has that name, Find returns null and GetComponent is then called on
	/// null.
	/// </summary>
	public static BurstCoinsSystem Instance {
		get {
			if (_instance == null) {
				_instance = GameObject.Find ("BurstCoinsSystem").GetComponent<BurstCoinsSystem> ();
				if (_instance == null) {
					Debug.LogError ("Messager does not exsist !!");
				}
			}

			return _instance;
		}
	}
	
	// Use this for initialization
	void Start () {
		
	}
	
	#endregion

	#region normal methods

	/// <summary>
	/// Does nothing before the first falling burst. Otherwise it halts spawning and destroys every
	/// coin recorded so far.
	/// </summary>
	public void StopBurstFallCoins () {
		if (fallCoins != null) {
			StopCoroutine(fallRoutine);
			foreach (GameObject coin in fallCoins) {
				Destroy (coin);
			}
			fallCoins.Clear ();
		}
	}

	/// <summary>
	/// Bursts the fall coins.
	/// </summary>
	/// <param name="parent">Parent.</param>
	/// <param name="ease">Ease.</param>
	public void BurstFallCoins (Transform parent, EaseType ease) {
		fallCoins = new List<GameObject> ();
		// The falling burst always spawns 40 coins, whatever the constants say.
		fallRoutine = FallCoins (40, parent, ease);
		StartCoroutine (fallRoutine);
	}

	/// <summary>
	/// Spawns one coin per wait of 0.01 s, and each wait lasts at least one frame, so 40 coins take
	/// at least 40 frames.
	/// </summary>
	private IEnumerator FallCoins (int coinNum, Transform parent, EaseType ease) {
		for (int i = 0; i < coinNum; i++) {
			GameObject g = Instantiate (fallCoinPrefab) as GameObject;
			ToolFunc.AddChild (g.transform, parent);
			
			// Random.Range(0, 15) already yields 0..14, so the modulo leaves the value unchanged.
			// With the 106 interval, column 0 gives x = -780 and column 14 gives x = 704, before
			// the ±250 jitter.
			int column = Random.Range (0, 15) % 15;
			float interval = 106;
			// The start sits near y = 550 (jitter -125..124), while the end is fixed at y = -500.
			// The end x uses the same column with a fresh jitter, so each coin drifts sideways as
			// it falls.
			Vector3 randomFrom = new Vector3 (-780 + column * interval + Random.Range (-250, 250), 550 + Random.Range (-125, 125), 0);
			Vector3 randomTo = new Vector3 (-780 + column * interval + Random.Range (-250, 250), -500, 0);
			
			g.transform.localPosition = randomFrom;
			g.GetComponent<PathGenerator> ().GeneratePath (randomTo);
			// GeneratePath gives a straight two-point path, and the caller's ease shapes the 0.6 s
			// fall.
			g.GetComponent<PathGenerator> ().StartMove (0.6f, ease);
			g.GetComponent<TweenRotation> ().PlayForward ();
			
			fallCoins.Add (g);
			
			yield return new WaitForSeconds (0.01f);
		}
	}

	public void BurstWinTourCoins () {
		SoundManager.PlayCoins ();
		StartCoroutine (BurstWinTourCoins (COINSNUMBER));
	}
	
	/// <summary>
	/// Yields after coins 0, 5, 10 … 45. Fifty coins therefore arrive in 10 waits, about 1 s: one
	/// coin, then groups of five.
	/// </summary>
	public IEnumerator BurstWinTourCoins (int coinNum) {
		for (int i = 0; i < coinNum; i++) {
			GameObject g = Instantiate (coinPrefab) as GameObject;
			ToolFunc.AddChild (g.transform, winTourParent.transform);
			
			Vector3 randomFrom = new Vector3 (Random.Range (-POINTDEVIATION, POINTDEVIATION), Random.Range (-POINTDEVIATION, POINTDEVIATION), 0) + winTourStartPos.localPosition;
			Vector3 randomTo = new Vector3 (Random.Range (-POINTDEVIATION, POINTDEVIATION), Random.Range (-POINTDEVIATION, POINTDEVIATION), 0) + winTourEndPos.localPosition;
			
			g.transform.localPosition = randomFrom;
			g.GetComponent<PathGenerator> ().GeneratePath (randomTo);
			g.GetComponent<PathGenerator> ().StartMove (1, EaseType.EaseInOutCubic);
			g.GetComponent<TweenAlpha>().PlayForward();
			g.GetComponent<TweenRotation>().PlayForward();
			
			if (i % 5 == 0) {
				yield return new WaitForSeconds (0.1f);
			}
		}
	}
	
	/// <summary>
	/// isLeft only picks which win end point the coins fly to.
	/// </summary>
	public void BurstWinCoins (bool isLeft) {
		SoundManager.PlayCoins ();

		if (isLeft) {
			StartCoroutine (BurstWinCoins (true, winEndPosLeft, COINSNUMBER));
		} else  {
			StartCoroutine (BurstWinCoins (false, winEndPosRight, COINSNUMBER));
		}		
	}

	/// <summary>
	/// The endPos parameter shadows the endPos field used by the VS burst.
	/// </summary>
	public IEnumerator BurstWinCoins (bool isLeft, Transform endPos, int coinNum) {
		for (int i = 0; i < coinNum; i++) {
			GameObject g = Instantiate (coinPrefab) as GameObject;
			ToolFunc.AddChild (g.transform, winParent.transform);
			
			Vector3 randomFrom = new Vector3 (Random.Range (-POINTDEVIATION, POINTDEVIATION), Random.Range (-POINTDEVIATION, POINTDEVIATION), 0) + winStartPos.localPosition;
			Vector3 randomTo = new Vector3 (Random.Range (-POINTDEVIATION, POINTDEVIATION), Random.Range (-POINTDEVIATION, POINTDEVIATION), 0) + endPos.localPosition;
			
			g.transform.localPosition = randomFrom;
			g.GetComponent<PathGenerator> ().GeneratePath (randomTo);
			g.GetComponent<PathGenerator> ().StartMove (1, EaseType.EaseInOutCubic);
			g.GetComponent<TweenAlpha>().PlayForward();
			g.GetComponent<TweenRotation>().PlayForward();
			
			if (i % 5 == 0) {
				yield return new WaitForSeconds (0.1f);
			}
		}
	}

	/// <summary>
	/// Bursts the VS coins.
	/// </summary>
	public void BurstVSCoins () {
		// Both coroutines run at the same time: the left side starts at leftStartPos and the right
		// at rightStartPos.
		SoundManager.PlayCoins ();

		StartCoroutine (BurstVSCoins (true, leftStartPos, COINSNUMBER));
		StartCoroutine (BurstVSCoins (false, rightStartPos, COINSNUMBER));
	}
	
	/// <summary>
	/// Bursts the vS coins.
	/// </summary>
	/// <returns>The vS coins.</returns>
	/// <param name="isLeft">If set to <c>true</c> is left.</param>
	public IEnumerator BurstVSCoins (bool isLeft, Transform startPos, int coinNum) {
		for (int i = 0; i < coinNum; i++) {
			GameObject g = Instantiate (coinPrefab) as GameObject;
			ToolFunc.AddChild (g.transform, vsParent.transform);

			Vector3 randomFrom = new Vector3 (Random.Range (-POINTDEVIATION, POINTDEVIATION), Random.Range (-POINTDEVIATION, POINTDEVIATION), 0) + startPos.localPosition;
			// Here endPos is the field, the shared VS target.
			Vector3 randomTo = new Vector3 (Random.Range (-POINTDEVIATION, POINTDEVIATION), Random.Range (-POINTDEVIATION, POINTDEVIATION), 0) + endPos.localPosition;
			
			g.transform.localPosition = randomFrom;
			// GenerateRandomPath steps x by +interval when isLeft is true and by -interval
			// otherwise. Left coins therefore travel rightward and right coins leftward along a
			// stepped path.
			if (isLeft) {
				g.GetComponent<PathGenerator> ().GenerateRandomPath (true, randomTo);
			} else {
				g.GetComponent<PathGenerator> ().GenerateRandomPath (false, randomTo);
			}
			g.GetComponent<PathGenerator> ().StartMove (1, EaseType.EaseInOutCubic);
			g.GetComponent<TweenAlpha>().PlayForward();
			g.GetComponent<TweenRotation>().PlayForward();
			
			if (i % 5 == 0) {
				yield return new WaitForSeconds (0.1f);
			}
		}
	}
	
	#endregion
}
