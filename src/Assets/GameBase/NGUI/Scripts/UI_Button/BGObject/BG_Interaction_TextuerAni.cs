/*
 * While enabled, swaps the UITexture through the texture array every 0.3 seconds, separately from
 * the inherited tween interaction, and keeps the configured scale after each pixel-perfect resize.
 */
using UnityEngine;
using System.Collections;

public class BG_Interaction_TextuerAni : BG_Interaction_Tween {
	[SerializeField] UITexture AniObj;
	[SerializeField] Texture[] textuers;
	int index = 0;
	[SerializeField] Vector3 scale = Vector3.one;

	static WaitForSeconds WaitTime = new WaitForSeconds(0.3f);

	void OnEnable () {
		StartCoroutine (StartAni ());
	}
	void OnDisable () {
		StopAllCoroutines ();
	}
	void ChangeTexture () {
		// The first call shows index 1 and wraps to 0 after the last entry.
		index = ++index < textuers.Length ? index : 0;
		AniObj.mainTexture = textuers[index];
		AniObj.MakePixelPerfect();
		AniObj.transform.localScale = scale;
	}

	IEnumerator StartAni () {
		while (true) {
			ChangeTexture ();
			yield return WaitTime;
		}
	}

}
