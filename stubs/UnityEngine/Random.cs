// Stand-in for UnityEngine.Random, backed by System.Random so a seeded run repeats.
namespace UnityEngine
{
	public static class Random
	{
		static System.Random s_Rand = new System.Random();

		public static void InitState(int seed) { s_Rand = new System.Random(seed); }

		// max is exclusive
		public static int Range(int min, int max) { return max > min ? s_Rand.Next(min, max) : min; }

		// max is inclusive
		public static float Range(float min, float max) { return min + (max - min) * (float)(s_Rand.Next(0, 1000001) / 1000000.0); }
	}
}
