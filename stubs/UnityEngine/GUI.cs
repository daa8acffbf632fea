// Stand-in of the Unity engine (not the engine): immediate-mode GUI. Nothing is drawn: each control records itself in the current pass, a button answers a click that the host queued for its label and a text field the text that the host typed into it.
namespace UnityEngine
{
	using System;
	using System.Collections.Generic;
	using System.Linq;

	public class GUI
	{
		private static readonly List<Control> controls = new List<Control>();
		private static readonly List<string> queuedClicks = new List<string>();
		private static readonly List<string> passClicks = new List<string>();
		private static readonly Dictionary<string, string> queuedTexts = new Dictionary<string, string>();
		private static readonly Dictionary<string, string> passTexts = new Dictionary<string, string>();
		private static GUISkin skinValue;

		/// <summary>A control shown in a pass: its kind (Button, Label, SelectionGrid, TextField), its text (a text field's name) and how deep it is in groups.</summary>
		public sealed class Control
		{
			public string Kind { get; internal set; }

			public string Label { get; internal set; }

			public int Depth { get; internal set; }

			/// <summary>The text a text field holds; null for the other controls.</summary>
			public string Text { get; internal set; }

			public override string ToString() { return new string(' ', this.Depth * 2) + this.Kind + ": " + this.Label + (this.Text != null ? " = " + this.Text : string.Empty); }
		}

		/// <summary>A group that ends when it is disposed (the form `using (new GUILayout.VerticalScope()) { ... }`).</summary>
		public abstract class Scope : IDisposable
		{
			protected Scope() { GUI.Depth++; }

			protected abstract void CloseScope();

			public void Dispose()
			{
				GUI.Depth--;
				this.CloseScope();
			}
		}

		public static Color color { get; set; } = Color.white;

		public static GUISkin skin
		{
			get { return GUI.skinValue ?? (GUI.skinValue = ScriptableObject.CreateInstance<GUISkin>()); }
			set { GUI.skinValue = value; }
		}

		/// <summary>The controls of the current pass, or of the last one once it ran.</summary>
		public static IReadOnlyList<Control> Controls { get { return GUI.controls; } }

		/// <summary>Starts a pass (before sending OnGUI): forgets the last pass's controls and hands it the clicks and texts queued since.</summary>
		public static void BeginPass()
		{
			GUI.controls.Clear();
			GUI.passClicks.Clear();
			GUI.passClicks.AddRange(GUI.queuedClicks);
			GUI.queuedClicks.Clear();
			GUI.passTexts.Clear();
			foreach (KeyValuePair<string, string> typed in GUI.queuedTexts)
				GUI.passTexts.Add(typed.Key, typed.Value);
			GUI.queuedTexts.Clear();
			GUI.Depth = 0;
		}

		/// <summary>Clicks, in the next pass, the first control shown with this label ("label#2": the second one).</summary>
		public static void Click(string label) { GUI.queuedClicks.Add(label); }

		/// <summary>Types the text, in the next pass, into the text field of that name (the label shown before it, without its colon).</summary>
		public static void Type(string name, string text) { GUI.queuedTexts[name] = text; }

		internal static int Depth { get; set; }

		/// <summary>Records a control; true when a click of the pass was meant for it (each click counts once).</summary>
		internal static bool Show(string kind, string label)
		{
			int occurrence = GUI.controls.Count(c => c.Label == label) + 1;
			GUI.controls.Add(new Control { Kind = kind, Label = label, Depth = GUI.Depth });
			return GUI.passClicks.Remove(label + "#" + occurrence) || (occurrence == 1 && GUI.passClicks.Remove(label));
		}

		/// <summary>Records a text field, named by the label shown just before it; returns the text typed into it in this pass, else the text it holds.</summary>
		internal static string Edit(string text)
		{
			Control before = GUI.controls.LastOrDefault();
			string name = before != null && before.Kind == "Label" ? before.Label.Trim().TrimEnd(':') : string.Empty;
			string typed;
			if (GUI.passTexts.TryGetValue(name, out typed))
			{
				GUI.passTexts.Remove(name);
				text = typed;
			}
			GUI.controls.Add(new Control { Kind = "TextField", Label = name, Text = text, Depth = GUI.Depth });
			return text;
		}
	}
}
