// Stand-in of the Unity engine (not the engine): immediate-mode GUI. Nothing is drawn: each control records itself in the current pass, and a button answers a click that the host queued for its label.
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
		private static GUISkin skinValue;

		/// <summary>A control shown in a pass: its kind (Button, Label, SelectionGrid), its text, its place in the pass and how deep it is in groups.</summary>
		public sealed class Control
		{
			public string Kind { get; internal set; }

			public string Label { get; internal set; }

			public int Order { get; internal set; }

			public int Depth { get; internal set; }

			public override string ToString() { return new string(' ', this.Depth * 2) + this.Kind + ": " + this.Label; }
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

		/// <summary>Starts a pass (before sending OnGUI): forgets the last pass's controls and hands it the clicks queued since.</summary>
		public static void BeginPass()
		{
			GUI.controls.Clear();
			GUI.passClicks.Clear();
			GUI.passClicks.AddRange(GUI.queuedClicks);
			GUI.queuedClicks.Clear();
			GUI.Depth = 0;
		}

		/// <summary>Clicks, in the next pass, the first control shown with this label ("label#2": the second one).</summary>
		public static void Click(string label) { GUI.queuedClicks.Add(label); }

		internal static int Depth { get; set; }

		/// <summary>Records a control; true when a click of the pass was meant for it (each click counts once).</summary>
		internal static bool Show(string kind, string label)
		{
			int occurrence = GUI.controls.Count(c => c.Label == label) + 1;
			GUI.controls.Add(new Control { Kind = kind, Label = label, Order = GUI.controls.Count, Depth = GUI.Depth });
			return GUI.passClicks.Remove(label + "#" + occurrence) || (occurrence == 1 && GUI.passClicks.Remove(label));
		}
	}
}
