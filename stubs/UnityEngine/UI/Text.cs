// Stand-in of the Unity engine (not the engine): a UI label that keeps its text.
namespace UnityEngine.UI
{
	public class Text : MaskableGraphic
	{
		private string textValue = string.Empty;

		/// <summary>The text shown; null shows as empty, as in Unity.</summary>
		public virtual string text
		{
			get { return this.textValue; }
			set { this.textValue = value ?? string.Empty; }
		}
	}
}
