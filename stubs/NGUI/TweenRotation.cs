// Stand-in for NGUI's TweenRotation: tweens the local rotation by its euler angles.
using UnityEngine;

public class TweenRotation : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float factor) { transform.localRotation = Quaternion.Euler(from * (1f - factor) + to * factor); }
}
