// Stand-in for UnityEngine.Color32: a notification's colour, not kept.
namespace UnityEngine
{
	public struct Color32
	{
		public Color32(byte _r, byte _g, byte _b, byte _a) { }
	}
}
