/*
 * Runs a spider through a per-frame state machine. SetStart walks it to -IdleX, and Idle then
 * patrols between -IdleX and IdleX, asking UIManager for a cocoon each time the hunting time
 * passes. SetHunt walks to the target's x, drops to 50 above the target, and climbs back to y 0
 * while feeding the strand length to UI_SpiderCocoon, then returns to Idle. Six presses or
 * NoDebuff switch Idle to End, which runs to AppearX at RunVelocity and ends in None. The sprite
 * alternates two textures every 0.3 seconds in any active state.
 */
using UnityEngine;

public class UI_SpiderObject : MonoBehaviour {

	[SerializeField] UITexture img_Spider;

	[SerializeField] Texture[] StandTextures;
	[SerializeField] Texture[] DownTextures;

	int TEXTURE_MAX		= 2;

	float Velocity		= 155.0f;
	float RunVelocity	= 400.0f;

	[SerializeField] float AppearX; // 나타날 위치
	[SerializeField] float IdleX;   // IDLE에 있을 위치

	[SerializeField] GameObject TargetPosObj;

	float fAniTime;
	int iTextureID;

	float GoalX;
	float GoalY;

	[SerializeField] TweenScale ClickTween;


	void Start() {

		// Overwrites the serialized IdleX with a fraction of the UI width measured against a 1280
		// reference height. For example, on 1920x1080 the width is about 2275.6 and IdleX about
		// 979.7.
		IdleX = 0.43055f * ( 1280.0f / Screen.height * Screen.width );

	}

	public enum ESpiderHuntingState
	{
		None = 0,
		Start,
		Idle,
		Move_Target_X,
		Move_DownToTarget,
		Move_UptoWeb,
		End
	}

	ESpiderHuntingState eState;

	int Click;

	Mouse		 TargetObj;
	UI_SpiderCocoon		CocoonObj;

	public ESpiderHuntingState GetState()
	{
		return eState;
	}

	public bool CanHunting()
	{
		return ( ESpiderHuntingState.Idle == eState );
	}
	public bool CanDestroy()
	{
		return( ESpiderHuntingState.None == eState );
	}

	/// <summary>
	/// A call in None starts the spider but still returns false. Only Idle returns true.
	/// </summary>
	public bool CanStart()
	{
		if( ESpiderHuntingState.None == eState )
		{
			SetStart();
		}
		else if ( ESpiderHuntingState.Idle == eState )
		{
			return true;
		}

		return false;
	}

	public void SetStart()
	{
		if(ESpiderHuntingState.None != eState )
		{
			return;
		}

		Click	= 0;
		GoalX	= -IdleX;

		eState	= ESpiderHuntingState.Start;
	}
	public void SetEnd()
	{
		if ( ESpiderHuntingState.Idle != eState )
		{
			return;
		}

		GoalX	= AppearX;
		eState	= ESpiderHuntingState.End;

		MonoSingleton<UIManager>.instance.TryCreateLuckBag ( this.transform.position );
	}


	public void SetHunt( Mouse _Target, UI_SpiderCocoon _Cocoon )
	{
		if( ESpiderHuntingState.Idle != eState )
		{
			return;
		}

		TargetObj	    = _Target;
		CocoonObj		= _Cocoon;

		// Moving TargetPosObj onto the target in world space and reading its localPosition
		// converts the target's position into the space this spider moves in.
		TargetPosObj.transform.position	= TargetObj.GetMoveObject ().transform.position;

		GoalX		    = TargetPosObj.transform.localPosition.x;
		CocoonObj.transform.localPosition	= new Vector3( GoalX, 0 );

		eState		    = ESpiderHuntingState.Move_Target_X;
		CocoonObj.SetHuntTarget( TargetObj );
	}

	void OnPress( bool _bPressed )
	{
		// Only press-down counts toward the six presses that end Idle.
		if( true == _bPressed )
		{
			MonoSingleton<SoundManager>.instance.PlayFx ( Sound_Fx.spank_spider );
			Click ++;

			if( null != ClickTween )
			{
				ClickTween.ResetToBeginning ();
				ClickTween.PlayForward ();
			}
		}

	}

	void Update() {

		switch( eState )
		{
		case ESpiderHuntingState.Start:			Update_Start();			break;
		case ESpiderHuntingState.Idle:			Update_Idle();			break;
		case ESpiderHuntingState.Move_Target_X:	Update_MoveTargetX();	break;
		case ESpiderHuntingState.Move_DownToTarget:	Update_MoveTargetY();	break;
		case ESpiderHuntingState.Move_UptoWeb:	Update_MoveWebY();		break;
		case ESpiderHuntingState.End:			Update_End();			break;
		case ESpiderHuntingState.None:			return;
		}

		// None returns early, so the animation timer only runs while the spider is active.
		fAniTime += Time.deltaTime;

		if( 0.3f < fAniTime )
		{
			fAniTime = 0;
			ChangeTexture();
		}

	}
	void ChangeTexture()
	{
		// The texture index cycles 0 and 1, so both texture arrays need at least TEXTURE_MAX
		// entries.
		iTextureID ++;

		if( TEXTURE_MAX <= iTextureID )
		{
			iTextureID = 0;
		}

		switch( eState )
		{
		case ESpiderHuntingState.Start:
		case ESpiderHuntingState.Idle:
		case ESpiderHuntingState.Move_Target_X:
		case ESpiderHuntingState.End:
			img_Spider.mainTexture = StandTextures[ iTextureID ];
			break;

		case ESpiderHuntingState.Move_DownToTarget:
		case ESpiderHuntingState.Move_UptoWeb:
			img_Spider.mainTexture = DownTextures[ iTextureID ];
			break;

		}

		img_Spider.MakePixelPerfect ();

	}

