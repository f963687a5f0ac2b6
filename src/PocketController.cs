using UnityEngine;

/// <summary>
/// The six pockets a shooter can call: they shine while a choice is asked, and the pocket chosen
/// is the one the shot is called for (Rules.smCurPocket).
/// </summary>
public class PocketController : MonoBehaviour
{
	public Pocket[] pockets;

	void Start ()
	{
		HUD.Instance.pocketController = this;
		for (int i = 0; i < pockets.Length; i++) {
			int num = i;
			pockets [i].num = num;
			EventDelegate.Add (pockets [i].btn_choose.onClick, delegate {
				ChoosePocket (num);
			});
			pockets [i].Hide ();
		}
	}

	public void StartShine ()
	{
		foreach (Pocket pocket in pockets) {
			pocket.gameObject.SetActive (true);
			pocket.Show ();
		}
	}

	public void StopShine (int exception)
	{
		foreach (Pocket pocket in pockets) {
			if (pocket.num != exception) {
				pocket.Hide ();
			}
		}
	}

	public void StopShine ()
	{
		foreach (Pocket pocket in pockets) {
			pocket.Hide ();
		}
	}

	private void ChoosePocket (int _num)
	{
		Rules.smCurPocket = _num;
		StopShine (_num);
		HUD.Instance.ShowPowerSlider ();
	}
}
