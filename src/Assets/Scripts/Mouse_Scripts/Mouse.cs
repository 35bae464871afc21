/*
 * Front object for one mouse character. It holds a sprite-animation child and two behaviour
 * components, WorkingObject and PlayingObject, and SetMouseState enables one while disabling the
 * other for the Play and Work states. Callers use it to switch modes, start play routines and
 * relay fear, cocoon and jump interactions to the component for the current state. The sprite
 * child is the part that moves, so position and animation calls act on it. The components are
 * cached in Awake and fetched again where they are still null.
 */
using UnityEngine;

public class Mouse : MonoBehaviour
{
    [SerializeField]
    private UI_SpriteAni AnimObj;
    private WorkingObject _WorkingComponent = null;
    private PlayingObject _PlayingComponent = null;

    private TweenPosition Tween_Pos;
    /// <summary>
    /// Target of the fear shake: 10 units along x.
    /// </summary>
    private Vector3 TweenPos = new Vector3(10.0f, 0.0f, 0.0f);


    /// <summary>
    /// Starts as Work, so SetMouseState(Work) returns at once and leaves the component flags alone
    /// until another state is requested.
    /// </summary>
    private EMouseBaseState _EState = EMouseBaseState.Mouse_State_Work;

    private GDE_Mouse_Type m_EMouseType = GDE_Mouse_Type.GDE_Mouse_Tui;

    void Awake()
    {
        _WorkingComponent = transform.GetComponent<WorkingObject>();
        _PlayingComponent = transform.GetComponent<PlayingObject>();

        // Includes inactive children; it may be null, which FearMouseAni checks.
        Tween_Pos = transform.GetComponentInChildren<TweenPosition>(true);
    }

    public GDE_Mouse_Type GetMouseType()
    {
        return m_EMouseType;
    }

    public GameObject GetMoveObject()
    {
        return AnimObj.gameObject;
    }

    // SpriteAni Init
    public void InitMouseSprite(GDE_Mouse_Type eType, int iCostume)
    {
        m_EMouseType = eType;
        AnimObj.Initialize(eType, iCostume);
    }

    public void SetRandomPlayMode()
    {
        // The state change runs first, so the playing component is enabled before its routine
        // starts.
        SetMouseState(EMouseBaseState.Mouse_State_Play);
        if (null == _PlayingComponent)
            _PlayingComponent = transform.GetComponent<PlayingObject>();
        _PlayingComponent.RandomPlayMode();
    }

    public void SetPlayMode_AfterSpecialAni()
    {
        SetMouseState(EMouseBaseState.Mouse_State_Play);
        if (null == _PlayingComponent)
            _PlayingComponent = transform.GetComponent<PlayingObject>();
        _PlayingComponent.StartPlayMode_SpecialPos();
    }

    public void SetMouseState(EMouseBaseState eState)
    {
        if (_EState == eState)
            return;

        if (null == _WorkingComponent)
            _WorkingComponent = transform.GetComponent<WorkingObject>();
        if (null == _PlayingComponent)
            _PlayingComponent = transform.GetComponent<PlayingObject>();

        _EState = eState;
        // Any other state value is stored without toggling either component.
        switch (_EState)
        {
            case EMouseBaseState.Mouse_State_Play:
                {
                    _WorkingComponent.enabled = false;
                    _PlayingComponent.enabled = true;
                }
                break;

            case EMouseBaseState.Mouse_State_Work:
                {
                    _WorkingComponent.enabled = true;
                    _PlayingComponent.enabled = false;
                }
                break;
        }
    }

    public EMouseBaseState GetMouseBaseState()
    {
        return _EState;
    }

    public bool CanBeHunted()
    {
        // Outside Play a mouse can never be hunted.
        if (_EState == EMouseBaseState.Mouse_State_Play)
            return _PlayingComponent.CanBeHunted();
        else
            return false;
    }

    public Vector2 GetMousePos()
    {
        // Converts the child's local position to Vector2, dropping z.
        return AnimObj.transform.localPosition;
    }

    public void ChangeAnimation(EMouseAnimation EAniType, float fFrameTime = 0.2f)
    {
        AnimObj.ChangeAniSprite(EAniType, fFrameTime);
    }

    public void HoldAnimation(bool _bHold)
    {
        AnimObj.HoldAnimation(_bHold);
    }

    public void Fear(bool _bFear)
    {
        switch (_EState)
        {
            case EMouseBaseState.Mouse_State_Play:
                _PlayingComponent.Interaction_Fear(_bFear);
                break;

            case EMouseBaseState.Mouse_State_Work:
                _WorkingComponent.Interaction_Fear(_bFear);
                break;
        }

        // The shake runs in every state, after the component call.
        FearMouseAni(_bFear);
    }

    public void FearMouseAni(bool _bFear)
    {
        if (null != Tween_Pos)
        {
            if (true == _bFear)
            {
                Tween_Pos.to = TweenPos;
                Tween_Pos.duration = 0.1f;
                Tween_Pos.delay = 0.0f;
                // PingPong repeats the 0.1 s move between the tween's from value and TweenPos
                // until Fear(false) sets Once, after which it no longer repeats.
                Tween_Pos.style = UITweener.Style.PingPong;
                Tween_Pos.ResetToBeginning();
                Tween_Pos.PlayForward();
            }
            else
            {
                Tween_Pos.style = UITweener.Style.Once;
            }
        }
    }

    public void Cocoon(bool _bCocoon)
    {
        EMouseBaseState eState = GetMouseBaseState();
        switch (eState)
        {
            // The cocoon is forwarded only in Play, while the shake below runs in any state.
            case EMouseBaseState.Mouse_State_Play:
                _PlayingComponent.Interaction_Cocoon(_bCocoon);
                break;
        }

        FearMouseAni(_bCocoon);
    }

    public void Jump(EBuffType eBuffType)
    {
        // Goes to the playing component without a state check.
        _PlayingComponent.Interaction_Jump(eBuffType);
    }

    public void Appear(bool _bAppear)
    {
        // Hides or shows only the sprite child; this object and its components stay active.
        AnimObj.gameObject.SetActive(_bAppear);
    }

    public void ForceChangePos(Vector3 vWorld)
    {
        AnimObj.transform.position = vWorld;
    }
}
