/*
 * Plays the farm screen's top-area effects. CreateEffect takes a UI_BezierCurve from a pool, moves
 * two marker objects onto anchor points chosen by the effect type, and passes their local
 * positions to the curve's Init; a curve is reused once it reports itself inactive. StepUpEffect
 * runs a two-phase fade: the step-up image and the background fade in, OnEvent fades them out when
 * the first tween finishes, and OnFinishEvent hides both and clears m_bStart, which OnDisable
 * checks to clean up a sequence that was cut short.
 */
using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// 파일명	:  UI_FarmEffect.cs
/// 내용		: 프론트 - 농장 상단 이펙트 코드
/// </summary>
/// 
public class UI_FarmEffect : MonoBehaviour 
{
    /// <summary>
    /// Marker objects that are moved onto the anchors before each effect; only their resulting
    /// localPosition values reach the curve.
    /// </summary>
    public GameObject        StartPosObj      = null;
    public GameObject        GoalPosObj       = null;

    [SerializeField]
    private GameObject       TopSproutPos     = null;
    [SerializeField]
    private GameObject       TopPooPos        = null;
    [SerializeField]
    private GameObject       TopSunSeedPos    = null;
    [SerializeField]
    private GameObject       PotPos           = null;
    [SerializeField]
    private GameObject       FlowerPos        = null;

    [SerializeField]
    private UI_BezierCurve   MoveEffectPrefab = null;
    [SerializeField]
    private TweenAlpha       StepUpEffectObj  = null;
    [SerializeField]
    private TweenAlpha       BGTweenObj       = null;

    /// <summary>
    /// Holds every curve this component has instantiated; the list only grows, and entries are
    /// handed out again when inactive.
    /// </summary>
    private List<UI_BezierCurve> EffectPool = new List<UI_BezierCurve>();

    /// <summary>
    /// True from StepUpEffect until OnFinishEvent, so OnDisable knows whether the fade objects are
    /// still shown.
    /// </summary>
    private bool m_bStart = false;


    // 이펙트 타입
    public void CreateEffect( EFarmEffect _eType )
    {
        UI_BezierCurve pool = GetPoolData();

        switch( _eType )
        {
            case EFarmEffect.Water:
            {
                // Water starts and ends on the pot, so start and goal are the same point.
                StartPosObj.transform.position = PotPos.transform.position;
                GoalPosObj.transform.position  = PotPos.transform.position;

                // Setting the world position and then reading localPosition converts each anchor
                // into the markers' parent space before Init.
                pool.Init( _eType, StartPosObj.transform.localPosition, GoalPosObj.transform.localPosition );
                break;
            }
            case EFarmEffect.Poo:
            {
                // Poo travels from the top poo icon down to the pot.
                StartPosObj.transform.position = TopPooPos.transform.position;
                GoalPosObj.transform.position  = PotPos.transform.position;

                pool.Init( _eType, StartPosObj.transform.localPosition, GoalPosObj.transform.localPosition );
                break;
            }
            case EFarmEffect.Seed:
            {
                // Seed runs the other way, from the flower up to the top sunflower seed icon.
                StartPosObj.transform.position = FlowerPos.transform.position;
                GoalPosObj.transform.position  = TopSunSeedPos.transform.position;

                pool.Init( _eType, StartPosObj.transform.localPosition, GoalPosObj.transform.localPosition );
                break;
            }
            case EFarmEffect.Sprout:
            {
                StartPosObj.transform.position = TopSproutPos.transform.position;
                GoalPosObj.transform.position  = PotPos.transform.position;

                pool.Init( _eType, StartPosObj.transform.localPosition, GoalPosObj.transform.localPosition );
                break;
            }
        }
    }

    private UI_BezierCurve GetPoolData()
    {
        // Linear scan; the first curve whose Active is false is returned.
        for( int i = 0; i < EffectPool.Count; ++i )
        {
            if( !EffectPool[i].Active )
            {
                return EffectPool[i];
            }
        }

        UI_BezierCurve newData = Instantiate( MoveEffectPrefab );
        // Assigning transform.parent keeps the world transform, so the scale is reset to one
        // afterwards to fit this object's local space.
        newData.transform.parent = this.transform;
        newData.transform.localScale = Vector3.one;
        EffectPool.Add( newData );

        return newData;
    }


    // 파종 이펙트
    public void StepUpEffect( EventDelegate.Callback Event )
    {
        BGTweenObj.gameObject.SetActive( true );
        StepUpEffectObj.gameObject.SetActive( true );

        // OnEvent is added before the caller's callback, so the fade-out is started before Event
        // runs when the fade-in finishes.
        StepUpEffectObj.AddOnFinished( OnEvent, true );
        StepUpEffectObj.AddOnFinished( Event,   true );

        StepUpEffectObj.ResetToBeginning();
        StepUpEffectObj.from = 0.0f;
        StepUpEffectObj.to   = 1.0f;
        StepUpEffectObj.PlayForward();

        m_bStart = true;

        if( null != BGTweenObj )
        {
            BGTweenObj.ResetToBeginning();
            BGTweenObj.from = 0.0f;
            // The background only fades up to 0.35 alpha, dimming the screen behind the step-up
            // image.
            BGTweenObj.to   = 0.35f;
            BGTweenObj.PlayForward();
        }
    }

    /// <summary>
    /// Second phase: reverses both fades (1 to 0 and 0.35 to 0) and registers OnFinishEvent for the
    /// end of the step-up fade-out.
    /// </summary>
    public void OnEvent()
    {
        StepUpEffectObj.AddOnFinished( OnFinishEvent, true );

        StepUpEffectObj.ResetToBeginning();
        StepUpEffectObj.from = 1.0f;
        StepUpEffectObj.to   = 0.0f;
        StepUpEffectObj.PlayForward();

        if( null != BGTweenObj )
        {
            BGTweenObj.ResetToBeginning();
            BGTweenObj.from = 0.35f;
            BGTweenObj.to   = 0.0f;
            BGTweenObj.PlayForward();
        }
    }

    public void OnFinishEvent()
    {
        m_bStart = false;

        StepUpEffectObj.gameObject.SetActive( false );
        BGTweenObj.gameObject.SetActive( false );
    }

    /// <summary>
    /// Disabling mid-sequence would leave the half-faded objects active, so they are hidden here if
    /// a sequence was running.
    /// </summary>
    private void OnDisable()
    {
        if( m_bStart )
        {
            OnFinishEvent();
        }
    }

} // class UI_FarmEffect : MonoBehaviour
