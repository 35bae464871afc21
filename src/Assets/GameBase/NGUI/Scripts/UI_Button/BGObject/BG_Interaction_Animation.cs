/*
 * Plays a named Animation clip as the interaction and ends it when a per-frame countdown of the
 * clip length runs out. Disabling it mid-play ends it and puts the animated transform back at
 * StartPos.
 */
using UnityEngine;
using System.Collections;


public class BG_Interaction_Animation : BG_Interaction {
	public string AniName;
	[SerializeField] Animation ani;
	[SerializeField] UITexture MainTexture;

	public Vector3 StartPos;

	public bool ChangeDepth = false;

	float fAniTime = 0;
	public override void Interaction () {
		if (Active)
			return;

		AnimationClip clip = ani.GetClip (AniName);
		if (null == clip) {
			return;
		}

		fAniTime = clip.length;
		base.Interaction();
		if (null != ani) {
			ani.Play (AniName);
			StartCoroutine (CheckAniTime ());
		}
	}

	void OnDisable () {
		StopAllCoroutines ();
		if (Active) {
			End ();
			ani.transform.localPosition = StartPos;
		}
	}

	IEnumerator CheckAniTime () {
		while (Active) {

			if (ChangeDepth) {
				// The depth follows minus the local y, so y 120 gives depth -120.
				MainTexture.depth = - (int)ani.transform.localPosition.y;

			}

			fAniTime -= Time.deltaTime;
			if(fAniTime < 0)
			{
				End();
			}
			yield return null;
		}
	}
}
