/*
 * Toggles a day/night alpha tween every 180 seconds while enabled. Entering night restarts the
 * tween and plays it forward, and leaving night plays it in reverse.
 */
using UnityEngine;
using System.Collections;

public class BG_EnvEffect : MonoBehaviour
{
   

    [SerializeField] private TweenAlpha Effect;

    WaitForSeconds WaitTime = new WaitForSeconds(180f);
    private bool Night = false;

    void OnEnable()
    {
        StartCoroutine(WaitEffect());
    }

    void OnDisable()
    {
        // Snaps the tween to the end that matches Night, 1 or 0, so disabling mid-fade leaves no
        // partial alpha.
        Effect.value = Night ? 1f : 0f;
        Effect.StopAllCoroutines();
        StopAllCoroutines();
    }


    private IEnumerator WaitEffect()
    {
        while (true)
        {
            yield return WaitTime;

            if (!Night)
            {
                Night = !Night;
                Effect.ResetToBeginning();
                Effect.PlayForward();
            }
            else
            {
                Night = !Night;
                Effect.PlayReverse();
            }
        }
    }
}
