/*
 * Plays music and effects through a pool of PlaySound children created from PlaySoundPrefab.
 * GetPlaySound hands out the first pooled entry whose IsUse is false, and otherwise adds a new
 * child, so the pool only grows. Dedicated fields keep the looping BGM, wheel and cat players so
 * they can be adjusted or stopped later. Mute state comes from GameData.OptionInfo: index 0
 * governs BGM and index 1 governs effects, and a value above 0 means sound on.
 */
using System.Collections.Generic;
using UnityEngine;

public class SoundManager : MonoSingleton<SoundManager>
{
	public PlaySound PlaySoundPrefab;
	public AudioClip[] BGMSounds;
	public AudioClip[] EffectSounds;

    private PlaySound sound_BGM = null;
    private PlaySound sound_Wheel = null;    
    private PlaySound sound_Cat = null;

	private List<PlaySound> AudioPool = new List<PlaySound>();
	
	/// <summary>
	/// Returns null only when AddChild produced no object.
	/// </summary>
	private PlaySound GetPlaySound()
	{
		for (int i = 0; i < AudioPool.Count; ++i)
		{
			if (!AudioPool[i].IsUse)
			{
				return AudioPool[i];
			}
		}

		GameObject goSoundObj = NGUITools.AddChild(gameObject, PlaySoundPrefab.gameObject);
		if (null != goSoundObj)
		{
			PlaySound retAudio = goSoundObj.GetComponent<PlaySound>();
			AudioPool.Add(retAudio);
			return retAudio;
		}

		return null;
	}

    /// <summary>
    /// Applies the BGM option to music that is already playing; does nothing before PlayBGM has
    /// run.
    /// </summary>
    public void CheckMute_BGM()
	{
        if (null != sound_BGM)
        {
            sound_BGM.Mute(0 < GameData.GetInstance().OptionInfo[0] ? false : true);
        }
    }

    public void CheckVolume_BGM()
    {
        if (null != sound_BGM)
        {
            sound_BGM.Audio.volume = GameData.GetInstance().BGM_Volume;
        }
    }

    public void CheckMute_Effect()
	{
        for (int i = 0; i < AudioPool.Count; ++i)
        {
            // Idle pool entries and the BGM player are skipped, so only effects in use pick up
            // OptionInfo[1].
            if( AudioPool[i].IsUse && AudioPool[i] != sound_BGM)
            {
                AudioPool[i].Mute(0 < GameData.GetInstance().OptionInfo[1] ? false : true);
            }
        }
    }

    /// <summary>
    /// Mutes everything regardless of the options; the Check methods re-apply the option state
    /// afterwards.
    /// </summary>
    public void SetForceMute()
    {
        if (null != sound_BGM)
        {
            sound_BGM.Mute(true);
        }

        for (int i = 0; i < AudioPool.Count; ++i)
        {
            if (AudioPool[i].IsUse && AudioPool[i] != sound_BGM)
            {
                AudioPool[i].Mute(true);

            }
        }
    }

    public void PlayBGM()
	{
		// Music starts only once: while sound_BGM is set, later calls do nothing, and BGMSounds[0]
		// always loops.
		if (null == sound_BGM)
		{
			sound_BGM = GetPlaySound();
			if (null != sound_BGM)
			{
				sound_BGM.Play(BGMSounds[0], true);

                sound_BGM.Mute(0 < GameData.GetInstance().OptionInfo[0] ? false : true);
                sound_BGM.Audio.volume = GameData.GetInstance().BGM_Volume;
            }
		}
    }
    
    public void PlayFx(Sound_Fx _type)
	{
        // The Sound_Fx value is cast to an index into EffectSounds, so the enum order must match
        // the array order.
        PlaySfx(EffectSounds[(int)(_type)]);
        return;
    }

	private void PlaySfx(AudioClip _audioclip, bool _loop = false)
	{
		PlaySound SoundPlayer = GetPlaySound();
		if (null != SoundPlayer)
		{
			SoundPlayer.Play(_audioclip, _loop);
			SoundPlayer.Mute(0 < GameData.GetInstance().OptionInfo[1] ? false : true);
		}
	}

    // 휠 속도에 따라 사운드를 찰지게 조절.
    public void SoundWheel(float fVolume)
    {
        if (null == sound_Wheel)
        {
            sound_Wheel = GetPlaySound();
            if (null != sound_Wheel)
            {
                sound_Wheel.Play(EffectSounds[(int)Sound_Fx.wheel_run], true);
                sound_Wheel.Mute(0 < GameData.GetInstance().OptionInfo[1] ? false : true);
            }
        }

        // The first call starts the looping wheel sound; every later call only changes its volume.
        sound_Wheel.Audio.volume = fVolume;
    }

    public void SoundCat(bool _end)
    {
        // Stopping clears the field so the next start takes a pooled player again; a start while
        // the cat loop is already playing is ignored.
        if (_end)
        {
            if (null != sound_Cat)
            {
                sound_Cat.Stop();
                sound_Cat = null;
            }
        }
        else
        {
            if (null != sound_Cat)
            {
                return;
            }

            sound_Cat = GetPlaySound();
            if (null != sound_Cat)
            {
                sound_Cat.Play(EffectSounds[(int)Sound_Fx.catopen], true);
                sound_Cat.Mute(0 < GameData.GetInstance().OptionInfo[1] ? false : true);
            }
        }
    }
}
