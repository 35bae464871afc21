/*
 * Plays a fade on its own TweenAlpha. Init fades from 0.01 to 1 over two seconds, then runs the
 * caller's callback and OnChangeEvent. OnChangeEvent fades back to 0.01 over one second and then
 * destroys the object. Every callback is added as one-shot, so each fires once.
 */
using UnityEngine;

public class UI_ChangeScene : MonoBehaviour 
{
    TweenAlpha ChangeTween = null; 

	// Use this for initialization
	void Awake ()
    {
        ChangeTween = this.gameObject.GetComponent<TweenAlpha>();
	}
	
    public	void	Init( EventDelegate.Callback Event )
    {
        if(null == ChangeTween)
        {
            ChangeTween = this.gameObject.GetComponent<TweenAlpha>();
        }
        // The caller's callback is added before OnChangeEvent, so it runs at full alpha, before
        // the fade back starts.
        ChangeTween.AddOnFinished(Event, true);
        ChangeTween.AddOnFinished(OnChangeEvent, true);
        ChangeTween.ResetToBeginning();
        ChangeTween.from = 0.01f;
        ChangeTween.to = 1f;
        ChangeTween.duration = 2f;
        ChangeTween.PlayForward();
    }

    public void OnChangeEvent()
    {
        ChangeTween.AddOnFinished(OnFinishEvent, true);
        ChangeTween.ResetToBeginning();
        ChangeTween.from = 1f;
        ChangeTween.to = 0.01f;
        ChangeTween.duration = 1f;
        ChangeTween.PlayForward();
    }

    public void OnFinishEvent()
    {
        GameObject.Destroy(this.gameObject);
    }

    void OnPress(bool _bPressed)
    {
        // A press re-enables the tween only if it is currently stopped.
        if(_bPressed && ChangeTween.isActiveAndEnabled == false)
        {
            ChangeTween.enabled = true;
        }
    }
}
