/*
 * A popup where the player spins a wheel to get a food or water buff with a 1.5x, 2x or 3x
 * multiple. InitDetail reads the buff type from the first parameter, loads the saved buff,
 * restores the wheel angle and labels the ad or no-ad button. The spin moves eState to Start in
 * three ways: an ad reward, a no-ad press, or TutorialStart. Update spins the wheel, and a
 * coroutine then moves it to PrepareSlow. In Slow the code picks a goal and eases the wheel there.
 * Done stores the buff and returns to Restart so the wheel can be spun again.
 */
using System.Collections;
using System;
using UnityEngine;    
    
public class UI_PopUp_Roulette : PopUp
{    
    /// <summary>
    /// The yes, no-ad and close handlers act only in NeedAD and Restart, so input is ignored from
    /// Start through Done.
    /// </summary>
    public enum ERouletteState
    {
        None = 0,
        NeedAD,
        Start,
        PrepareSlow,
        Slow,
        Done,
        Restart,
    }

    [SerializeField]
	GameObject WheelObj = null;

    [SerializeField]
    Roulette_CatAni roulette_Ani = null;

    [SerializeField]
    Roulette_ItemImg roulette_Item = null;

    [SerializeField]
    UILabel txtAbility = null;
    [SerializeField]
    UILabel txtRemainTime = null;

    [SerializeField]
    UISprite imgAbil = null;

    [SerializeField]
    TweenScale[] AbliTweens = null;
    
    [SerializeField]
    public PopUp_Btn btnNoAD_Yes = null;

	/// <summary>
	/// Goal angle saved with the buff, so a later open restores the wheel to where it stopped.
	/// </summary>
	float m_fAngle = 0f;
    float fCurZAngle = 0f;
    float fGoalZAngle = 0f;
    /// <summary>
    /// Start angle for easing, placed 120 degrees before the goal and wrapped into 0 to 360.
    /// </summary>
    float fSlowZAngle = 0f;

    /// <summary>
    /// Multiple chosen by GetGoalZAngle and stored by AddBuff.
    /// </summary>
    float m_fMultiple = 1f;
    ERouletteState eState = ERouletteState.NeedAD;
    EBuffType eBuffType = EBuffType.Food;

