// Stand-in of the Unity engine (not the engine): random numbers from System.Random.
namespace UnityEngine
{
	public sealed class Random
	{
		private static System.Random generator = new System.Random();

		/// <summary>A number from min (included) to max (excluded); min when max is not above it.</summary>
		public static int Range(int min, int max) { return max <= min ? min : Random.generator.Next(min, max); }
	}
}
