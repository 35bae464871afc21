/*
 * Runs the wheel screen. Taps raise a click count. Each Update_Cycle call turns that count into
 * speed, rotates the wheel, and sets the wheel sound and the animation speed. It also runs timers
 * that ask UIManager to spawn a cat and a spider. After a tap the speed holds for one second and
 * then fades to zero. Fever pins the count at 35 for ten seconds. While the first-meeting subtitle
 * runs, taps and updates are ignored.
 */
using UnityEngine;

public  class   UI_Cycle : MonoBehaviour
{
    [SerializeField]
    GameObject Wheel;
    
    /// <summary>
    /// Taps since the wheel last stopped; speed is this count times _fClickSpeed.
    /// </summary>
    private int _iClickCount = 0;
    /// <summary>
    /// Count left partway through a fade; the next tap resumes from it.
    /// </summary>
    private int _iClickCalValue = 0;
    
    float _fCurRot_Z = 0f;

    [SerializeField]
    float _fMoveSpeed = 1f;
    [SerializeField]
    float _fClickSpeed = 1f;
    const float NORMAL_SPEED = 1f;

    bool bReduction = false;
    float fReductionTime = 0f;

    float fWaitTime_Cat = 0f;
    float fWaitTime_Spider = 0f;

    bool m_bEvent = false;

    bool bFever = false;
    float fFeverTime = 0f;
    [SerializeField]
    GameObject FeverEffect; 

    
    
    /// <summary>
    /// Counts toward the next cat attempt only once the cat tutorial event is done and no cat is
    /// present. The timer restarts at each attempt.
    /// </summary>
    void Check_Cat()
    {
        if (GameData.GetInstance().NeedEvent(EEvent.Tutorial_Cat_Appear))
            return;
        if (MonoSingleton<UIManager>.instance.IsCatBothring())
            return;

        fWaitTime_Cat += Time.deltaTime;

        if (GameData.GetInstance().constant_CetShowTime < fWaitTime_Cat)
        {
            fWaitTime_Cat = 0f;
            MonoSingleton<UIManager>.instance.TryCreatCatBothering();
        }
    }

    void Check_Spider()
    {
        if (GameData.GetInstance().NeedEvent(EEvent.Tutorial_Spider_Appear))
            return;

        if (MonoSingleton<UIManager>.instance.IsSpiderBothring())
            return;

        fWaitTime_Spider += Time.deltaTime;

        if (GameData.GetInstance().constant_SpiderShowTime < fWaitTime_Spider)
        {
            fWaitTime_Spider = 0f;
            MonoSingleton<UIManager>.instance.TryCreateSpiderBothering();
        }
    }

    void Start()
    {
		MonoSingleton<SoundManager>.instance.SoundWheel(0f);

        // The subtitle runs once: the event is saved right away, and m_bEvent blocks input until
        // EvnetFinished.
        if (GameData.GetInstance().NeedEvent(EEvent.meet_Tui))
        {
            m_bEvent = true;

            MonoSingleton<GameManager>.instance.SubtitleEvent(GDE_Mouse_Type.GDE_Mouse_Tui, EvnetFinished);

            GameData.GetInstance().SaveEventInfo(EEvent.meet_Tui);
        }
    }

    void EvnetFinished()
    {
        m_bEvent = false;

        Mouse mouse = MonoSingleton<MouseManager>.instance.GetMouseObj(GDE_Mouse_Type.GDE_Mouse_Tui);
        if (null != mouse)
            mouse.HoldAnimation(false);
    }

    public void Update_Cycle()
    {
        if (m_bEvent)
            return;

        UpdateFever();
        PlayWheelAni();

        Check_Cat();
        Check_Spider();
    }

    public void StartFeverTime()
    {
        MonoSingleton<SoundManager>.instance.PlayFx(Sound_Fx.gacha_new);

        bFever = true;
        fFeverTime = 0f;
        if (null != FeverEffect)
            FeverEffect.SetActive(true);

        MonoSingleton<MouseManager>.instance.SetFever(true);
    }

