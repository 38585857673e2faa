// Stand-in for the engine: random numbers, deterministic (fixed seed) so that runs repeat.
namespace UnityEngine
{
	public static class Random
	{
		private const int Seed = 12345;
		private static System.Random _rng = new System.Random(Seed);

		// Starts the sequence again from the fixed seed.
		internal static void ResetSeed()
		{
			_rng = new System.Random(Seed);
		}

		// 0..1, both ends included.
		public static float value
		{
			get { return (float)(_rng.NextInt64(0, (1L << 24) + 1) / (double)(1L << 24)); }
		}

		// min..max, both ends included.
		public static float Range(float min, float max)
		{
			return min + (max - min) * value;
		}

		// min..max-1: max is EXCLUDED (if max < min: max+1..min; if equal: min).
		public static int Range(int min, int max)
		{
			if (max > min) return min + _rng.Next(max - min);
			if (max < min) return min - _rng.Next(min - max);
			return min;
		}

		// Old names of Range.
		public static float RandomRange(float min, float max) { return Range(min, max); }
		public static int RandomRange(int min, int max) { return Range(min, max); }
	}
}
