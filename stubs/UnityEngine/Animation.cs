// Stand-in for UnityEngine.Animation: named clips that play for their length of game time.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animation : Behaviour
	{
		Dictionary<string, AnimationClip> m_dicClips = new Dictionary<string, AnimationClip>();
		AnimationClip m_Playing;
		float m_fStartTime;

		/// <summary>
		/// The clip ends after its length; loop wrap modes are ignored, unlike Unity.
		/// </summary>
		public bool isPlaying { get { return m_Playing != null && Time.time < m_fStartTime + m_Playing.length; } }

		public void AddClip(AnimationClip clip, string newName) { m_dicClips[newName] = clip; }

		public AnimationClip GetClip(string name)
		{
			AnimationClip clip;
			return m_dicClips.TryGetValue(name, out clip) ? clip : null;
		}

		public bool Play(string animation)
		{
			m_Playing = GetClip(animation);
			m_fStartTime = Time.time;
			return m_Playing != null;
		}

		public void Stop() { m_Playing = null; }
	}
}
