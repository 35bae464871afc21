/*
 * Holds a mouse at a fixed working position, drives its walk, run or special animation from
 * GameData's global animation type, and optionally turns with the wheel. A static Workers count of
 * enabled instances lets each worker, during slow walking, decide on a timer whether to switch
 * back to play.
 */
using UnityEngine;

public class WorkingObject : MonoBehaviour
{
	[SerializeField]
	private int SpriteDepth = 100;
	[SerializeField]
	private bool UpdateWithWheel;
	[SerializeField]
	private float Walk_Slow_FramerateTime = 0.2f;
	[SerializeField]
	private float Walk_Normal_FramerateTime = 0.1f;
	[SerializeField]
	private float Walk_Fast_FramerateTime = 0.05f;
	[SerializeField]
	private float Walk_Fastest_FramerateTime = 0.02f;
	[SerializeField]
	private float Run_FramerateTime = 0.1f;
	[SerializeField]
	private float Run_Fast_FramerateTime = 0.05f;
	[SerializeField]
	private float Special_FramerateTime = 0.1f;

	[SerializeField]
	private Vector3	WorkingPosition;

	protected Mouse MouseObj;
	private GameObject MovingObj;
	private UISprite MovingSprite;
	private UI_MouseInteraction MouseInteraction;

	private bool fear;
	protected EMouseWorkingState eWorkingState;

	/// <summary>
	/// Shared by every instance. It goes up on each enable and down on each disable, so it counts
	/// the workers currently active.
	/// </summary>
	public static int Workers = 0;

	protected float _fWorkTime;
	
	void Awake ()
	{
		MouseObj			= transform.GetComponent<Mouse>();
		MovingObj			= MouseObj.GetMoveObject();
		MovingSprite		= MovingObj.GetComponent<UISprite>();
		MouseInteraction	= MovingObj.GetComponent<UI_MouseInteraction>();
	}

	protected virtual void OnEnable()
	{
		Workers++;

		MovingObj.transform.localPosition = WorkingPosition;
		MovingObj.transform.localRotation = Quaternion.identity;
		MovingSprite.depth = SpriteDepth;

		_fWorkTime = Random.Range(5f, 20f);

		// Unsubscribed in OnDisable so the handler is attached once per enable.
		MouseInteraction.EventMouseInteraction_Drag += Interaction_Drag;
	}

	void OnDisable()
	{
		Workers--;

		MouseInteraction.EventMouseInteraction_Drag -= Interaction_Drag;
	}

	private void Interaction_Drag(bool _bDrag)
	{
		if(!_bDrag)
		{
			// Releasing a drag snaps the mouse back to its work spot, facing and depth.
			MovingObj.transform.localPosition = WorkingPosition;
			MovingObj.transform.localRotation = Quaternion.identity;
			MovingSprite.depth = SpriteDepth;
		}
	}

	public void Interaction_Fear(bool _bFear)
	{
		// While fear is set, Check_Playing's timer is paused.
		fear = _bFear;
		if(_bFear)
		{
			MouseObj.HoldAnimation(true);
		}
		else
		{
			MouseObj.HoldAnimation(false);
		}
	}

	public void Interaction_Jump()
	{
		MouseInteraction.Jump();
	}

	protected virtual void Update ()
	{
		if(MovingObj == null)
		{
			return;
		}

		if(UpdateWithWheel)
		{
			gameObject.transform.localRotation	= GameData.GetInstance().GetWheelQuaternion();
		}

		eWorkingState = GameData.GetInstance().GetAniType();
		switch(eWorkingState)
		{
		case EMouseWorkingState.Mouse_Working_Walk_Slow:
			MouseObj.ChangeAnimation(EMouseAnimation.Mouse_Animation_Walk, Walk_Slow_FramerateTime);
			// Only slow walking lets a worker consider leaving for play.
			Check_Playing();
			break;
		case EMouseWorkingState.Mouse_Working_Walk_Normal:
			MouseObj.ChangeAnimation(EMouseAnimation.Mouse_Animation_Walk, Walk_Normal_FramerateTime);
			break;
		case EMouseWorkingState.Mouse_Working_Walk_Fast:
			MouseObj.ChangeAnimation(EMouseAnimation.Mouse_Animation_Walk, Walk_Fast_FramerateTime);
			break;
		case EMouseWorkingState.Mouse_Working_Walk_Fastest:
			MouseObj.ChangeAnimation(EMouseAnimation.Mouse_Animation_Walk, Walk_Fastest_FramerateTime);
			break;
		case EMouseWorkingState.Mouse_Working_Run:
			MouseObj.ChangeAnimation(EMouseAnimation.Mouse_Animation_Run, Run_FramerateTime);
			break;
		case EMouseWorkingState.Mouse_Working_Run_Fast:
			MouseObj.ChangeAnimation(EMouseAnimation.Mouse_Animation_Run, Run_Fast_FramerateTime);
			break;
		case EMouseWorkingState.Mouse_Working_Special:
			MouseObj.ChangeAnimation(EMouseAnimation.Mouse_Animation_Special, Special_FramerateTime);
			break;
		default:
			break;
		}
	}

	void Check_Playing()
	{
		if(fear)		return;

		_fWorkTime -= Time.deltaTime;
		if(_fWorkTime < 0f)
		{
			int iMouseCount = MonoSingleton<MouseManager>.instance.GetMouseObjCount();
			// Half the mouse count, truncated. With 7 mice it is 3, so a 4th worker switches to
			// play. With 0 or 1 mouse it is 0 and nobody leaves.
			int iMinWorkers = (int)(iMouseCount * 0.5f);
			if(0 == iMinWorkers)
			{

			}
			else if(Workers > iMinWorkers)
			{
				MouseObj.SetMouseState(EMouseBaseState.Mouse_State_Play);
			}
			else if(5 < Workers)
			{
				int iRandom = Random.Range(0, 1000);
				if(iRandom < 200)
				{
					MouseObj.SetMouseState(EMouseBaseState.Mouse_State_Play);
				}
			}

			// The timer is reset whatever the outcome, so the check repeats every 10..25 seconds.
			_fWorkTime = Random.Range(10f, 25f);
		}
	}
}
