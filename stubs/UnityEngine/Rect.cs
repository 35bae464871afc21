// Stand-in for UnityEngine.Rect: the area ReadPixels is given, not kept (the pictures are blank).
namespace UnityEngine
{
	public struct Rect
	{
		/// <summary>
		/// The arguments are dropped in this stub, while Unity's Rect keeps them.
		/// </summary>
		public Rect(float _x, float _y, float _width, float _height) { }
	}
}
