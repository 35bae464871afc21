// Stand-in for UnityEngine.Camera: screen pixels map to world units with the origin at the screen centre.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		static Camera s_Main;

		public Camera()
		{
			if (s_Main == null)
				s_Main = this;
		}

		public static Camera main { get { return s_Main; } }

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return new Vector3(position.x - Screen.width * 0.5f, position.y - Screen.height * 0.5f, position.z);
		}
	}
}
