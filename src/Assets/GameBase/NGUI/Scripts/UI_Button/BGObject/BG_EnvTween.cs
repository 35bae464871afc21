/*
 * Replays up to three optional NGUI tweens together on a repeating cycle while the object is
 * enabled. Enabling starts a coroutine that waits DelaySec once and then, every WaitSec, rewinds
 * and plays each assigned tween forward; disabling rewinds them and stops the cycle.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 모든 Tween을 같은 조건에서 실행시킨다. 
/// </summary>
public class BG_EnvTween : MonoBehaviour {
	[SerializeField] TweenAlpha tween_Alpha;
	[SerializeField] TweenScale tween_Scale;
	[SerializeField] TweenPosition tween_Position;
	WaitForSeconds WaitTime;
	WaitForSeconds DelayTime;
	public float DelaySec = 0.5f;
	public float WaitSec = 10;
	/// <summary>
	/// The wait objects are built once here, so DelaySec or WaitSec changed after Awake do not
	/// change the timing.
	/// </summary>
	void Awake () {
		if (null == WaitTime)
			WaitTime = new WaitForSeconds (WaitSec);
		if (null == DelayTime)
			DelayTime = new WaitForSeconds (DelaySec);
	}
	void OnEnable () {
		StartCoroutine (WaitEffect ());
	}
	void OnDisable () {
		if (null != tween_Alpha)
			tween_Alpha.ResetToBeginning ();
		if (null != tween_Scale)
			tween_Scale.ResetToBeginning ();
		if (null != tween_Position)
			tween_Position.ResetToBeginning ();
		StopAllCoroutines ();
	}

	IEnumerator WaitEffect () {
		yield return DelayTime;
		while (true) {
			yield return WaitTime;
			if (null != tween_Alpha) {
				tween_Alpha.ResetToBeginning ();
				tween_Alpha.PlayForward ();
			}
			if (null != tween_Scale) {
				tween_Scale.ResetToBeginning ();
				tween_Scale.PlayForward ();
			}
			if (null != tween_Position) {
				tween_Position.ResetToBeginning ();
				tween_Position.PlayForward ();
			}
		}
	}
}
