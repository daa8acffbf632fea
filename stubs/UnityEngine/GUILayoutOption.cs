// Stand-in of the Unity engine (not the engine): a size rule for an IMGUI control (kept, not applied).
namespace UnityEngine
{
	public sealed class GUILayoutOption
	{
		internal GUILayoutOption(string type, object value)
		{
			this.Type = type;
			this.Value = value;
		}

		internal string Type { get; }

		internal object Value { get; }
	}
}
