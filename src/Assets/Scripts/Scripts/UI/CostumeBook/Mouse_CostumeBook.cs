/*
 * A wandering mouse sprite that picks weighted random activities (walk, sleep, eat, play) and can
 * be dragged by the player. Init sets the mouse type and costume, activates the object and starts
 * the activity cycle. Update then runs the handler for the current EState. Each Check_* method
 * sets the animation, any countdown or target, and the next state. A drag start switches to Hold.
 * On release, Check_Fall_or_Work either keeps the mouse where it is or makes it fall back down to
 * the MaxY line. Drawing depth is set from the negated y position while moving or settling.
 */
using UnityEngine;

public class Mouse_CostumeBook : MonoBehaviour {
    public enum EAIState
    {
        Ready = 0,
        Move,         
        Sleep,
        Eat,
        Play,
        Hold,
        Fall,
        End
    }

    /// <summary>
    /// Vertical band used for spawn positions and walk targets; MaxY is also the line a dropped
    /// mouse falls to.
    /// </summary>
    private const float MinY = -529;
    private const float MaxY = -250;
    /// <summary>
    /// Countdown in seconds for Eat, Sleep and Play, drawn from 3 to 6 by the matching Check_*
    /// method.
    /// </summary>
    private float fDoingTime;
    private float MinX = -300;
    private float MaxX = 300;
    private EAIState EState;
    private Vector3 vStart = Vector3.zero;
    /// <summary>
    /// Target for both Move and Fall; Fall only reads its y.
    /// </summary>
    private Vector3 vGoal = Vector3.zero;
    [SerializeField]
    private float fWalkSpeed = 100;
    [SerializeField]
    private float FallSpeed = 1000;

    /// <summary>
    /// Weights out of 1000 used by RandomNextState; Play takes whatever the other three leave over.
    /// </summary>
    [SerializeField]
    private int MoveLikeValue = 30;
    [SerializeField]
    private int SleepLikeValue = 30;
    [SerializeField]
    private int EatLikeValue = 30;
    [SerializeField]
    private int PlayLikeValue = 30;

    private GameObject MovingObj = null;

    [SerializeField]
    private UI_SpriteAni                    MouseSprite = null;
    [SerializeField]
    private UI_MouseInteraction             MouseInteraction = null;

    private GDE_Mouse_Type m_EMouseType     = GDE_Mouse_Type.GDE_Wheel;
    private bool active                     = false;
    /// <summary>
    /// Set by Init when the mouse type differs from the previous call, so RandomPlayMode re-places
    /// the mouse only then.
    /// </summary>
    private bool bChangeType                = false;
    public bool Active { get { return active; } }

    void Awake()
    {
        if(null == MovingObj)
        {
            MovingObj = MouseSprite.gameObject;
        }

        // The horizontal range scales with the aspect ratio; for example, 1920x1080 gives 0.41665
        // * (1280 / 1080 * 1920) ≈ 948, so x runs from about -948 to 948.
        float fOffsetX = 0.41665f * ((1280f / Screen.height) * Screen.width);
        MinX = -fOffsetX;
        MaxX = fOffsetX;
    }

    public void Init(GDE_Mouse_Type _eMouseType, int _iCostume )
    {
        if (null == MovingObj)
        {
            MovingObj = MouseSprite.gameObject;
        }

        // Compared before m_EMouseType is overwritten; the field starts as GDE_Wheel, so a first
        // Init with that type does not re-place the mouse.
        bChangeType = ( m_EMouseType != _eMouseType);

        m_EMouseType = _eMouseType;
        MouseSprite.Initialize(_eMouseType, _iCostume);
        
        gameObject.SetActive(true);
        active = true;

        RandomPlayMode();
    }

    public void RandomPlayMode()
    {
        if(bChangeType)
        {
            transform.localRotation = Quaternion.identity;
            MovingObj.transform.localPosition = new Vector3(Random.Range(MinX, MaxX), Random.Range(MinY, MaxY), 0);
            // Depth follows the negated y, e.g. y = -400 gives depth 400.
            MouseSprite.ChangeObjectDepth(-(int)MovingObj.transform.localPosition.y);
            bChangeType = false;
        }

        RandomNextState();
    }

    void OnEnable()
    {
        if (null != MouseInteraction)
        {
            MouseInteraction.Enable(true);
            // OnDisable removes this handler again, so repeated enable/disable cycles do not add
            // it twice.
            MouseInteraction.EventMouseInteraction_Drag += Interaction_Drag;
        }
    }

    void OnDisable()
    {
        if (null != MouseInteraction)
        {
            MouseInteraction.Enable(false);
            MouseInteraction.EventMouseInteraction_Drag -= Interaction_Drag;
        }

        active = false;
        gameObject.SetActive(false);
    }

    void Interaction_Drag(bool _bDrag)
    {
        if (_bDrag == true)
        {            
            // In Hold, Update no longer moves the mouse and only pins its depth at 600.
            EState = EAIState.Hold;
        }
        else
        {
            // Drag release decides between settling in place and falling.
            Check_Fall_or_Work();
        }
    }

    public void Interaction_Jump(EBuffType eBuffType)
    {
        MouseInteraction.Jump(eBuffType);
    }

	void Update () {

        switch (EState)
        {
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
            case EAIState.Hold:
                Update_Hold();
                break;
            case EAIState.Fall:
                Update_Fall();
                break;
        }
	}

    void Update_Move()
    {
        if(Move() == false)
        {
            RandomNextState();
        }
    }
    void Update_MoveToEat()
    {
        if(Move() == false)
        {
            Check_Eat();
        }
    }

