/*
 * Runs a free-roaming state machine for one mouse sprite, stored in EState and advanced each frame
 * by Update. The idle states Move, Sleep, Eat and Play chain into each other through
 * RandomNextState, weighted by the four LikeValue fields. Drag, fear, cocoon, jump and background
 * events from outside switch it into other states. Each later resumes roaming through
 * Check_ReadyToMove or a fall. vStart, vGoal and fDoingTime are shared by all states. fPlayTime
 * runs down only in the idle states; when it expires the mouse walks back to StartPosition and
 * switches the Mouse to the work state.
 */
using UnityEngine;

public class PlayingObject : MonoBehaviour
{
	#region EDIT_IN_INSPECTOR(Vector3)
	[SerializeField]
	private Vector3	StartPosition;
	[SerializeField]
	private Vector3 SpecialStartPosition;
	#endregion

	#region PLAY_OBJ
	/// <summary>
	/// Y range for random goals. Move sets sprite depth to -y, so these bounds give depths
	/// 250..529, and lower mice draw over higher ones.
	/// </summary>
	private const	float MinY = -529f;
	private const	float MaxY = -250f;
	/// <summary>
	/// Overwritten in Awake from the screen aspect, so these initial values only hold until then.
	/// </summary>
	private float	MinX = -300f;
	private float	MaxX = 300f;

	public enum EAIState
	{
		Ready,
		Move,
		Sleep,
		Eat,
		Play,
		Return,
		Hold,
		Fall,
		Fear,
		Cocoon,
		MoveToEat,
		Interaction_BG,
		End,
	}

	/// <summary>
	/// Countdown in seconds for the Eat, Sleep and Play states, set to 3..6 by the Check_ methods.
	/// </summary>
	private float fDoingTime;
	private Vector3	vStart = Vector3.zero;
	private Vector3	vGoal = Vector3.zero;
	private EAIState EState;
	#endregion

	#region EDIT_IN_INSPECTOR(Float and Int)
	[SerializeField]
	private float fWalkSpeed = 100f;
	[SerializeField]
	private float FallSpeed = 1000f;
	/// <summary>
	/// Seconds of idle time left before returning to work; reset to 10..60 on each enable.
	/// </summary>
	private float fPlayTime;

	[SerializeField]
	private int MoveLikeValue = 30;
	[SerializeField]
	private int SleepLikeValue = 30;
	[SerializeField]
	private int EatLikeValue = 30;
	[SerializeField]
	private int PlayLikeValue = 30;
	#endregion

	#region COMPONENTS
	private Mouse				MouseObj;
	private GameObject			MovingObj;
	private UISprite			MovingSprite;
	private UI_MouseInteraction	MouseInteraction;
	[SerializeField]
	private FallEffect			FallEffectObj;
	#endregion

	void Awake ()
	{
		// For a 1280x720 screen, 1280/720*1280 ≈ 2275.6, times 0.41665 ≈ 948, so random X goals
		// fall in -948..948.
		float fHalfScreenWidth = 0.41665f * (1280f / Screen.height * Screen.width);
		MinX = -fHalfScreenWidth;
		MaxX = fHalfScreenWidth;


		MouseObj = transform.GetComponent<Mouse>();
		MovingObj = MouseObj.GetMoveObject();
		MovingSprite = MovingObj.GetComponent<UISprite>();
		MouseInteraction = MovingObj.GetComponent<UI_MouseInteraction>();
		// Starts with the fall effect off so IsFall, which picks the fall speed, begins false.
		FallEffectObj.Fall(false);
	}

	public void StartPlayMode_SpecialPos()
	{
		transform.localRotation = Quaternion.identity;

		MovingObj.transform.localPosition = SpecialStartPosition;
		MovingObj.transform.localRotation = Quaternion.identity;
		Check_ReadyToMove();
	}

