// Stand-in for the game engine: game time in fixed frames of 1/60 s, and seedable random numbers.
namespace UnityEngine
{
	public static class Time
	{
		internal static double now, real;
		public static int frameCount { get; private set; }
		public static float deltaTime { get; private set; }
		public static float realtimeSinceStartup => (float)real;
		public static float timeScale { get; set; } = 1;

		internal static void Advance()
		{
			frameCount++;
			deltaTime = timeScale / 60f;
			now += deltaTime;
			real += 1 / 60.0;
		}

		internal static void Reset()
		{
			now = real = 0;
			frameCount = 0;
			timeScale = 1;
			deltaTime = 0;
		}
	}

	public static class Random
	{
		static int _seed;
		static System.Random _random = new System.Random(0);

		public static int seed
		{
			get => _seed;
			set { _seed = value; _random = new System.Random(value); }
		}

		/// <summary>
		/// The largest result is (2^24 - 1) / 2^24, so 1 never comes out here, while Unity's
		/// Random.value can return 1.
		/// </summary>
		public static float value => _random.Next(1 << 24) / (float)(1 << 24);
		public static int Range(int min, int max) => max <= min ? min : _random.Next(min, max);
		public static float Range(float min, float max) => min + value * (max - min);
	}
}
