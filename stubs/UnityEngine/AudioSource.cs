// Stand-in for UnityEngine.AudioSource: no sound; plays for the clip's length of game time unless it loops.
namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public bool mute;
		public float volume = 1f;

		bool m_bPlaying;
		float m_fStartTime;

		public bool isPlaying
		{
			get { return m_bPlaying && clip != null && (loop || Time.time < m_fStartTime + clip.length); }
		}

		/// <summary>
		/// Plays even when disabled; Unity refuses a disabled source.
		/// </summary>
		public void Play()
		{
			m_bPlaying = true;
			m_fStartTime = Time.time;
		}

		public void Stop() { m_bPlaying = false; }
	}
}
