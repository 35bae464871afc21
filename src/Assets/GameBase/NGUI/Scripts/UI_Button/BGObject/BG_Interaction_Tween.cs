/*
 * Each activation rewinds every assigned alpha, position, rotation and scale tween and plays it
 * forward once, skipping unassigned ones; nothing here calls End.
 */
using UnityEngine;

public class BG_Interaction_Tween : BG_Interaction {
	[SerializeField] TweenAlpha alpha;
	[SerializeField] TweenPosition Pos;
	[SerializeField] TweenRotation Rot;
	[SerializeField] TweenScale Scale;
	public override void Interaction () {
		if (Active)
			return;
		base.Interaction ();
		if (null != alpha) {
			alpha.ResetToBeginning();
			alpha.PlayForward();
		}
		if (null != Pos) {
			Pos.ResetToBeginning();
			Pos.PlayForward();
		}
		if (null != Rot) {
			Rot.ResetToBeginning();
			Rot.PlayForward();
		}
		if (null != Scale) {
			Scale.ResetToBeginning();
			Scale.PlayForward();
		}
	}

}