    void Update_Eat()
    {
        // The countdown only ends when it drops below zero, then a new activity is drawn.
        fDoingTime -= Time.deltaTime;
        if(fDoingTime < 0)
        {
            RandomNextState();
        }
    }
    void Update_Play()
    {
        fDoingTime -= Time.deltaTime;
        if (fDoingTime < 0)
        {
            RandomNextState();
        }
    }
    void Update_Sleep()
    {
        fDoingTime -= Time.deltaTime;
        if (fDoingTime < 0)
        {
            RandomNextState();
        }
    }
    void Update_Hold()
    {
        MouseSprite.ChangeObjectDepth(600);
    }
    void Update_Fall()
    {
        if(Fall() == false)
        {
            Check_ReadyToMove();
        }
    }

    /// <summary>
    /// Moves down by FallSpeed * deltaTime and returns false once y passes below vGoal.y, so the
    /// mouse ends slightly under the target line.
    /// </summary>
    bool Fall()
    {
        float fDistance = Time.deltaTime * FallSpeed;
        MovingObj.transform.localPosition += Vector3.down * fDistance;
        if(MovingObj.transform.localPosition.y < vGoal.y)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Steps toward vGoal by fWalkSpeed * deltaTime and returns false once the remaining distance
    /// is shorter than one step. In that case it snaps exactly onto vGoal.
    /// </summary>
    bool Move()
    {
        float fDistance = Time.deltaTime * fWalkSpeed;
        
        float fLength = Vector3.Distance(vGoal, MovingObj.transform.localPosition);
        if (fLength < fDistance)
        {
            MovingObj.transform.localPosition = vGoal;
            MouseSprite.ChangeObjectDepth(-(int)vGoal.y);
            return false;
        }
        else
        {
            Vector3 vDir = (vGoal - MovingObj.transform.localPosition).normalized;
            Vector3 vResult = MovingObj.transform.localPosition + (vDir * fDistance);
            MovingObj.transform.localPosition = vResult;
            MouseSprite.ChangeObjectDepth(-(int)vResult.y);
        }
        return true;
    }

    /// <summary>
    /// With the default weights of 30, a draw below 30 walks, below 60 sleeps, below 90 eats, and
    /// anything else plays.
    /// </summary>
    void RandomNextState(bool _noMove = false)
    {
        int iValue = Random.Range(0, 1000);
        
        if(_noMove)
        {
            // With _noMove, the walk share is spread over sleep and eat. With weight 30,
            // iSpaceValue = (int)9.9 = 9, so sleep is below 39, eat below 78, otherwise play.
            int iSpaceValue = (int)(MoveLikeValue * 0.33f);

            if(iValue < (iSpaceValue + SleepLikeValue))
            {
                Check_Sleep();
            }
            else if(iValue < (iSpaceValue * 2) + SleepLikeValue + EatLikeValue)
            {
                Check_Eat();
            }
            else
            {
                Check_Play();
            }
            return;
        }

        if (iValue < MoveLikeValue)
        {
            Check_ReadyToMove();
        }
        else if(iValue < MoveLikeValue + SleepLikeValue)
        {
            Check_Sleep();
        }
        else if (iValue < MoveLikeValue + SleepLikeValue + EatLikeValue)
        {
            Check_Eat();
        }
        else
        {
            Check_Play();
        }
    }

    void Check_ReadyToMove(bool bReturn = false)
    {
        vStart = MovingObj.transform.localPosition;                
        vGoal.x = Random.Range(MinX, MaxX);
        vGoal.y = Random.Range(MinY, MaxY);
        vGoal.z = 0;

        MouseSprite.ChangeAniSprite(EMouseAnimation.Mouse_Animation_FloorWalk, 0.2f);        
        // Yaw 180 when the goal lies to the right, 0 otherwise.
        MovingObj.transform.localRotation = Quaternion.Euler(0, (vGoal.x > vStart.x) ? 180 : 0, 0);
        EState = EAIState.Move;
    }

    void Check_Eat()
    {
        fDoingTime = Random.Range(3f, 6f);
        MouseSprite.ChangeAniSprite(EMouseAnimation.Mouse_Animation_Eat, 0.2f);
        EState = EAIState.Eat;
    }

    void Check_Sleep()
    {
        fDoingTime = Random.Range(3f, 6f);
        MouseSprite.ChangeAniSprite(EMouseAnimation.Mouse_Animation_Sleep, 0.2f);
        EState = EAIState.Sleep;
    }

    void Check_Play()
    {
        fDoingTime = Random.Range(3f, 6f);
        MouseSprite.ChangeAniSprite(EMouseAnimation.Mouse_Animation_Play, 0.2f);
        EState = EAIState.Play;
    }

    void Check_Fall_or_Work()
    {
        // A drop below MaxY is already inside the floor band. The mouse stays there and picks an
        // activity other than walking.
        Vector3 vPos = MovingObj.transform.localPosition;
        if (MaxY > vPos.y)
        {
            MovingObj.transform.localPosition = vPos;
            MouseSprite.ChangeObjectDepth(-(int)vPos.y);
            RandomNextState(true);

            return;
        }

        // Above the band, the goal becomes the point straight below on MaxY, and Update_Fall
        // starts a new walk on landing.
        MouseSprite.ChangeAniSprite(EMouseAnimation.Mouse_Animation_FloorWalk, 0.2f);
        vGoal = vPos;
        vGoal.y = MaxY;
        EState = EAIState.Fall;
    }
}
