// Stand-in for UnityEngine.Time: advanced by EngineLoop, one frame at a time.
namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; set; }
		public static float time { get; set; }
		public static float realtimeSinceStartup { get; set; }
	}
}
