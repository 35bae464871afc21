// Stand-in for UnityEngine.ParticleSystem: alive for its duration of game time after Play.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		public float duration { get; set; } = 1f;

		bool m_bPlaying;
		float m_fStartTime;

		public void Play()
		{
			m_bPlaying = true;
			m_fStartTime = Time.time;
		}

		public bool IsAlive() { return m_bPlaying && Time.time < m_fStartTime + duration; }
	}
}
