// Stand-in of the Unity engine (not the engine): float maths.
namespace UnityEngine
{
	using System;

	public struct Mathf
	{
		public const float PI = (float)Math.PI;
		public const float Infinity = float.PositiveInfinity;
		public const float Epsilon = float.Epsilon;

		public static float Clamp(float value, float min, float max) { return value < min ? min : (value > max ? max : value); }

		public static int Clamp(int value, int min, int max) { return value < min ? min : (value > max ? max : value); }

		public static float Clamp01(float value) { return Mathf.Clamp(value, 0f, 1f); }

		public static float Lerp(float a, float b, float t) { return a + (b - a) * Mathf.Clamp01(t); }

		public static float InverseLerp(float a, float b, float value) { return a != b ? Mathf.Clamp01((value - a) / (b - a)) : 0f; }

		public static float Sign(float f) { return f >= 0f ? 1f : -1f; }

		public static int Max(int a, int b) { return a > b ? a : b; }

		public static int Min(int a, int b) { return a < b ? a : b; }

		public static float Max(float a, float b) { return a > b ? a : b; }

		public static float Min(float a, float b) { return a < b ? a : b; }

		public static float Abs(float f) { return Math.Abs(f); }

		public static int Abs(int value) { return Math.Abs(value); }

		public static int RoundToInt(float f) { return (int)Math.Round(f, MidpointRounding.ToEven); }

		public static int FloorToInt(float f) { return (int)Math.Floor(f); }

		public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }

		public static float Round(float f) { return (float)Math.Round(f, MidpointRounding.ToEven); }

		public static float Floor(float f) { return (float)Math.Floor(f); }

		public static float Ceil(float f) { return (float)Math.Ceiling(f); }

		public static float Sqrt(float f) { return (float)Math.Sqrt(f); }

		public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }

		public static float Sin(float f) { return (float)Math.Sin(f); }

		public static float Cos(float f) { return (float)Math.Cos(f); }

		public static bool Approximately(float a, float b) { return Math.Abs(b - a) < Math.Max(1E-06f * Math.Max(Math.Abs(a), Math.Abs(b)), float.Epsilon * 8f); }

		public static float MoveTowards(float current, float target, float maxDelta) { return Math.Abs(target - current) <= maxDelta ? target : current + Mathf.Sign(target - current) * maxDelta; }

		public static float Repeat(float t, float length) { return Mathf.Clamp(t - Mathf.Floor(t / length) * length, 0f, length); }

		public static float PingPong(float t, float length) { t = Mathf.Repeat(t, length * 2f); return length - Math.Abs(t - length); }
	}
}
