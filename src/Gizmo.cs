/*
 * Draws an editor wire sphere at this object's position, and a red line to `to` when set.
 */
using UnityEngine;

public class Gizmo : MonoBehaviour {
	
	
	public Transform to;
	public float radius = 0.1f;
	
	void OnDrawGizmos() {
		Gizmos.DrawWireSphere(transform.position, radius);
		if(to!=null){
			Gizmos.color = Color.red;
			Gizmos.DrawLine (transform.position, to.position);
		}
	}
	
}
