/*
 * A touchable background region with a circle or box hit test and a one-shot activation that can
 * show the object, trigger sub-interactions and move the object to the hit point. IsInCollision
 * stores the tested point that Interaction later uses, so callers test first; End clears the flag
 * so it can fire again.
 */
using UnityEngine;

public class BG_Interaction : MonoBehaviour {
	public CollisionType eCollision;
	public Vector3 CenterPos;
	public float D, X, Y;

	bool active = false;
	public bool Active { get { return active; } }

	public BGObjType Type;
	public TouchInteractionType TouchInteraction = TouchInteractionType.Only;
	public MouseWithBGInteractionType MouseInteraction = MouseWithBGInteractionType.None;
	public float MouseInteractionTime = 0;
	public bool MoveInteractionPos = false;
	public BG_Interaction[] SubInteraction = null;

	protected Vector3 vCollinsion = Vector3.zero;
	public bool IsTouchInteraction { get { return (TouchInteractionType.None != TouchInteraction); } }
	public bool IsMouseInteraction { get { return (MouseWithBGInteractionType.None != MouseInteraction); } }
	/// <summary>
	/// The circle test compares squared distances; box edges are exclusive, so with CenterPos x 0
	/// and X 10 a point at x 10 misses, and z is ignored.
	/// </summary>
	public bool IsInCollision (Vector3 _vLocal) {
		vCollinsion = _vLocal;
		switch (eCollision) {
		case CollisionType.Cercle:
			float fD = (_vLocal - CenterPos).sqrMagnitude;
			if (fD < Mathf.Pow (D, 2)) {
				return true;
			}
			break;
		case CollisionType.Square:
			if (CenterPos.x - X < _vLocal.x && _vLocal.x < CenterPos.x + X &&
				CenterPos.y - Y < _vLocal.y && _vLocal.y < CenterPos.y + Y) {
				return true;
			}
			break;
		}
		return false;
	}

	public virtual void Interaction () {
		if (active)
			return;

		active = true;

		if (BGObjType.SetActiveTrue == Type)
			gameObject.SetActive (true);

		if (null != SubInteraction) {
			for (int i = 0; i < SubInteraction.Length; ++i) {
				// This passes the parent's hit point to the child before it fires; the child's own
				// hit result is ignored.
				SubInteraction [i].IsInCollision (vCollinsion);
				SubInteraction [i].Interaction ();
			}
		}

		if (MoveInteractionPos)
			transform.localPosition = vCollinsion;
	}

	public void End () {
		active = false;
		if (BGObjType.SetActiveTrue == Type)
			gameObject.SetActive (false);
	}

}
