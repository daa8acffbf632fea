// Stand-in of the Facebook SDK's example scenes (not Facebook's code): the IMGUI helpers of the example screens and the status they show.
namespace Facebook.Unity.Example
{
	using UnityEngine;

	internal abstract class ConsoleBase : MonoBehaviour
	{
		/// <summary>What the last call came to.</summary>
		protected string Status { get; set; } = "Ready";

		/// <summary>The raw answer of the last call.</summary>
		protected string LastResponse { get; set; } = string.Empty;

		protected bool Button(string label)
		{
			return GUILayout.Button(label);
		}

		/// <summary>Shows the label and after it a text field that holds the text.</summary>
		protected void LabelAndTextField(string label, ref string text)
		{
			GUILayout.Label(label);
			text = GUILayout.TextField(text);
		}
	}
}
