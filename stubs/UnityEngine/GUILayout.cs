// Stand-in of the Unity engine (not the engine): the automatically laid out IMGUI controls, recorded in the current GUI pass.
namespace UnityEngine
{
	public class GUILayout
	{
		public class HorizontalScope : GUI.Scope
		{
			public HorizontalScope(params GUILayoutOption[] options) { }

			protected override void CloseScope() { }
		}

		public class VerticalScope : GUI.Scope
		{
			public VerticalScope(params GUILayoutOption[] options) { }

			public VerticalScope(GUIStyle style, params GUILayoutOption[] options) { }

			protected override void CloseScope() { }
		}

		public class ScrollViewScope : GUI.Scope
		{
			public ScrollViewScope(Vector2 scrollPosition, params GUILayoutOption[] options) { this.scrollPosition = scrollPosition; }

			public Vector2 scrollPosition { get; set; }

			protected override void CloseScope() { }
		}

		public static bool Button(string text, params GUILayoutOption[] options) { return GUI.Show("Button", text); }

		public static void Label(string text, params GUILayoutOption[] options) { GUI.Show("Label", text); }

		public static string TextField(string text, params GUILayoutOption[] options) { return GUI.Edit(text); }

		/// <summary>A row of buttons, one for each text; returns the index clicked in this pass, or the one selected before.</summary>
		public static int SelectionGrid(int selected, string[] texts, int xCount, params GUILayoutOption[] options)
		{
			int result = selected;
			for (int i = 0; i < texts.Length; i++)
			{
				if (GUI.Show(i == selected ? "SelectionGrid (selected)" : "SelectionGrid", texts[i]))
					result = i;
			}
			return result;
		}

		public static void Space(float pixels) { }

		public static void FlexibleSpace() { }

		public static GUILayoutOption MinWidth(float minWidth) { return new GUILayoutOption("MinWidth", minWidth); }

		public static void BeginHorizontal(GUIStyle style, params GUILayoutOption[] options) { GUI.Depth++; }

		public static void EndHorizontal() { GUI.Depth--; }

		/// <summary>Nothing scrolls: the position stays as given.</summary>
		public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options)
		{
			GUI.Depth++;
			return scrollPosition;
		}

		public static void EndScrollView() { GUI.Depth--; }
	}
}
