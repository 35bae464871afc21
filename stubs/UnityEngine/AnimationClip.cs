// Stand-in for UnityEngine.AnimationClip: a named clip of a set length.
namespace UnityEngine
{
	public class AnimationClip : Object
	{
		/// <summary>
		/// Settable here; Unity's length is read-only.
		/// </summary>
		public float length { get; set; }
	}
}
