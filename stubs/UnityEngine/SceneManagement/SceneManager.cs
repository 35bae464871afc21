// Stand-in for UnityEngine.SceneManagement.SceneManager: the one scene is loaded again, by the host, at the end of the frame.
using System;

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		// the host's start of the scene
		public static Action Loader;

		internal static bool s_bLoad;

		public static void LoadScene(int sceneBuildIndex) { s_bLoad = true; }
	}
}
