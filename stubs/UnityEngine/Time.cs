// Stand-in of the Unity engine (not the engine): game time, advanced by the engine loop.
namespace UnityEngine
{
	public sealed class Time
	{
		public static float time { get; private set; }

		public static float deltaTime { get; private set; }

		public static float unscaledTime { get; private set; }

		public static float unscaledDeltaTime { get; private set; }

		/// <summary>
		/// Fixed at 1 in this stub; Unity lets scripts set timeScale.
		/// </summary>
		public static float timeScale { get; } = 1f;

		public static int frameCount { get; private set; }

		public static float realtimeSinceStartup { get { return Time.unscaledTime; } }

		internal static void Advance(float delta)
		{
			Time.frameCount++;
			Time.unscaledDeltaTime = delta;
			Time.unscaledTime += delta;
			Time.deltaTime = delta * Time.timeScale;
			Time.time += Time.deltaTime;
		}

		internal static void Reset()
		{
			Time.time = Time.deltaTime = Time.unscaledTime = Time.unscaledDeltaTime = 0f;
			Time.frameCount = 0;
		}
	}
}
