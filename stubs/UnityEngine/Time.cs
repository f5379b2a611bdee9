// Stand-in for UnityEngine.Time: advances by a fixed 0.02 s (times timeScale) each frame the host runs; no real clock.
namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; private set; } = 0.02f;
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float time { get; private set; }
		public static float timeScale { get; set; } = 1f;

		internal static void Advance()
		{
			deltaTime = 0.02f * timeScale;
			time += deltaTime;
		}

		internal static void Reset()
		{
			deltaTime = fixedDeltaTime = 0.02f;
			time = 0f;
			timeScale = 1f;
		}
	}
}