	public void RandomPlayMode()
	{
		transform.localRotation = Quaternion.identity;

		MovingObj.transform.localPosition	= new Vector3(Random.Range(MinX, MaxX), Random.Range(MinY, MaxY), 0f);
		// Puts the sprite's draw order in line with its new Y before any movement updates it.
		MovingSprite.depth = -(int)MovingObj.transform.localPosition.y;

		RandomNextState();
	}

	public bool CanBeHunted()
	{
		// Hunting is refused while cocooned, held, falling or hidden in a background interaction.
		return	EState != EAIState.Cocoon && EState != EAIState.Hold && EState != EAIState.Fall && EState != EAIState.Interaction_BG;
	}

	void OnEnable ()
	{
		// States tied to a drag, fall, return trip or food walk are dropped on re-enable.
		// Update_Ready then snaps the mouse back to StartPosition and picks a fresh goal.
		if(EState == EAIState.Return || EState == EAIState.Hold || EState == EAIState.Fall || EState == EAIState.MoveToEat)
		{
			EState = EAIState.Ready;
		}

		fPlayTime = Random.Range(10f, 60f);

		if(null != MouseInteraction)
		{
			MouseInteraction.Enable(true);
			// Paired with the unsubscribe in OnDisable so repeated enable cycles do not attach the
			// handler twice.
			MouseInteraction.EventMouseInteraction_Drag += Interaction_Drag;
		}

		MouseObj.HoldAnimation(false);
	}

	void OnDisable()
	{
		if(null != MouseInteraction)
		{
			MouseInteraction.Enable(false);
			MouseInteraction.EventMouseInteraction_Drag -= Interaction_Drag;
		}
	}




	private void Interaction_Drag(bool _bDrag)
	{
		if(_bDrag)
		{
			MouseObj.HoldAnimation(true);
			// Hold only raises the sprite depth each frame; position is left to the drag.
			EState = EAIState.Hold;
		}
		else
		{
			MouseObj.HoldAnimation(false);

			// On release, the drop point decides whether the mouse works, hides, walks or falls.
			Check_Fall_or_Work();
		}
	}

	public void Interaction_Fear(bool _bFear)
	{
		// Fear is ignored while cocooned so it cannot undo the cocoon's disabled input.
		if(EState == EAIState.Cocoon)
			return;

		if(_bFear)
		{
			MouseInteraction.Enable(false);
			MouseObj.HoldAnimation(true);
			EState = EAIState.Fear;
		}
		else
		{
			MouseInteraction.Enable(true);
			MouseObj.HoldAnimation(false);

			RandomNextState();
		}
	}

	public void Interaction_Cocoon(bool _bCocoon)
	{
		if(_bCocoon)
		{
			MouseInteraction.Enable(false);
			MouseObj.HoldAnimation(true);
			EState = EAIState.Cocoon;

			GameData.GetInstance().Debuff_ElectricityPerSec(MouseObj.GetMouseType(), true);
		}
		else
		{
			MouseInteraction.Enable(true);
			MouseObj.HoldAnimation(false);
			MouseObj.ChangeAnimation(EMouseAnimation.Mouse_Animation_FloorWalk);
			// Falls straight down from the current X to the StartPosition floor line.
			vGoal = MovingObj.transform.localPosition;
			vGoal.y = StartPosition.y;

			EState = EAIState.Fall;

			// Lifts the electricity debuff applied when the cocoon started.
			GameData.GetInstance().Debuff_ElectricityPerSec(MouseObj.GetMouseType(), false);
			FallEffectObj.Fall(true);
		}
	}

	public void Interaction_Jump(EBuffType eBuffType)
	{
		MouseInteraction.Jump(eBuffType);

		switch(eBuffType)
		{
		case EBuffType.Food:
			// Assignment, not +=, so only the latest jump's target handler runs when the jump
			// ends.
			MouseInteraction.EventMouseInteraction_JumpEnd = Interaction_MoveToFood;
			break;
		case EBuffType.Water:
			MouseInteraction.EventMouseInteraction_JumpEnd = Interaction_MoveToWater;
			break;
		}
	}

