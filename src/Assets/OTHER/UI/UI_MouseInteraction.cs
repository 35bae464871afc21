/*
 * Makes a clickable, draggable UI object. A click plays a sound and a jump tween, and drags follow
 * the same scheme as UI_Interaction. Jump can also be called from outside with a buff type; only
 * then does EventMouseInteraction_JumpEnd fire, once the position tween finishes. The collider
 * starts disabled, so nothing responds until Enable(true) is called.
 */
using UnityEngine;

public class UI_MouseInteraction : MonoBehaviour
{
	[SerializeField]
	private BoxCollider		Collider;

	[SerializeField]
	private TweenPosition	ClickTween_Pos;
	[SerializeField]
	private TweenScale		ClickTween_Scale;

	private Vector3 TweenPos = new Vector3(0f, 30f, 0f);

	public System.Action<bool> EventMouseInteraction_Drag;
	public System.Action EventMouseInteraction_JumpEnd;

	private bool DragChecker;
	private bool realDrag;
	private Vector3 realWorldPos = Vector3.zero;
	//=========================================================
	void Awake()
	{
		// Input stays off until some caller enables the collider.
		Enable(false);
	}

	public void Interection_Drag(bool bDrag)
	{
		if(null != EventMouseInteraction_Drag)
		{
			EventMouseInteraction_Drag(bDrag);
		}
	}
	
	public void Enable(bool _bEnable)
	{
		Collider.enabled = _bEnable;
	}

	void OnClick()
	{
		MonoSingleton<SoundManager>.instance.PlayFx(Sound_Fx.mouse_bitten);
		Jump();
	}

	public void Jump(EBuffType eBuffType = EBuffType.None)
	{
		if(null != ClickTween_Pos)
		{
			ClickTween_Pos.to = TweenPos;
			ClickTween_Pos.duration = 0.25f;
			ClickTween_Pos.delay = 0.1f;
			ClickTween_Pos.style = UITweener.Style.Once;
			ClickTween_Pos.ResetToBeginning();
			ClickTween_Pos.PlayForward();

			// The finish callback is added as one-shot, so each buff jump raises the jump-end
			// event once.
			if(eBuffType != EBuffType.None)
			{
				ClickTween_Pos.AddOnFinished(Interaction_JumpEnd, true);
			}
		}
		
		if(null != ClickTween_Scale)
		{
			ClickTween_Scale.ResetToBeginning();
			ClickTween_Scale.PlayForward();
		}

		// Clearing DragChecker stops an ongoing drag from moving the object until the next press
		// sets it again.
		DragChecker = false;
		// This runs on every jump, whether it came from a click or from a buff.
		MonoSingleton<UIManager>.instance.TryCreateLoveEffect(gameObject);
	}

	private void Interaction_JumpEnd()
	{
		if(null != EventMouseInteraction_JumpEnd)
		{
			EventMouseInteraction_JumpEnd();
		}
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
			// The first sample after each press only stores the start point, so the object doesn't
			// jump to the touch position.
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