    /// <summary>
    /// One shared one-second wait, reused by every TimeChecker pass.
    /// </summary>
    static WaitForSeconds WaitTime = new WaitForSeconds(1.0f);
    BuffData BuffData = new BuffData();
    /// <summary>
    /// Set once a buff is stored in this open, so closing then triggers the mouse jump and
    /// electricity refresh.
    /// </summary>
    bool bAddBuff = false;
    /// <summary>
    /// Picks one of three no-buff messages and stays fixed for this open.
    /// </summary>
    int iRandom;
    /// <summary>
    /// Set by TutorialStart. It forces a 3x result and applies the buff to both food and water.
    /// OnEvent_No clears it.
    /// </summary>
    bool force = false;

    
    protected override void InitDetail(params int[] _params)
    {
        // The first-time bowl event shows its subtitle once and is then saved as seen.
        if (GameData.GetInstance().NeedEvent(EEvent.bowl))
        {
            MonoSingleton<GameManager>.instance.SubtitleEvent(EventSubtitle.EventOther.Bowl, GameData.GetInstance().ForceTutorialBuff);
            GameData.GetInstance().SaveEventInfo(EEvent.bowl);
        }
        
        m_type = PopUpType.Roulette;

        base.InitDetail();

        // Integer Range excludes 3, so this is 0, 1 or 2.
        iRandom = UnityEngine.Random.Range(0, 3);

        // With no parameters the buff type keeps its earlier value, Food by default.
        if (0 < _params.Length)
        {
            eBuffType = (EBuffType)_params[0];
        }
        m_fAngle = 0f;
        m_fMultiple = 1f;

        roulette_Item.Init_ItemImg(eBuffType == EBuffType.Food);

        imgAbil.spriteName = (eBuffType == EBuffType.Food)? "Icon_Clock":"Icon_finger";

        BuffData = GameData.GetInstance().BuffInfo.GetBuffInfo(eBuffType);
        DateTime time = MonoSingleton<TimeManager>.instance.GetRealTime;
        // A buff that has not expired opens the popup in Restart, so the yes button reads as a
        // regive.
        if (time < BuffData.EndTime)
        {
            eState = ERouletteState.Restart;
        }
        ShowAbility();
        ShowRemainTime();

        // Shows the wheel stopped where the saved buff landed.
        WheelObj.transform.localRotation = Quaternion.Euler(0, 0, BuffData.Angle);
        bAddBuff = false;

        btnNo.SetLocalizeString("Close");

        // Both branches set up the same buttons. They differ only in the label: give or regive.
        if (eState == ERouletteState.Restart)
        {
            if (MonoSingleton<GameManager>.instance.NoBanner)
            {
                btnNoAD_Yes.btnEvent = OnEvent_NoAD_Yes;
                btnNoAD_Yes.gameObject.SetActive(true);
                btnYes.gameObject.SetActive(false);

                if (eBuffType == EBuffType.Food)
                {
                    btnNoAD_Yes.SetLocalizeString("NoAD_Give_Food");
                }
                else
                {
                    btnNoAD_Yes.SetLocalizeString("NoAD_Give_Water");
                }
            }
            else
            {
                btnNoAD_Yes.gameObject.SetActive(false);
                btnYes.gameObject.SetActive(true);

                if (eBuffType == EBuffType.Food)
                {
                    btnYes.SetLocalizeString("Regive_Food");
                }
                else
                {
                    btnYes.SetLocalizeString("Regive_Water");
                }
            }
        }
        else
        {
            if (MonoSingleton<GameManager>.instance.NoBanner)
            {
                btnNoAD_Yes.btnEvent = OnEvent_NoAD_Yes;

                btnNoAD_Yes.gameObject.SetActive(true);
                btnYes.gameObject.SetActive(false);
                if (eBuffType == EBuffType.Food)
                {
                    btnNoAD_Yes.SetLocalizeString("NoAD_Give_Food");
                }
                else
                {
                    btnNoAD_Yes.SetLocalizeString("NoAD_Give_Water");
                }
            }
            else
            {
                btnNoAD_Yes.gameObject.SetActive(false);
                btnYes.gameObject.SetActive(true);
                if (eBuffType == EBuffType.Food)
                {
                    btnYes.SetLocalizeString("Give_Food");
                }
                else
                {
                    btnYes.SetLocalizeString("Give_Water");
                }
            }
        }
    }

    void OnEnable()
    {
        // Starts the once-a-second countdown refresh whenever the popup is enabled. OnDisable
        // stops it.
        StartCoroutine(TimeChecker());
    }

    void OnDisable()
    {
        StopAllCoroutines();
    }

    /// <summary>
    /// Refreshes by starting a new copy of itself after each one-second wait. The chain runs until
    /// StopAllCoroutines ends it.
    /// </summary>
    IEnumerator TimeChecker()
    {
        ShowRemainTime();

        yield return WaitTime;

        StartCoroutine(TimeChecker());
    }

    void ShowAbility()
    {
        if (null != txtAbility)
        {
            DateTime time = MonoSingleton<TimeManager>.instance.GetRealTime;
            if (time < BuffData.EndTime)
            {
                // Multiples above 1.5, that is 2 and 3, get extra space after the x.
                if (1.5f < BuffData.Multiple)
                {
                    txtAbility.text = string.Format("x  {0}", BuffData.Multiple);
                }
                else
                {
                    txtAbility.text = string.Format("x{0}", BuffData.Multiple);
                }

            }
            else
            {
                txtAbility.text = string.Format("x 1");
            }
        }
    }

    void ShowRemainTime()
    {
        if (null != txtRemainTime)
        {
            TimeSpan time = GameData.GetInstance().BuffInfo.GetRemainTime(eBuffType);
			// After the buff runs out, one of the three random no-food or no-water lines replaces
			// the countdown.
			if (0 < time.TotalSeconds)
            {
                txtRemainTime.text = string.Format(Localization.Get("RemainingTime"), time.Hours, time.Minutes, time.Seconds);
            }
            else if (eBuffType == EBuffType.Food)
            {
                txtRemainTime.text = Localization.Get(string.Format("NoFood_{0}", iRandom));
            }
            else
            {
                txtRemainTime.text = Localization.Get(string.Format("NoWater_{0}", iRandom));
            }

        }
    }

