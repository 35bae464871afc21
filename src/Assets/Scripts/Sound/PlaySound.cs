/*
 * Wraps one AudioSource so a caller can play a clip and check IsUse to see if this source is still
 * busy; a non-looping clip frees it after its length has passed.
 */
using UnityEngine;
using System.Collections;

public class PlaySound : MonoBehaviour {

    public AudioSource Audio;

    float soundLength;
    bool loop;
    bool use;       //사용여부

    public bool IsUse
    {
        get { return use; }
    }

    public void Play(AudioClip _sfx, bool _loop)
    {
        Audio.clip = _sfx;
        Audio.loop = _loop;
        Audio.Play();

        soundLength = _sfx.length;
        loop = _loop;
        use = true;

        // Looping clips get no timer, so use stays true until Stop.
        if(!loop)
        {
            StartCoroutine(WaitPlayTime());
        }
    }

    public void Stop()
    {
        if(Audio.isPlaying)
        {
            Audio.Stop();
            use = false;
            StopAllCoroutines();
        }
    }

    public void Mute(bool _bMute)
    {
        if(Audio.isPlaying)
        {
            Audio.mute = _bMute;
        }
    }

    /// <summary>
    /// Disabling the object halts its coroutines, so the release timer restarts here with the full
    /// clip length.
    /// </summary>
    void OnEnable()
    {
        if(use && !loop)
        {
            StartCoroutine(WaitPlayTime());
        }
    }

    IEnumerator WaitPlayTime()
    {
        yield return new WaitForSeconds(soundLength);
        use = false;
    }
}
