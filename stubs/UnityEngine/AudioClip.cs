// Stand-in for UnityEngine.AudioClip: a named clip of a set length.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		/// <summary>
		/// Settable here; Unity's length is read-only.
		/// </summary>
		public float length { get; set; }
	}
}
