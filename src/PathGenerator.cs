using UnityEngine;

using Holoville.HOTween;
using Holoville.HOTween.Plugins;

/// <summary>
/// Builds a local-space path for one object, moves it along with HOTween and destroys the object
/// when the move ends.
/// </summary>
public class PathGenerator : MonoBehaviour {
	
	float pathLengthX;
	float pathLengthY;
	int pointCount = 10; // Count of transition points (not counting start and end point)
	
	Vector3[] path; // this is our path array (don't edit)
	
	Vector3 rootPosition; // our animation start position
	
	/// <summary>
	/// Starts the move.
	/// </summary>
	/// <param name="time">Time.</param>
	/// <param name="ease">Ease.</param>
	public void StartMove (float time = 1, EaseType ease = EaseType.EaseInOutCubic) {
		// A path must be generated first; the completion callback destroys the whole GameObject.
		HOTween.To (transform, time, new TweenParms ().Prop ("localPosition", new PlugVector3Path (path, PathType.Linear)).Ease (ease).OnComplete (Destroy));
	}

	/// <summary>
	/// Generates the random path.
	/// </summary>
	public void GenerateRandomPath (bool isLeft, Vector3 to) {
		rootPosition = transform.localPosition;
		// Start point, pointCount intermediate points and end point: 12 entries by default.
		path = new Vector3[pointCount + 2];
		path[0] = rootPosition;
		path[pointCount + 1] = to;
		pathLengthX = Mathf.Abs (path [pointCount + 1].x - path [0].x);
		pathLengthY = Mathf.Abs (path [pointCount + 1].y - path [0].y);
		// With 10 inner points the x distance is split into 11 equal steps, moving right when
		// isLeft and left otherwise.
		float intervalX = pathLengthX / (pointCount + 1);
		float yFirst = pathLengthY / (pointCount + 1);
		// With pointCount 10, mid is 8: steps before it grow as i/8 of a base step, step 8 is a
		// full base step and later steps are larger.
		int mid = pointCount / 2 + 3;
		for (int i = 1; i < pointCount + 1; ++i) {
			float x = path [i - 1].x + (isLeft ? intervalX : -intervalX);
			float y = 0;
			if (i < mid) {
				y = path [i - 1].y + yFirst * i / mid;
			} else if (i > mid) {
				y = path [i - 1].y + yFirst * (i + mid) / mid;
			} else {
				y = path [i - 1].y + yFirst;
			}
			// y is capped at the end point's y so the curve never overshoots upward; a path that
			// descends has every inner point clamped to that value.
			if (y > path [pointCount + 1].y) {
				y = path [pointCount + 1].y;
			}
			path [i] = new Vector3 (x, y, 0);
		}
	}
	
	/// <summary>
	/// Generates the path.
	/// </summary>
	/// <param name="to">To.</param>
	public void GeneratePath (Vector3 to) {
		rootPosition = transform.localPosition;
		path = new Vector3[2];
		path [0] = rootPosition;
		path [1] = to;
	}

	void Destroy () {
		Destroy (gameObject);
	}
	
}
