// Stand-in for the Unity engine: the engine clock, advanced by EngineLoop.Step.
namespace UnityEngine
{
	public sealed class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float unscaledTime { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static int frameCount { get; private set; }

		internal static void Advance(float step)
		{
			frameCount++;
			unscaledTime += step;
			// Here this advances by the frame step like time does, unlike Unity, where it follows
			// the wall clock.
			realtimeSinceStartup += step;
			deltaTime = step;
			time += deltaTime;
		}

		internal static void Reset()
		{
			time = 0f;
			deltaTime = 0f;
			unscaledTime = 0f;
			realtimeSinceStartup = 0f;
			frameCount = 0;
		}
	}
}
