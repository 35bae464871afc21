/*
 * Replays an Animation clip from time to time while the object is enabled. Each enable puts the
 * animated transform back at StartPos and stops it. After DelaySec it checks every WaitSec seconds
 * and plays AniClipName if nothing is playing. Disabling ends the loop.
 */
using UnityEngine;
using System.Collections;

public class BG_EnvAnimation : MonoBehaviour 
{
    public Vector3 StartPos;
    public string AniClipName;

    [SerializeField] private Animation Ani;
    private WaitForSeconds WaitTime;
    private WaitForSeconds DelayTime;
    public float DelaySec = 0.5f;
    public float WaitSec = 10f;

    void Awake()
    {
        // The waits are built once here and then reused, so changing DelaySec or WaitSec after
        // Awake has no effect.
        if (null == WaitTime)
        {
            WaitTime = new WaitForSeconds(WaitSec);
        }

        if (null == DelayTime)
        {
            DelayTime = new WaitForSeconds(DelaySec);
        }
    }

    void OnEnable()
    {
        Ani.transform.localPosition = StartPos;
        Ani.Stop();
        StartCoroutine(WaitEffect());
    }

    void OnDisable()
    {
        StopAllCoroutines();
    }

    private IEnumerator WaitEffect()
    {
        yield return DelayTime;

        while (true)
        {
            yield return WaitTime;
            if (!Ani.isPlaying)
            {
                Ani.Play(AniClipName);
            }
        }
    }
}
