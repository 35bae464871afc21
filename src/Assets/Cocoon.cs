/*
 * Counts presses on this object, replaying its scale tween and a sound on each press, and raises
 * EventCocoon on every press after the fifth. Start must run first, or the tween is skipped.
 */
using UnityEngine;
    
public class Cocoon : MonoBehaviour
{    
    public System.Action EventCocoon = null;

    private TweenScale ClickTween = null;

    int iTouch = 0;

    // Use this for initialization
    void Start()
    {
        ClickTween = gameObject.GetComponent<TweenScale>();
    }

    void OnPress(bool _bPressed)
    {
        if(_bPressed)
        {
            iTouch++;
            MonoSingleton<SoundManager>.instance.PlayFx(Sound_Fx.spank_spider);
            if(null != ClickTween)
            {                
                ClickTween.ResetToBeginning();
                ClickTween.PlayForward();
            }
            // The count is never reset, so the event fires on the sixth press and again on every
            // later press.
            if(5 < iTouch)
            {
                if(EventCocoon != null)
                {
                    EventCocoon();
                }
            }
        }
    }
}
