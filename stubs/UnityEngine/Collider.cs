// Stand-in for UnityEngine.Collider: keeps enabled.
namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
	}
}
