/*
 * Groups NGUI UITweeners so they play, reverse and reset together, and attaches finish callbacks.
 * A callback goes either on a chosen tweener or on the longest-duration one, which marks the
 * group's end when all start together.
 */
using UnityEngine;
using System.Collections.Generic;

public class TweenGroup {

	List<UITweener> tweeners;

	public TweenGroup () {
		tweeners = new List<UITweener> ();
	}

	public TweenGroup (UITweener[] ts) {
		tweeners = new List<UITweener> (ts);
	}
	
	public TweenGroup (UITweener ts) {
		tweeners = new List<UITweener> ();
		tweeners.Add (ts);
	}

	public void Add (UITweener t) {
		tweeners.Add (t);
	}

	public void Add (UITweener[] ts) {
		for (int i = 0; i < ts.Length; i++) {
			tweeners.Add (ts[i]);
		}
	}

	public void SetFinishMethod (EventDelegate.Callback callback) {
		// For an empty group, GetLastTweener returns null.
		EventDelegate.Add (GetLastTweener (tweeners.ToArray ()).onFinished, callback);
	}

	/// <summary>
	/// Attaches only if the tweener is in the group, and only to the first match; otherwise nothing
	/// is attached.
	/// </summary>
	public void SetFinishMethodExplicit (UITweener tweener, EventDelegate.Callback callback) {
		foreach (UITweener t in tweeners) {
			if (t == tweener) {
				EventDelegate.Add (t.onFinished, callback);
				break;
			}
		}
	}

	/// <summary>
	/// The parameter shadows the field, so the longest tweener is chosen from the given array even
	/// if it is not in the group.
	/// </summary>
	public void SetFinishMethodExplicit (UITweener[] tweeners, EventDelegate.Callback callback) {
		EventDelegate.Add (GetLastTweener (tweeners).onFinished, callback);
	}

	public void PlayForward () {
		foreach (UITweener tweener in tweeners) {
			tweener.PlayForward ();
		}
	}

	public void PlayReverse () {
		foreach (UITweener tweener in tweeners) {
			tweener.PlayReverse ();
		}
	}

	public void Reset () {
		foreach (UITweener tweener in tweeners) {
			tweener.Reset ();
			// Disabled after the rewind so it stays idle until PlayForward enables it again.
			tweener.enabled = false;
		}
	}

	UITweener GetLastTweener (UITweener[] tweeners) {
		UITweener ret = null;
		// An empty array skips this shortcut and the loop, and null is returned.
		if (tweeners.Length == 1) {
			return tweeners [0];
		}

		for (int i = 0; i < tweeners.Length; i ++) {
			// The strict comparison keeps the first on ties: durations 1.0, 1.5, 1.5 pick index 1.
			if (ret == null || tweeners[i].duration > ret.duration) {
				ret = tweeners [i];
			}
		}

		return ret;
	}

}
