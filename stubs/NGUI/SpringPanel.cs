// Stand-in for NGUI's SpringPanel: springs the panel's local position to the target, then disables itself.
using System;
using UnityEngine;

public class SpringPanel : MonoBehaviour
{
	const float Strength = 10f;

	public Vector3 target = Vector3.zero;

	void Update()
	{
		Vector3 vPos = transform.localPosition;
		vPos = vPos + (target - vPos) * (1f - (float)Math.Exp(-Strength * Time.deltaTime));
		if ((target - vPos).sqrMagnitude < 0.01f)
		{
			vPos = target;
			enabled = false;
		}
		transform.localPosition = vPos;
	}
}
