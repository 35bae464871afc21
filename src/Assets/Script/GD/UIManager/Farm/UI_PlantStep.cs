/*
 * Fades a pot's step indicator in every time it is enabled, and offers FadeOut and Shake, which
 * replay the TweenAlpha and TweenPosition found on the same GameObject.
 */
using UnityEngine;

/// <summary>
/// 파일명	:  UI_PlantStep.cs
/// 내용		: 프론트 - 농장 내 화분에 마우스 올림
/// </summary>
public class UI_PlantStep : MonoBehaviour 
{
    private TweenAlpha      tweenShow  = null;
    private TweenPosition   tweenShake = null;

    private void OnEnable()
    {
        // The tween is looked up lazily and cached; with no TweenAlpha on the object, nothing
        // fades.
        if( null == tweenShow )
        {
            tweenShow = gameObject.GetComponent<TweenAlpha>();
        }

        if( null != tweenShow )
        {
            tweenShow.ResetToBeginning();
            tweenShow.from = 0.0f;
            tweenShow.to   = 1.0f;
            tweenShow.PlayForward();
        }
    }

    public void FadeOut()
    {
        if( null == tweenShow )
        {
            tweenShow = gameObject.GetComponent<TweenAlpha>();
        }

        if( null != tweenShow )
        {
            tweenShow.ResetToBeginning();
            tweenShow.from = 1.0f;
            tweenShow.to   = 0.0f;
            tweenShow.PlayForward();
        }
    }

    public void Shake()
    {
        if( null == tweenShake )
        {
            tweenShake = gameObject.GetComponent<TweenPosition>();
        }

        if( null != tweenShake )
        {
            // Shake keeps the tween's own from/to values and only restarts it from the beginning.
            tweenShake.ResetToBeginning();
            tweenShake.PlayForward();
        }
    }

} // class UI_PlantStep : MonoBehaviour
