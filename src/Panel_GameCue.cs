using UnityEngine;

/// <summary>
/// Shows one cue: the cue of cueItemID, made from its prefab as a child.
/// </summary>
public class Panel_GameCue : MonoBehaviour
{
	public int cueItemID;
	private GameObject go_cue;

	public void UpdateCue (int _itemId)
	{
		destroyCue ();
		cueItemID = _itemId;
		go_cue = (GameObject)Instantiate (Resources.Load<GameObject> ("Prefabs/_Cue/cue" + _itemId % 2000));
		go_cue.transform.AddChild (transform);
	}

	public void destroyCue ()
	{
		if (go_cue != null) {
			Destroy (go_cue);
			go_cue = null;
		}
	}
}
