/*
 * Drags a collider-backed UI object by pointer: UICamera's OnPress and OnDrag move the transform
 * by the world-space change between touch samples, and EventInteraction_Drag reports true when
 * dragging starts and false when the press ends after a drag.
 */
using UnityEngine;

public class UI_Interaction : MonoBehaviour
{
	[SerializeField]
	private BoxCollider Collider;

	public System.Action<bool> EventInteraction_Drag;

	private bool DragChecker;
	private bool realDrag;
	private Vector3 realWorldPos = Vector3.zero;

	public void Interection_Drag(bool bDrag)
	{
		if(null != EventInteraction_Drag)
		{
			EventInteraction_Drag(bDrag);
		}
	}

	public void Enable(bool _bEnable)
	{
		Collider.enabled = _bEnable;
	}

	void OnPress(bool _bPressed)
	{
		DragChecker = _bPressed;

		realWorldPos = Vector3.zero;

		if(realDrag && !_bPressed)
		{
			Interection_Drag(false);
			realDrag = false;
		}
	}

	void OnDrag(Vector2 delta)
	{
		if(!realDrag)
			Interection_Drag(true);
		
		realDrag = true;

		Vector3 vDiff = Vector3.zero;
		if(DragChecker)
		{
			// A zero realWorldPos marks the first drag sample after a press, so that sample only
			// records the start point and moves nothing.
			if(realWorldPos != Vector3.zero)
			{
				vDiff = Camera.main.ScreenToWorldPoint(UICamera.GetTouch(UICamera.currentTouchID).pos);
				vDiff -= realWorldPos;
			}
			
			realWorldPos = Camera.main.ScreenToWorldPoint(UICamera.GetTouch(UICamera.currentTouchID).pos);
		}
		transform.position += vDiff;
	}
}
