// Stand-in of the Unity engine (not the engine): a text file the game ships in Resources.
namespace UnityEngine
{
	public class TextAsset : Object
	{
		internal TextAsset(string text) { this.text = text; }

		public string text { get; }
	}
}