	private void Interaction_MoveToFood()
	{
		// When the component is disabled, the walk is planned from StartPosition. Animation and
		// facing are left alone, and the state is kept until OnEnable clears MoveToEat.
		vStart		= enabled ? MovingObj.transform.localPosition : StartPosition;

		// Food targets lie in the left band x -235..-70; water uses the mirrored band 70..235.
		vGoal.x		= Random.Range(-235f, -70f);
		vGoal.y		= Random.Range(-535f, -475f);
		vGoal.z		= 0f;

		if(enabled)
		{
			MouseObj.ChangeAnimation(EMouseAnimation.Mouse_Animation_FloorWalk);
			MovingObj.transform.localRotation = Quaternion.Euler(0f, vGoal.x > vStart.x ? 180f : 0f, 0f);
		}

		EState = EAIState.MoveToEat;
	}

	private void Interaction_MoveToWater()
	{
		vStart		= enabled ? MovingObj.transform.localPosition : StartPosition;
		
		vGoal.x		= Random.Range(70f, 235f);
		vGoal.y		= Random.Range(-535f, -475f);
		vGoal.z		= 0f;

		if(enabled)
		{
			MouseObj.ChangeAnimation(EMouseAnimation.Mouse_Animation_FloorWalk);
			MovingObj.transform.localRotation = Quaternion.Euler(0f, vGoal.x > vStart.x ? 180f : 0f, 0f);
		}
		
		EState = EAIState.MoveToEat;
	}

	void Update ()
	{
		// Runs before the state switch, so an expired play timer can turn this frame's state into
		// Return.
		Check_ReadyToWork();

		switch(EState)
		{
		case EAIState.Ready:
			Update_Ready();
			break;
		case EAIState.Move:
			Update_Move();
			break;
		case EAIState.Eat:
			Update_Eat();
			break;
		case EAIState.Play:
			Update_Play();
			break;
		case EAIState.Sleep:
			Update_Sleep();
			break;
		case EAIState.Return:
			Update_Return();
			break;
		case EAIState.Hold:
			Update_Hold();
			break;
		case EAIState.Fall:
			Update_Fall();
			break;
		// Fear and Cocoon do nothing per frame; they end only through their Interaction_ calls.
		case EAIState.Fear:
			break;
		case EAIState.Cocoon:
			break;
		case EAIState.MoveToEat:
			Update_MoveToEat();
			break;
		case EAIState.Interaction_BG:
			Update_Interaction_BG();
			break;
		default:
			break;
		}
	}

	private void Update_Ready()
	{
		transform.localRotation = Quaternion.identity;

		// Runs every frame while Ready, but Check_ReadyToMove always moves the state to Move on
		// the same frame.
		MovingObj.transform.localPosition = StartPosition;
		MovingObj.transform.localRotation = Quaternion.identity;
		Check_ReadyToMove();
	}

	private void Update_Move()
	{
		if(!Move())
		{
			RandomNextState();
		}
	}

	private void Update_MoveToEat()
	{
		if(!Move())
		{
			// Arriving at the food or water point starts eating for 3..6 seconds.
			Check_Eat();
		}
	}

	private void Update_Eat()
	{
		fDoingTime -= Time.deltaTime;
		if(fDoingTime < 0f)
		{
			RandomNextState();
		}
	}

	private void Update_Play()
	{
		fDoingTime -= Time.deltaTime;
		if(fDoingTime < 0f)
		{
			RandomNextState();
		}
	}

	private void Update_Sleep()
	{
		fDoingTime -= Time.deltaTime;
		if(fDoingTime < 0f)
		{
			RandomNextState();
		}
	}

	private void Update_Return()
	{
		if(!Move())
		{
			// Arrival at StartPosition hands the mouse over to the work state.
			MouseObj.SetMouseState(EMouseBaseState.Mouse_State_Work);
		}
	}

