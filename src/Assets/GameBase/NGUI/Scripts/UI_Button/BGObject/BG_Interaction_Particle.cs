/*
 * Plays the particle effect at the last hit point as the interaction, then checks every 0.2
 * seconds and ends the interaction once the system is no longer alive; disabling ends it at once.
 */
using UnityEngine;
using System.Collections;

public class BG_Interaction_Particle : BG_Interaction {
	[SerializeField] ParticleSystem particleEffect;

	static WaitForSeconds WaitTime = new WaitForSeconds (0.2f);
	public override void Interaction () {
		if (Active)
			return;
		base.Interaction ();
		if (null != particleEffect) {
			particleEffect.transform.localPosition = vCollinsion;
			particleEffect.Play ();
			StartCoroutine (WaitEnd ());
		}
	}
	IEnumerator WaitEnd () {
		while (true) {
			yield return WaitTime;
			if (null != particleEffect) {
				if (particleEffect.IsAlive () == false) {
					End ();
					yield break;
				}
			}
		}
	}

	void OnDisable () {
		End ();
		StopAllCoroutines ();
	}
}