	void Update_Start()
	{
		bool _bRight	= true;

		if ( true == SpiderXMoveProcess ( out _bRight ) )		
		{
			GoalX	= IdleX;
			eState	= ESpiderHuntingState.Idle;
		}
	}
	void Update_Idle()
	{
		if( 5 < Click || MonoSingleton<GameManager>.instance.NoDebuff)
		{
			SetEnd();
			return;
		}

		bool _bRight	= true;

		// On reaching one edge, the goal flips to the other edge. Arriving moving right sets the
		// goal to -IdleX.
		if ( true == SpiderXMoveProcess ( out _bRight ) )		
		{
			if( true == _bRight )
			{
				GoalX	= -IdleX;
			}
			else
			{
				GoalX	= IdleX;
			}
		}
		// The timer only accumulates during Idle, and it is not cleared when a hunt starts.
		Check_Hunting ();
	}
	float fHuntingTime;
	void Check_Hunting()
	{
		fHuntingTime += Time.deltaTime;

		if( GameData.GetInstance ().constant_SpiderHuntingTime < fHuntingTime )
		{
			fHuntingTime = 0;

			MonoSingleton<UIManager>.instance.TrySpiderCocoon ();
		}

	}
	void Update_MoveTargetX()
	{
		bool _bRight	= true;

		if ( true == SpiderXMoveProcess ( out _bRight ) )	
		{
			MonoSingleton<SoundManager>.instance.PlayFx ( Sound_Fx.spider_catch );
			eState		= ESpiderHuntingState.Move_DownToTarget;

			if( null != TargetPosObj )
			{
				// If TargetPosObj is null, GoalY keeps its previous value.
				GoalY	= TargetPosObj.transform.localPosition.y + 50;
			}
		}
	}
	void Update_MoveTargetY()
	{
		// Losing the target mid-hunt drops the spider straight back to Idle.
		if( null == TargetObj )
		{
			eState		= ESpiderHuntingState.Idle;
			return;
		}

		bool _bDown	= true;

		if ( true == SpiderYMoveProcess ( out _bDown ) )
		{
			MonoSingleton<SoundManager>.instance.PlayFx ( Sound_Fx.mouse_bitten );
			eState	    = ESpiderHuntingState.Move_UptoWeb;
			GoalY		= 0;
		}
	}
	void Update_MoveWebY()
	{
		if( null == TargetObj )
		{
			eState		= ESpiderHuntingState.Idle;
			return;
		}

		bool _bDown	= false;

		if ( true == SpiderYMoveProcess ( out _bDown ) )	
		{
			// TargetObj and CocoonObj stay assigned after the climb ends.
			eState = ESpiderHuntingState.Idle;
		}
	}
	void Update_End()
	{
		bool _bRight	= true;
		
		if ( true == SpiderXMoveProcess ( out _bRight ) )	
		{
			eState = ESpiderHuntingState.None;
		}

	}
	bool SpiderXMoveProcess( out bool _Right )
	{
	
		// At 60 frames a second, a step is about 2.6 units (155/60), or about 6.7 units while
		// running in End.
		Vector3 MovePos = Vector3.right*(((ESpiderHuntingState.End == eState)? RunVelocity:Velocity)*Time.deltaTime);

		Vector3 CharacterPos = transform.localPosition;
		// When x already equals GoalX, the else branch takes one step left and reports arrival.
		// Arrival can overshoot the goal by up to one step, and the overshoot is not corrected.
		if( CharacterPos.x < GoalX )
		{
			_Right	= true;
			transform.localPosition	= CharacterPos + MovePos;
			transform.localRotation = Quaternion.identity;
			
			if( GoalX <= transform.localPosition.x)
			{
				return true;
			}
		}
		else
		{
			_Right	= false;
			transform.localPosition	= CharacterPos - MovePos;
			// Rotating 180 degrees about Y mirrors the sprite to face left.
			transform.localRotation = Quaternion.AngleAxis ( 180, Vector3.up );

			if( transform.localPosition.x <= GoalX)
			{
				return true;
			}
		}

		return false;
	}
	bool SpiderYMoveProcess( out bool _Down )
	{
		
		// Vertical moves always use Velocity, even in End.
		Vector3 MovePos = Vector3.up*(Velocity*Time.deltaTime);
		
	
		Vector3 CharacterPos = transform.localPosition;
		if( CharacterPos.y < GoalY )
		{
			_Down	= true;
			transform.localPosition	= CharacterPos + MovePos;
			transform.localRotation = Quaternion.identity;

			if( null != CocoonObj )
			{
			 	// The strand length is the negated local y truncated to int. For example, y -237.6
			 	// gives 237.
			 	CocoonObj.UpWeb( (int)(-transform.localPosition.y) );
			}
			
			if( GoalY <= transform.localPosition.y)
			{
				return true;
			}
		}
		else
		{
			_Down	= false;
			transform.localPosition	= CharacterPos - MovePos;
			transform.localRotation = Quaternion.identity;

			if( null != CocoonObj )
			{
				CocoonObj.DownWeb( (int)(-transform.localPosition.y) );
			}

			if( transform.localPosition.y <= GoalY)
			{
				return true;
			}
		}

		return false;
	}

}