	private void Update_Hold()
	{
		// 600 is above the 250..529 range Move produces, so a held mouse draws on top.
		MovingSprite.depth = 600;
	}

	private void Update_Fall()
	{
		if(!Fall())
		{
			// Landing clears the effect so the next fall starts at FallSpeed again.
			FallEffectObj.Fall(false);
			Check_ReadyToMove();
		}
	}

	private void Update_Interaction_BG()
	{
		bg_InteractionTime -= Time.deltaTime;
		if(bg_InteractionTime < 0f)
		{
			Interaction_BG(false);
		}
	}

	private bool Check_Interaction_BG(Vector3 _vWorld)
	{
		// Queries the background at the drop point. The out value is the hide or act duration, and
		// the returned type picks the branch in Interaction_BG.
		bg_InteractionType = MonoSingleton<UIManager>.instance.BackgroundParent.Interaction_Mouse(_vWorld, out bg_InteractionTime);

		Interaction_BG(true);

		// A duration of zero or less means no background object took the mouse.
		return	bg_InteractionTime > 0f;
	}

	private float bg_InteractionTime;
	private MouseWithBGInteractionType bg_InteractionType;
	private void Interaction_BG(bool _bStart)
	{
		switch(bg_InteractionType)
		{
		case MouseWithBGInteractionType.Hide:
			// _bStart true disables input, and for hide types also the sprite. False restores them
			// and picks the follow-up: roam, fall to the floor line, or for Move just roam.
			MouseInteraction.Enable(!_bStart);
			MovingSprite.enabled = !_bStart;

			if(!_bStart)		Check_ReadyToMove();
			break;
		case MouseWithBGInteractionType.HideAndFall:
			MouseInteraction.Enable(!_bStart);
			MovingSprite.enabled = !_bStart;

			if(!_bStart)
			{
				vGoal = MovingObj.transform.localPosition;
				vGoal.y = StartPosition.y;
				
				EState = EAIState.Fall;
				FallEffectObj.Fall(true);
			}
			break;
		case MouseWithBGInteractionType.FearAndFall:
			MouseInteraction.Enable(!_bStart);
			MouseObj.Fear(_bStart);

			if(!_bStart)
			{
				vGoal = MovingObj.transform.localPosition;
				vGoal.y = StartPosition.y;
				
				EState = EAIState.Fall;
				FallEffectObj.Fall(true);
			}
			break;
		case MouseWithBGInteractionType.Move:
			MouseInteraction.Enable(!_bStart);

			if(!_bStart)		Check_ReadyToMove();
			break;
		default:
			break;
		}
	}

	private bool Fall()
	{
		// IsFall is set just before each fall starts, so falls use 500. FallSpeed applies only
		// when the effect is off.
		float fMoveSpeed = FallEffectObj.IsFall ? 500f : FallSpeed;
		float fValue = Time.deltaTime * fMoveSpeed;
		MovingObj.transform.localPosition += Vector3.down * fValue;

		// The step is not clamped, so the mouse may finish slightly below vGoal.y.
		if(MovingObj.transform.localPosition.y < vGoal.y)
		{
			return false;
		}
		
		return true;
	}

	private bool Move()
	{
		float fMoveSpeed = fWalkSpeed;
		float fValue = Time.deltaTime * fMoveSpeed;
		float fLastValue = Vector3.Distance(vGoal, MovingObj.transform.localPosition);
		// Snaps to the goal when the remaining distance is shorter than one step. At speed 100 and
		// 0.02s per frame the step is 2, so a distance of 1.5 snaps and ends the move.
		if(fLastValue < fValue)
		{
			MovingObj.transform.localPosition = vGoal;
			MovingSprite.depth = -(int)vGoal.y;
			return false;
		}
		
		Vector3 vDir = (vGoal - MovingObj.transform.localPosition).normalized;
		Vector3 vNextPos = MovingObj.transform.localPosition + vDir * fValue;
		MovingObj.transform.localPosition = vNextPos;
		MovingSprite.depth = -(int)vNextPos.y;
		
		return true;
	}

