/*
 * Drives one pot button on the farm screen. Init sets the icon, label and bubble for the pot's
 * state, and a coroutine started on enable re-checks the plant once a second: at step 1 it shows
 * at once whether water or manure is needed, and at steps 2 to 4 it shows a countdown until the
 * buffed growth time has passed, then the same water or manure prompt. Pressing the button raises
 * FarmManager.OnEventSelectPot with PotNum. Until Init supplies a PlantData the coroutine does
 * nothing.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 파일명	:  UI_PotMenu.cs
/// 내용		: 프론트 - 농장 플레이 상황시 메뉴 타입
/// </summary>
public class UI_PotMenu : MonoBehaviour
{
    /// <summary>
    /// Index passed to FarmManager.OnEventSelectPot so the listener knows which pot was pressed.
    /// </summary>
    public int          PotNum = 0;

    [SerializeField]
    private UISprite    img_BG     = null;
    [SerializeField]
    private UISprite    img_Icon   = null;
    [SerializeField]
    private UILabel     lab_Main   = null;
    
    [SerializeField]
    private UISprite    img_Bubble = null;

    /// <summary>
    /// Static, so all pot buttons share the same highlight tint used by Select.
    /// </summary>
    private static Color SelectBG_Color = new Color( 1.0f, 0.984f, 0.462f );

    public void Select( bool _bSelect )
    {
        img_BG.color = _bSelect ? SelectBG_Color : Color.white;
    }

    private void OnPress( bool _bPressed )
    {
        // Only the press-down edge counts, and the static event may have no listeners, hence the
        // null check.
        if( _bPressed && null != FarmManager.OnEventSelectPot)
        {
            FarmManager.OnEventSelectPot( PotNum );
        }
    }

    private PlantData m_PlantData = null;
    /// <summary>
    /// Shared by all instances and reused every loop, so the polling does not create a new wait
    /// object each second.
    /// </summary>
    private static WaitForSeconds WaitOneSec = new WaitForSeconds( 1.0f );

    private void OnEnable()
    {
        // Unity stops an object's coroutines when it is deactivated, so each enable starts one
        // fresh polling loop.
        StartCoroutine( PlantUpdate() );
    }

    private void Disable()
    {
        StopAllCoroutines();
    }


    private IEnumerator PlantUpdate()
    {
        // Steps other than 1 to 4 are not handled here, so the text Init set for them (Plant,
        // Harvest) stays as it is.
        while( true )
        {
            if( null != m_PlantData )
            {
                switch( m_PlantData.Step )
                {
                    case EPlantStep.Step_1:
                    {
                        CheckNeeds( GameData.GetInstance().constant_Farm_Step1_WaterCount );
                        break;
                    }
                    case EPlantStep.Step_2:
                    {
                        // Growth time is StepHour × (1 − BG_Buff/1000) hours after StepUpTime; for
                        // example StepHour 10 and BG_Buff 200 gives 10 − 2 = 8 hours.
                        if( m_PlantData.StepUpTime.AddHours( GameData.GetInstance().constant_Farm_Step2_Hour - (m_PlantData.BG_Buff * 0.001f * GameData.GetInstance().constant_Farm_Step2_Hour) ) < MonoSingleton<TimeManager>.instance.GetRealTime )
                        {
                            // Water thresholds are cumulative: step 2 needs the step 1 and step 2
                            // counts together, e.g. 3 + 2 = 5 waterings in total.
                            CheckNeeds( GameData.GetInstance().constant_Farm_Step1_WaterCount + GameData.GetInstance().constant_Farm_Step2_WaterCount );
                        }
                        else
                        {
                            // Same due time as the check above, minus the current time from
                            // TimeManager, shown as hh:mm:ss with the bubble hidden while waiting.
                            System.TimeSpan lastTimeSpan = m_PlantData.StepUpTime.AddHours( GameData.GetInstance().constant_Farm_Step2_Hour - (m_PlantData.BG_Buff * 0.001f * GameData.GetInstance().constant_Farm_Step2_Hour) ).Subtract( MonoSingleton<TimeManager>.instance.GetRealTime );
                            lab_Main.text = string.Format( "{0:d2}:{1:d2}:{2:d2}", lastTimeSpan.Hours, lastTimeSpan.Minutes, lastTimeSpan.Seconds );
                            img_Bubble.gameObject.SetActive( false );
                        }
                        break;
                    }
                    case EPlantStep.Step_3:
                    {
                        if( m_PlantData.StepUpTime.AddHours( GameData.GetInstance().constant_Farm_Step3_Hour - (m_PlantData.BG_Buff * 0.001f * GameData.GetInstance().constant_Farm_Step3_Hour) ) < MonoSingleton<TimeManager>.instance.GetRealTime )
                        {
                            // Step 3 adds the step 3 water count to the first two.
                            CheckNeeds( GameData.GetInstance().constant_Farm_Step1_WaterCount + GameData.GetInstance().constant_Farm_Step2_WaterCount + GameData.GetInstance().constant_Farm_Step3_WaterCount );
                        }
                        else
                        {
                            System.TimeSpan lastTimeSpan = m_PlantData.StepUpTime.AddHours( GameData.GetInstance().constant_Farm_Step3_Hour - (m_PlantData.BG_Buff * 0.001f * GameData.GetInstance().constant_Farm_Step3_Hour) ).Subtract( MonoSingleton<TimeManager>.instance.GetRealTime );
                            lab_Main.text = string.Format( "{0:d2}:{1:d2}:{2:d2}", lastTimeSpan.Hours, lastTimeSpan.Minutes, lastTimeSpan.Seconds );
                            img_Bubble.gameObject.SetActive( false );
                        }
                        break;
                    }
                    case EPlantStep.Step_4:
                    {
                        if( m_PlantData.StepUpTime.AddHours( GameData.GetInstance().constant_Farm_Step4_Hour - (m_PlantData.BG_Buff * 0.001f * GameData.GetInstance().constant_Farm_Step4_Hour) ) < MonoSingleton<TimeManager>.instance.GetRealTime )
                        {
                            // Step 4 compares WaterCount against the sum of all four step counts.
                            CheckNeeds( GameData.GetInstance().constant_Farm_Step1_WaterCount + GameData.GetInstance().constant_Farm_Step2_WaterCount + GameData.GetInstance().constant_Farm_Step3_WaterCount + GameData.GetInstance().constant_Farm_Step4_WaterCount );
                        }
                        else
                        {
                            System.TimeSpan lastTimeSpan = m_PlantData.StepUpTime.AddHours( GameData.GetInstance().constant_Farm_Step4_Hour - (m_PlantData.BG_Buff * 0.001f * GameData.GetInstance().constant_Farm_Step4_Hour) ).Subtract( MonoSingleton<TimeManager>.instance.GetRealTime );
                            lab_Main.text = string.Format( "{0:d2}:{1:d2}:{2:d2}", lastTimeSpan.Hours, lastTimeSpan.Minutes, lastTimeSpan.Seconds );
                            img_Bubble.gameObject.SetActive( false );
                        }
                        break;
                    }
                }
            }

            yield return WaitOneSec;
        }
    }
    
    /// <summary>
    /// Sets the visuals that do not depend on time; for steps 1 to 4 the label is left for the
    /// coroutine, which fills it within a second.
    /// </summary>
    public void Init( PlantData data )
    {
        m_PlantData = data;

        // A slot without a pot offers a purchase and shows no bubble, whatever its step.
        if( !data.HasPot )
        {
            img_Icon.spriteName = "FarmUI_Flower01";
            img_Icon.MakePixelPerfect();

            lab_Main.text = Localization.Get( "Buy" );

            img_Bubble.gameObject.SetActive( false );
        }
        else
        {
            switch( data.Step )
            {
                case EPlantStep.Step_0_NeedSeed:
                {
                    img_Icon.spriteName = "FarmUI_Flower01";
                    img_Icon.MakePixelPerfect();

                    // An empty pot asks for planting and shows a sprout bubble.
                    lab_Main.text = Localization.Get( "Plant" );

                    img_Bubble.gameObject.SetActive( true );
                    img_Bubble.spriteName = "Icon_SunflowerSprout";
                    img_Bubble.MakePixelPerfect();

                    break;
                }

                case EPlantStep.Step_1:
                {
                    img_Icon.spriteName = "FarmUI_Flower02";
                    img_Icon.MakePixelPerfect();

                    img_Bubble.gameObject.SetActive( true );
                    // Step 1 shows the water bubble right away; its label text comes from the
                    // coroutine.
                    img_Bubble.spriteName = "BgAcc_0";
                    img_Bubble.MakePixelPerfect();

                    break;
                }
                
                case EPlantStep.Step_2:
                {
                    img_Icon.spriteName = "FarmUI_Flower02";
                    img_Icon.MakePixelPerfect();

                    img_Bubble.gameObject.SetActive( false );

                    break;
                }
                case EPlantStep.Step_3:
                {
                    img_Icon.spriteName = "FarmUI_Flower03";
                    img_Icon.MakePixelPerfect();

                    img_Bubble.gameObject.SetActive( false );

                    break;
                }
                case EPlantStep.Step_4:
                {
                    img_Icon.spriteName = "FarmUI_Flower04";
                    img_Icon.MakePixelPerfect();

                    img_Bubble.gameObject.SetActive( false );

                    break;
                }
                
                case EPlantStep.Step_5:
                {
                    img_Icon.spriteName = "FarmUI_Flower05";
                    img_Icon.MakePixelPerfect();

                    // A fully grown plant shows Harvest, with no bubble.
                    lab_Main.text = Localization.Get( "Harvest" );

                    img_Bubble.gameObject.SetActive( false );

                    break;
                }
            }
        }
    }

    private void CheckNeeds( int _iWaterCount )
    {
        // WaterCount below the cumulative threshold means water is still missing; once it reaches
        // the threshold, manure is asked for instead. With a threshold of 5, a count of 4 shows
        // GiveWater and 5 shows GivePoo.
        if( m_PlantData.WaterCount < _iWaterCount )
        {
            NeedWater();
        }
        else
        {
            NeedManure();
        }
    }

    private void NeedWater()
    {
        lab_Main.text = Localization.Get( "GiveWater" );

        img_Bubble.gameObject.SetActive( true );
        img_Bubble.spriteName = "BgAcc_0";
        img_Bubble.MakePixelPerfect();
    }

    private void NeedManure()
    {
        lab_Main.text = Localization.Get( "GivePoo" );

        img_Bubble.gameObject.SetActive( true );
        // The manure bubble uses the same costume-based poo icon as the farm's notice box.
        img_Bubble.spriteName = string.Format( "Icon_Poo_{0}", MonoSingleton<UIManager>.instance.PooManager.Costume );
        img_Bubble.MakePixelPerfect();
    }
} // class UI_PotMenu : MonoBehaviour
