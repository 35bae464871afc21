/*
 * Shows the back button and stores one callback. A click plays the button sound and runs that
 * callback once.
 */
using UnityEngine;
using System;

public class UI_BackBtn : MonoBehaviour
{
    System.Action eventBackBtn;
    WindowType eWinBackType;

    // Active /////////////////////////////////////////////////////////
    public void SetActive(bool bActive)
    {
        gameObject.SetActive(bActive);
    }

    public void SetBackInfo(System.Action _Callback)
    {
        SetActive(true);

        eventBackBtn = _Callback;
    }

    // Event //////////////////////////////////////////////////////////
    public void OnBtnClick()
    {
        MonoSingleton<SoundManager>.instance.PlayFx(Sound_Fx.button);

        if (eventBackBtn != null)
        {
            eventBackBtn();
            // The callback is cleared after it runs, so later clicks only play the sound until
            // SetBackInfo is called again.
            eventBackBtn = null;
        }
    }
}
