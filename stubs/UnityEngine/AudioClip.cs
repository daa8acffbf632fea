// Stand-in of the Unity engine (not the engine): a sound asset; a blank placeholder holds no samples.
namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		/// <summary>A blank placeholder (what a data file's sound reference becomes).</summary>
		private AudioClip() { }

		/// <summary>The length in seconds.</summary>
		public float length { get; private set; }
	}
}
