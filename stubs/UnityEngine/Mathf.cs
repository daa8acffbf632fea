// Stand-in of the Unity engine (not the engine): float maths.
namespace UnityEngine
{
	using System;

	public struct Mathf
	{
		public static float Clamp(float value, float min, float max) { return value < min ? min : (value > max ? max : value); }

		public static int Clamp(int value, int min, int max) { return value < min ? min : (value > max ? max : value); }

		public static float Clamp01(float value) { return Mathf.Clamp(value, 0f, 1f); }

		public static float Lerp(float a, float b, float t) { return a + (b - a) * Mathf.Clamp01(t); }

		public static float Sign(float f) { return f >= 0f ? 1f : -1f; }

		public static int Max(int a, int b) { return a > b ? a : b; }

		public static int Min(int a, int b) { return a < b ? a : b; }

		public static float Max(float a, float b) { return a > b ? a : b; }

		public static float Min(float a, float b) { return a < b ? a : b; }

		public static float Abs(float f) { return Math.Abs(f); }

		public static int RoundToInt(float f) { return (int)Math.Round(f, MidpointRounding.ToEven); }

		public static bool Approximately(float a, float b) { return Math.Abs(b - a) < Math.Max(1E-06f * Math.Max(Math.Abs(a), Math.Abs(b)), float.Epsilon * 8f); }

	}
}
