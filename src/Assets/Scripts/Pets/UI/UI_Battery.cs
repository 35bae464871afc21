/*
 * Each frame, sets the lamp line light from the animation state in GameData: slow and normal
 * walking turn it off, faster walking and running hand it to its alpha tween, and the special
 * state keeps it fully lit.
 */
using UnityEngine;

public class UI_Battery : MonoBehaviour
{
    [SerializeField]
    UISprite Battery_Gauge;
    [SerializeField]
    UILabel Battery_Percent;
    [SerializeField]
    UITexture Lamp_Light;
    [SerializeField]
    UITexture Lamp_LineLight;
    [SerializeField]
    TweenAlpha Lamp_LineLightTween;

    void Start ()
    {
    }    
    
    void Update()
    {
        // Update does nothing until both the gauge and the percent label are assigned.
        if (Battery_Gauge == null || Battery_Percent == null)
            return;

        // States not listed here leave the lamp as it was.
        switch (GameData.GetInstance().GetAniType())
        {
            case EMouseWorkingState.Mouse_Working_Walk_Slow:
            case EMouseWorkingState.Mouse_Working_Walk_Normal:
                Lamp_LineLight.alpha = 0f;
                Lamp_LineLightTween.enabled = false;
                break;

            case EMouseWorkingState.Mouse_Working_Walk_Fast:
            case EMouseWorkingState.Mouse_Working_Walk_Fastest:
            case EMouseWorkingState.Mouse_Working_Run:
            case EMouseWorkingState.Mouse_Working_Run_Fast:
                // The tween is only enabled here, not reset, so it resumes from where it stopped.
                Lamp_LineLightTween.enabled = true;
                break;

            case EMouseWorkingState.Mouse_Working_Special:
                Lamp_LineLight.alpha = 1f;
                Lamp_LineLightTween.enabled = false;
                break;
        }
    }

    void OnClick()
    {
        Sell();
    }

    void Sell()
    {
    }
}
