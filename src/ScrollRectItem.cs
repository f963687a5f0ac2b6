using UnityEngine;

/// <summary>
/// Marker component for scroll list entries; it has no behaviour of its own.
/// </summary>
public class ScrollRectItem : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
