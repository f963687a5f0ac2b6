using UnityEngine;

/// <summary>
/// The player's character standing on the main menu: the model of Prefabs/_Show/cr n.
/// </summary>
public class Panel_Show : MonoBehaviour
{
	private GameObject go_hero;

	public void UpdatePlayer (int _heroIndex)
	{
		if (go_hero != null) {
			Destroy (go_hero);
		}
		go_hero = (GameObject)Instantiate (Resources.Load<GameObject> ("Prefabs/_Show/cr" + _heroIndex));
		go_hero.transform.AddChild (transform);
	}
}
