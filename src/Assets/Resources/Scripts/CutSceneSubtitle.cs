/*
 * Slides a subtitle box between two heights with a position tween and types text into a label one
 * character at a time. Callers yield Appear, then SubTitle, then Disappear. The click flag set by
 * OnSubtitleClickEvent is shared with SubTitle: a click finishes the typing at once, and a later
 * click ends the final wait. Clicks are ignored while the box is hidden.
 */
using UnityEngine;
using System.Collections;

public class CutSceneSubtitle : MonoBehaviour 
{
    [SerializeField] private TweenPosition tweenPos;
    [SerializeField] private UILabel txt_Label;
    [SerializeField] private GameObject Next;

    public int Height = 162;

    private int max = -640;
    private int min = -802;

    private bool subtitleAppear;

    private bool m_bClick;

    private WaitForSeconds WaitShort = new WaitForSeconds(0.3f);
    private WaitForSeconds WaitChar = new WaitForSeconds(0.05f);

    private void Start()
    {
        Next.SetActive(false);
        // min is derived from Height, so with the defaults it is -640 - 162 = -802, the same as
        // its initial value.
        min = max - Height;
    }

    public IEnumerator Appear()
    {
        subtitleAppear = true;
        tweenPos.enabled = true;
        txt_Label.text = string.Empty;

        tweenPos.from.x = 0f;
        tweenPos.from.y = min;
        tweenPos.from.z = 0f;
        tweenPos.to.x = 0f;
        tweenPos.to.y = max;
        tweenPos.to.z = 0f;
        tweenPos.ResetToBeginning();
        tweenPos.PlayForward();

        // Returns after 0.3 s whatever the tween's own duration is.
        yield return WaitShort;
    }
    public IEnumerator Disappear()
    {
        subtitleAppear = false;

        tweenPos.from.x = 0f;
        tweenPos.from.y = max;
        tweenPos.from.z = 0f;
        tweenPos.to.x = 0f;
        tweenPos.to.y = min;
        tweenPos.to.z = 0f;
        tweenPos.ResetToBeginning();
        tweenPos.PlayForward();

        yield return WaitShort;
    }
    public void OnSubtitleClickEvent()
    {
        if (!subtitleAppear)
            return;

        MonoSingleton<SoundManager>.instance.PlayFx(Sound_Fx.button);
        m_bClick = true;
    }
    public IEnumerator SubTitle(string _strContents)
    {
        string showText = string.Empty;
        m_bClick = false;

        for (int i = 0; i < _strContents.Length; ++i)
        {
            // A click jumps i to the full length, so the whole string shows and the loop ends
            // after this pass. The flag is cleared so the same click does not also end the wait
            // below.
            if (m_bClick)
            {
                i = _strContents.Length;
                showText = _strContents.Substring(0, i);
                m_bClick = false;
            }
            else
            {
                // Using i+1 shows one more character on each pass; for "Hi" the label shows "H",
                // then "Hi".
                showText = _strContents.Substring(0, i+1);
            }

            txt_Label.text = showText;
            yield return WaitChar;
        }

        // Cleared so that a click during the last character's wait does not skip the prompt.
        m_bClick = false;
        Next.SetActive(true);

        while(!m_bClick)
            yield return WaitChar;

        Next.SetActive(false);
    }
}