    void ChangeState(ERouletteState _eState)
    {
        switch (_eState)
        {
            case ERouletteState.NeedAD:
                break;
            // Hides every button so the popup cannot be closed or spun again mid-spin.
            case ERouletteState.Start:
                roulette_Ani.ChangeCanFace(true);
                eState = ERouletteState.Start;
                StartCoroutine(StartRoulette());
                btnNoAD_Yes.gameObject.SetActive(false);
                btnYes.gameObject.SetActive(false);
                btnNo.gameObject.SetActive(false);
                MonoSingleton<SoundManager>.instance.PlayFx(Sound_Fx.roulette_wheel);
                break;
            case ERouletteState.PrepareSlow:
                eState = ERouletteState.PrepareSlow;
                break;
            case ERouletteState.Slow:
                // Example: a goal of 50 gives a slow angle of -70, which wraps to 290. The wheel
                // jumps to 290 and then eases 120 degrees forward onto 50.
                fGoalZAngle = GetGoalZAngle();
                m_fAngle = fGoalZAngle;
                fSlowZAngle = fGoalZAngle - 120.0f;
                if (fSlowZAngle < 0f)
                {
                    fSlowZAngle += 360.0f;
                }

                WheelObj.transform.localRotation = Quaternion.Euler(0, 0, fSlowZAngle);
                MonoSingleton<SoundManager>.instance.PlayFx(Sound_Fx.roulette_stop);
                eState = ERouletteState.Slow;
                break;
            case ERouletteState.Done:
                // Snaps to the exact goal, since easing stops just short of it.
                WheelObj.transform.localRotation = Quaternion.Euler(0, 0, fGoalZAngle);
                roulette_Ani.ChangeCanFace(false);
                MonoSingleton<SoundManager>.instance.PlayFx(Sound_Fx.roulette_cat_appear);
                eState = ERouletteState.Done;
                // AddBuff runs before the buttons come back, so the stored buff and the labels are
                // updated first.
                AddBuff();

                for(int i = 0; i < AbliTweens.Length; i++)
                {
                    AbliTweens[i].ResetToBeginning();
                    AbliTweens[i].PlayForward();
                }

                // Moves straight on to Restart so that yes and close accept input again.
                eState = ERouletteState.Restart;
                if (MonoSingleton<GameManager>.instance.NoBanner)
                {
                    btnNoAD_Yes.btnEvent = OnEvent_NoAD_Yes;

                    btnNoAD_Yes.gameObject.SetActive(true);
                    btnNo.gameObject.SetActive(true);
                    btnYes.gameObject.SetActive(false);

                    if (eBuffType == EBuffType.Food)
                    {
                        btnNoAD_Yes.SetLocalizeString("NoAD_Give_Food");
                    }
                    else
                    {
                        btnNoAD_Yes.SetLocalizeString("NoAD_Give_Water");
                    }
                }
                else
                {
                    btnNoAD_Yes.gameObject.SetActive(false);
                    if (eBuffType == EBuffType.Food)
                    {
                        btnYes.SetLocalizeString("Regive_Food");
                    }
                    else
                    {
                        btnYes.SetLocalizeString("Regive_Water");
                    }
                    btnYes.gameObject.SetActive(true);
                    btnNo.gameObject.SetActive(true);
                }
                break;
            case ERouletteState.Restart:
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// A normal buff lasts DefaultBuffTime minutes plus a bonus of DefaultBuffTime × Bowl_Buff /
    /// 1000. Example: 60 minutes with Bowl_Buff 100 gives 60 + 6 = 66 minutes.
    /// </summary>
    void AddBuff()
    {
        DateTime time = MonoSingleton<TimeManager>.instance.GetRealTime;

        double dBonusTime_MinValue = GameData.GetInstance().constant_DefaultBuffTime * MonoSingleton<MouseManager>.instance.Bowl_Buff * 0.001f;
        time = time.AddMinutes(GameData.GetInstance().constant_DefaultBuffTime + dBonusTime_MinValue);
        // The tutorial spin uses TutorialBuffTime instead. It writes the same buff to food and
        // water and refreshes both electricity rates at once.
        if (force)
        {
            DateTime time2 = MonoSingleton<TimeManager>.instance.GetRealTime;
            time2 = time2.AddMinutes(GameData.GetInstance().constant_TutorialBuffTime);
            GameData.GetInstance().BuffInfo.UpdateBuff(EBuffType.Food, time2, m_fMultiple, m_fAngle);
            GameData.GetInstance().BuffInfo.UpdateBuff(EBuffType.Water, time2, m_fMultiple, m_fAngle);
            GameData.OnEventChangeElectricity_Per_Sec();
            GameData.OnEventChangeElectricity_Per_Tap();

            // The local copy is updated too, so ShowAbility shows the new multiple right away.
            BuffData.StartTime = MonoSingleton<TimeManager>.instance.GetRealTime;
            BuffData.EndTime = time2;
            BuffData.Angle = m_fAngle;
            BuffData.Multiple = m_fMultiple;
        }
        else
        {
            GameData.GetInstance().BuffInfo.UpdateBuff(eBuffType, time, m_fMultiple, m_fAngle);

            BuffData.StartTime = MonoSingleton<TimeManager>.instance.GetRealTime;
            BuffData.EndTime = time;
            BuffData.Angle = m_fAngle;
            BuffData.Multiple = m_fMultiple;
        }

        ShowAbility();
        ShowRemainTime();

        bAddBuff = true;
        // Has the bowl manager recheck food at once rather than wait for its own check.
        MonoSingleton<UIManager>.instance.BowlManager.ForceFoodChecker();
    }

    void Update()
    {
        if(null != WheelObj)
        {
            switch(eState)
            {
                case ERouletteState.NeedAD:
                    break;
                case ERouletteState.Start:
                    fCurZAngle = WheelObj.transform.localRotation.eulerAngles.z;
                    // Spins at 720 degrees a second, two turns each second. The angle is read back
                    // from the transform each frame.
                    fCurZAngle += 720.0f * Time.deltaTime;

                    WheelObj.transform.localRotation = Quaternion.Euler(0, 0, fCurZAngle);
                    break;
                case ERouletteState.PrepareSlow:
                    // PrepareSlow lasts a single frame; the goal is picked and the wheel set up
                    // for easing here.
                    ChangeState(ERouletteState.Slow);
                    break;
                case ERouletteState.Slow:
                    fCurZAngle = WheelObj.transform.localRotation.eulerAngles.z;
                    // Each frame covers 10% of the remaining rotation, so the wheel slows as it
                    // nears the goal.
                    Quaternion quat = Quaternion.Slerp(Quaternion.Euler(0, 0, fCurZAngle), Quaternion.Euler(0, 0, fGoalZAngle), 0.1f);
                    WheelObj.transform.localRotation = quat;
                    float fCheckValue = fGoalZAngle - fCurZAngle;
                    // Done fires once the raw 0 to 360 readings put the wheel under half a degree
                    // short of the goal.
                    if(0f < fCheckValue && fCheckValue < 0.5f)
                    {
                        ChangeState(ERouletteState.Done);
                    }                    
                    break;
                case ERouletteState.Done:
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// The no-ad path skips the ad request and starts the spin directly.
    /// </summary>
    public void OnEvent_NoAD_Yes()
    {
        switch(eState)
        {
            case ERouletteState.Restart:
            case ERouletteState.NeedAD:
                if (GameData.GetInstance().NeedEvent(EEvent.bowl))
                {
                    GameData.GetInstance().SaveEventInfo(EEvent.bowl);
                }
                ADResult(true);
                break;
        }
    }

    protected override void OnEvent_Yes()
    {
        switch (eState)
        {
            case ERouletteState.Restart:
            case ERouletteState.NeedAD:
                if(GameData.GetInstance().NeedEvent(EEvent.bowl))
                {
                    GameData.GetInstance().SaveEventInfo(EEvent.bowl);
                }
                // ADResult is the callback; only a true reward starts the spin.
                MonoSingleton<GameManager>.instance.RequestAD(ADResult);
                break;
        }
    }

    public override void OnEvent_No()
    {
        switch(eState)
        {
            case ERouletteState.Restart:
            case ERouletteState.NeedAD:
                break;
            default:
                return;
        }

        force = false;
        base.OnEvent_No();
        // After a buff is stored, closing also makes the mice jump and refreshes the electricity
        // rate for that buff type.
        if(bAddBuff)
        {
            MonoSingleton<MouseManager>.instance.TryMouseJump(eBuffType);
            switch(eBuffType)
            {
                case EBuffType.Food:
                    GameData.OnEventChangeElectricity_Per_Sec();
                    break;
                case EBuffType.Water:
                    GameData.OnEventChangeElectricity_Per_Tap();
                    break;
            }
        }
        End();
    }

    public void ADResult(bool _bReward)
    {
        if(_bReward)
        {            
            ChangeState(ERouletteState.Start);
        }
    }

    /// <summary>
    /// Sets force before starting, so GetGoalZAngle and AddBuff take the tutorial path. It also
    /// skips the state check the buttons use.
    /// </summary>
    public void TutorialStart()
    {
        force = true;
        ChangeState(ERouletteState.Start);
    }

    /// <summary>
    /// The spin runs for about three seconds: two seconds at full speed after the hand hides, then
    /// the slow clip plays for one more second before PrepareSlow.
    /// </summary>
    IEnumerator StartRoulette()
    {
        roulette_Ani.HideCanHand();

        yield return new WaitForSeconds(2.0f);

        roulette_Ani.PlayAnimation();

        yield return new WaitForSeconds(1.0f);
        
        ChangeState(ERouletteState.PrepareSlow);
    }

    /// <summary>
    /// Draws an integer from 0 to 340, or 0 to 24 when forced, and maps it to a stop angle while
    /// setting m_fMultiple. 0 to 24 gives 3x, 25 to 181 gives 2x, and 182 to 340 gives 1.5x. Each
    /// band is offset by a constant onto its own angle range. Forced spins always land in the 3x
    /// band.
    /// </summary>
    float GetGoalZAngle()
    {
        float fRandomGoalAngle = force ? UnityEngine.Random.Range(0, 25) : UnityEngine.Random.Range(0, 341);
        float fGoalAngle = 0f;
        if (fRandomGoalAngle < 25f)
        {
            m_fMultiple = 3f;

            // Example: 10 gives 10 + 360 - 15 = 355, and 20 gives 20 - 15 = 5. Values up to 15 map
            // to 345 to 360, and higher ones map to 1 to 9.
            fGoalAngle = (360f < fRandomGoalAngle + 360f - 15f) ? fRandomGoalAngle - 15f : fRandomGoalAngle + 360f - 15f;

            return fGoalAngle;
        }

        if (fRandomGoalAngle < 182f)
        {
            m_fMultiple = 2f;
            
            if (fRandomGoalAngle < 63f)
            {
                // 25 to 62 lands on 305 to 342.
                fGoalAngle = fRandomGoalAngle + 280f;
                return fGoalAngle;
            }
            
            if (fRandomGoalAngle < 105f)
            {
                // 63 to 104 lands on 225 to 266.
                fGoalAngle = fRandomGoalAngle + 162f;
                return fGoalAngle;
            }


            if (fRandomGoalAngle < 128f)
            {
                // 105 to 127 keep their own value.
                fGoalAngle = fRandomGoalAngle + 0f;
                return fGoalAngle;
            }
            
            // 128 to 181 land on 12 to 65.
            fGoalAngle = fRandomGoalAngle - 116f;
            return fGoalAngle;
        }

        m_fMultiple = 1.5f;

        if (fRandomGoalAngle < 215f)
        {
            // 182 to 214 land on 269 to 301.
            fGoalAngle = fRandomGoalAngle + 87f;
            return fGoalAngle;
        }

        if (fRandomGoalAngle < 307f)
        {
            // 215 to 306 land on 130 to 221.
            fGoalAngle = fRandomGoalAngle - 85f;
            return fGoalAngle;
        }

        // 307 to 340 land on 68 to 101.
        fGoalAngle = fRandomGoalAngle - 239f;
        return fGoalAngle;
    }
}
