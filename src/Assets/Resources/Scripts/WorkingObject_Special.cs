/*
 * Adds a special animation to a WorkingObject, driven by eWorkingState each frame after the base
 * update. In Mouse_Working_Special it plays StartAnimation, and once the clip length plus 2
 * seconds has counted down it resets the animation and calls MouseObj.SetPlayMode_AfterSpecialAni.
 * In Mouse_Working_Walk_Slow it plays EndAnimation if the special animation was running. OnEnable
 * clears the timer and flag and resets the animated transform.
 */
using UnityEngine;

public class WorkingObject_Special : WorkingObject 
{
    [SerializeField] private Animation SpecialAni;
    [SerializeField] private string StartAnimation;
    [SerializeField] private string EndAnimation;

    private bool bDoingSpecialAni;
    private float fSpecialTime;

    protected override void Update()
    {
        base.Update();

        switch (eWorkingState)
        {
            case EMouseWorkingState.Mouse_Working_Walk_Slow:
                PlaySpecialAni(false);
                break;
            case EMouseWorkingState.Mouse_Working_Special:
                PlaySpecialAni(true);
                break;
            default:
                break;
        }
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        fSpecialTime = 0f;
        bDoingSpecialAni = false;
        SpecialAni.transform.localPosition = Vector3.zero;
        SpecialAni.transform.localRotation = Quaternion.identity;
    }

    private void PlaySpecialAni(bool bStart)
    {
        if (null != SpecialAni)
        {
            if (bStart)
            {
                // The special animation starts only when MouseManager reports at least two mouse
                // objects; with fewer, this frame does nothing.
                if( MonoSingleton<MouseManager>.instance.GetMouseObjCount() < 2)
                {
                    return;
                }

                if (bDoingSpecialAni)
                {
                    fSpecialTime -= Time.deltaTime;
                    // For example, a 3-second clip sets the timer to 5, so the reset runs after
                    // about 5 seconds. The flag stays true, so every later frame in this state
                    // repeats the reset and the handback.
                    if (fSpecialTime < 0f)
                    {
                        SpecialAni.Stop();
                        SpecialAni.transform.localPosition = Vector3.zero;
                        SpecialAni.transform.localScale = Vector3.one;
                        MouseObj.SetPlayMode_AfterSpecialAni();
                    }
                    return;
                }

                bDoingSpecialAni = true;
                SpecialAni.Play(StartAnimation);
                fSpecialTime = SpecialAni.GetClip(StartAnimation).length + 2f;
            }
            else
            {
                if (bDoingSpecialAni)
                {
                    // Leaving the special state adds 2 seconds to the inherited _fWorkTime before
                    // EndAnimation plays.
                    _fWorkTime += 2f;
                    bDoingSpecialAni = false;
                    SpecialAni.Play(EndAnimation);
                }
            }
        }
    }
}