	private void RandomNextState()
	{
		// With all weights at 30 the roll is 0..119: below 30 Move, 30..59 Sleep, 60..89 Eat,
		// 90..119 Play.
		int iRandom = Random.Range(0, MoveLikeValue + SleepLikeValue + EatLikeValue + PlayLikeValue);
		if(iRandom < MoveLikeValue)
		{
			Check_ReadyToMove();
		}
		else if(iRandom < (MoveLikeValue + SleepLikeValue) )
		{
			Check_Sleep();
		}
		else if(iRandom < (MoveLikeValue + SleepLikeValue + EatLikeValue) )
		{
			Check_Eat();
		}
		else
		{
			Check_Play();
		}
	}


	//=========================================================================================
	public void Check_ReadyToWork()
	{
		// Only idle states use up play time; Return, Hold, Fall and the interaction states pause
		// it.
		if(EState == EAIState.Move || EState == EAIState.Eat || EState == EAIState.Sleep || EState == EAIState.Play)
		{
			fPlayTime -= Time.deltaTime;
			if(fPlayTime < 0f)
			{
				Check_ReadyToMove(true);
			}
		}
	}

	private void Check_ReadyToMove(bool bReturn = false)
	{
		vStart = MovingObj.transform.localPosition;

		if(bReturn)
		{
			vGoal = StartPosition;
		}
		else
		{
			vGoal.x		= Random.Range(MinX, MaxX);
			vGoal.y		= Random.Range(MinY, MaxY);
			vGoal.z		= 0f;
		}
		
		MouseObj.ChangeAnimation(EMouseAnimation.Mouse_Animation_FloorWalk);
		// Y rotation 180 when the goal lies to the right, otherwise 0, so the sprite faces its
		// direction of travel.
		MovingObj.transform.localRotation = Quaternion.Euler(0f, vGoal.x > vStart.x ? 180f : 0f, 0f);
		
		EState = bReturn ? EAIState.Return : EAIState.Move;
	}

	private void Check_Eat()
	{
		fDoingTime = Random.Range(3f, 6f);
		MouseObj.ChangeAnimation(EMouseAnimation.Mouse_Animation_Eat);
		EState = EAIState.Eat;
	}

	private void Check_Sleep()
	{
		fDoingTime = Random.Range(3f, 6f);
		MouseObj.ChangeAnimation(EMouseAnimation.Mouse_Animation_Sleep);
		EState = EAIState.Sleep;
	}

	private void Check_Play()
	{
		fDoingTime = Random.Range(3f, 6f);
		MouseObj.ChangeAnimation(EMouseAnimation.Mouse_Animation_Play);
		EState = EAIState.Play;
	}
	

	private void Check_Fall_or_Work()
	{
		Vector3 vPos = MovingObj.transform.localPosition;
		// A drop inside the central ±200 box in local coordinates puts the mouse straight into the
		// work state.
		if((-200f < vPos.x && vPos.x < 200f) && (-200f < vPos.y && vPos.y < 200f))
		{
			FallEffectObj.Fall(false);
			MouseObj.SetMouseState(EMouseBaseState.Mouse_State_Work);
			return;
		}

		if(Check_Interaction_BG(MovingObj.transform.position))
		{
			EState = EAIState.Interaction_BG;
		}
		else
		{
			// Below the floor line it simply walks; above it, it falls down to that line first.
			if(StartPosition.y > vPos.y)
			{
				FallEffectObj.Fall(false);
				Check_ReadyToMove();
			}
			else
			{
				MouseObj.ChangeAnimation(EMouseAnimation.Mouse_Animation_FloorWalk);
				vGoal = vPos;
				vGoal.y = StartPosition.y;
				
				EState = EAIState.Fall;
				FallEffectObj.Fall(true);
			}
		}
	}
	//=========================================================================================
}
