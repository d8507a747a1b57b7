// Stand-in for the Unity engine: Random (seedable with Random.seed, backed by System.Random)
namespace UnityEngine
{
	public static class Random
	{
		static int s = System.Environment.TickCount;
		static System.Random rng = new System.Random(s);

		public static int seed { get { return s; } set { s = value; rng = new System.Random(value); } }

		public static float value { get { return (float)rng.NextDouble(); } }

		// Float: min..max inclusive. Int: max is excluded; min == max gives min; min > max gives (max, min].
		public static float Range(float min, float max) { return min + (max - min) * value; }
		public static int Range(int min, int max)
		{
			if (min < max) return min + rng.Next(max - min);
			if (min > max) return min - rng.Next(min - max);
			return min;
		}
	}
}
