/*
 * Holds one loaded background's id and effect textures, and routes touch and mouse checks to its
 * interaction zones. Both entry points convert the world position into this background's local
 * space before testing each zone, so zone shapes are tested in local coordinates.
 */
using UnityEngine;

public class Background : MonoBehaviour {
	private int bgid;
	public int BGID { get { return bgid; } }
	public Texture EffectTexture;
	public Texture FallTexture;
	public BG_Interaction[] Interactions;

	public void Init (int _id) {
		bgid = _id;
	}
	public void Touch (Vector3 _vWorld) {
		Vector3 vLocal = transform.InverseTransformPoint (_vWorld);
		for (int i = 0; i < Interactions.Length; ++i) {
			if (Interactions [i].IsTouchInteraction == false)
				continue;
			if (Interactions [i].IsInCollision (vLocal)) {
				Interactions [i].Interaction ();
				// A zone of type Only ends the call and skips the generic touch effect. Other hits
				// let later zones run, and the effect still plays.
				if (Interactions [i].TouchInteraction == TouchInteractionType.Only)
					return;
			}
		}
		MonoSingleton<UIManager>.instance.BackgroundParent.CreateEffect (_vWorld);
	}

	/// <summary>
	/// 마우스와 상호작용 가능한 존에 있나 확인.
	/// </summary>
	/// <returns>The interaction.</returns>
	/// <param name="_vWorld">World position.</param>
	public MouseWithBGInteractionType MouseInteraction (Vector3 _vWorld, out float _outTime) {
		Vector3 vLocal = transform.InverseTransformPoint (_vWorld);
		_outTime = 0f;
		for (int i = 0; i < Interactions.Length; ++i) {
			// Zones that are already active are skipped. The first inactive zone that is hit fires
			// and returns, so at most one zone triggers per call.
			if (Interactions [i].IsMouseInteraction == false || Interactions[i].Active)
				continue;

			if (Interactions [i].IsInCollision (vLocal)) {
				Interactions [i].Interaction ();
				_outTime = Interactions [i].MouseInteractionTime;
				return Interactions [i].MouseInteraction;
			}
		}

		return MouseWithBGInteractionType.None;
	}
}