    private void UpdateFever()
    {
        if (bFever)
        {
            fFeverTime += Time.deltaTime;
            // Pinning the count and clearing bReduction keeps full speed with no fade during
            // fever. When fever ends, the fade timer restarts.
            _iClickCount = 35;
            bReduction = false;
            if (10f < fFeverTime)
            {
                if (null != FeverEffect)
                    FeverEffect.SetActive(false);
                bFever = false;
                fFeverTime = 0;
                ResetReduceTime();
                MonoSingleton<MouseManager>.instance.SetFever(false);
            }
        }
    }

    private void PlayWheelAni()
    {
        if( Wheel != null )
        {            
            float fCurSpeed = 0f;
            fCurSpeed = CalAddSpeed();

            // Volume grows with speed and caps at 1 from a speed of about 33.3, e.g. 20 taps at
            // click speed 1 give 0.6.
            MonoSingleton<SoundManager>.instance.SoundWheel(Mathf.Clamp(fCurSpeed * 0.03f, 0f, 1f));
            
            GameData.GetInstance().ChangeAniSpeed(fCurSpeed);
            MonoSingleton<UIManager>.instance.TryLampLuman(fCurSpeed);

            // _fMoveSpeed is added on top, so the wheel still turns at a zero count. The angle is
            // wrapped to stay below 360.
            _fCurRot_Z += fCurSpeed + _fMoveSpeed;
            _fCurRot_Z = _fCurRot_Z % 360f;

            GameData.GetInstance().SetWheelQuaternion(_fCurRot_Z);

            Wheel.transform.localRotation = GameData.GetInstance().GetWheelQuaternion();
        }
    }
    /// <summary>
    /// Example with click speed 1 and 20 taps: the fade lasts 5 s. Speed stays 20 for the first
    /// second. At 2.5 s it is 20·(1−0.5)=10 and _iClickCalValue is 10. After 5 s the counts and
    /// speed reset to 0.
    /// </summary>
    private float CalAddSpeed()
    {
        float addWheelRotate = 0f; 

        addWheelRotate = _iClickCount * _fClickSpeed;
        
        if (bReduction)
        {                
            fReductionTime += Time.deltaTime;

            float fReducTime = 1f;
            // More than 15 taps fade over 5 seconds, otherwise over 3 seconds.
            if(_iClickCount > 15 )
            {
                fReducTime = 5f;
            }
            else
            {
                fReducTime = 3f;
            }
            
            if (fReductionTime > 1f)
            {
                if (fReductionTime > fReducTime)
                {
                    bReduction = false;
                    _iClickCount = 0;
                    _iClickCalValue = 0;
                    addWheelRotate = 0f;
                }
                else
                {
                    float fCalCount = 1f - ( fReductionTime / fReducTime);
                    _iClickCalValue = (int)(_iClickCount *  fCalCount); // 안정성 체크 per tab 값 변경 들어와도 대응할 수 있도록.
                    addWheelRotate =  fCalCount * addWheelRotate;
                }
            }
        }

        return addWheelRotate;
    }

    void OnPress(bool _bPressed)
    {
        if (m_bEvent)
            return;

        if (!_bPressed)
            return;

        // A tap during a fade continues from the reduced count, e.g. 20 faded to 10 becomes 11.
        if (_iClickCalValue != 0)
        {
            _iClickCount = _iClickCalValue;
            _iClickCalValue = 0;
        }
        
        _iClickCount++;
        // Each tap restarts the one-second hold before the fade.
        ResetReduceTime();
        
        GameData.GetInstance().Charging_ElectricityPerTep();

        // The touch is converted with the main camera for the floating charge text and the
        // background touch reaction.
        Vector3 vScreenPos = Camera.main.ScreenToWorldPoint(UICamera.GetTouch(UICamera.currentTouchID).pos);
        MonoSingleton<UIManager>.instance.TryCreateStringEffect(GameData.GetInstance().GetString_ChargePerTep(false), vScreenPos, 100f);               
        MonoSingleton<UIManager>.instance.BackgroundParent.Interaction_Touch(vScreenPos);
    }

    private void ResetReduceTime()
    {
        bReduction = true;
        fReductionTime = 0f;
    }
}
