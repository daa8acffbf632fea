// Stand-in of the Unity engine (not the engine): a text input that keeps the text typed or set.
namespace UnityEngine.UI
{
	public class InputField : Selectable
	{
		private string textValue = string.Empty;

		public string text
		{
			get { return this.textValue; }
			set { this.textValue = value ?? string.Empty; }
		}
	}
}
