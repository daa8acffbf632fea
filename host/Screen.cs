namespace Host
{
	using System.Collections.Generic;
	using System.Linq;
	using elbeRo.EffectSystem;
	using elbeRo.UI.Window;
	using GarneNia.Character;
	using GarneNia.StorySystem.Views;
	using GarneNia.UI.UIElements;
	using IStoryRuntime = GarneNia.StorySystem.IStoryRuntime;
	using IStoryRuntimeView = StoryTime.StoryStateMachine.IStoryRuntimeView;
	using UnityEngine;
	using UnityEngine.EventSystems;
	using UnityEngine.UI;

	/// <summary>
	/// What a player would see: the active menus and dialogs with their texts, buttons, toggles, inputs, avatars and
	/// particles and the background of the story on stage (before there is a MenuManager, the scene's objects: the
	/// loader, the SDK's example screens), the effects that play, the tap icon while it plays, and the IMGUI controls of
	/// the last pass. Buttons and inputs are named as their game objects are, and listed where a press reaches them (not
	/// where something covers them or their image takes no press).
	/// </summary>
	public static class Screen
	{
		public static List<string> Look()
		{
			List<string> lines = new List<string>();
			foreach (Transform window in Screen.Windows())
			{
				if (window.gameObject.activeInHierarchy)
				{
					lines.Add("[" + window.name + "]");
					Screen.Describe(window, lines, 1);
					IStoryRuntime story = window.GetComponent<IStoryRuntimeView>()?.Runtime as IStoryRuntime;
					if (story != null && story.Background != null)
						lines.Add("  background " + story.Background.name);
				}
			}
			lines.AddRange(Object.FindObjectsOfType<EffectComponent>().Select(e => "effect " + e.name));
			lines.AddRange(Object.FindObjectsOfType<TapIconAnimation>().Where(t => t.GetComponentInChildren<Image>() != null).Select(t => "tap icon"));
			GUI.BeginPass();
			Engine.Broadcast("OnGUI");
			lines.AddRange(GUI.Controls.Select(c => "gui " + c + Screen.Occurrence(c)));
			return lines;
		}

		/// <summary>" #N" after a label that the pass shows more than once (click it as "LABEL#N").</summary>
		private static string Occurrence(GUI.Control control)
		{
			List<GUI.Control> same = GUI.Controls.Where(c => c.Label == control.Label).ToList();
			return same.Count > 1 ? " #" + (same.IndexOf(control) + 1) : string.Empty;
		}

		/// <summary>" #N" after the name of a clickable object that stands more than once on screen.</summary>
		private static string Occurrence(Transform target)
		{
			if (target.GetComponent<IPointerClickHandler>() == null && target.GetComponent<InputField>() == null)
				return string.Empty;
			List<Transform> same = Screen.Objects().Where(t => t.name == target.name).ToList();
			return same.Count > 1 ? " #" + (same.IndexOf(target) + 1) : string.Empty;
		}

		private static void Describe(Transform parent, List<string> lines, int depth)
		{
			foreach (Transform child in parent)
			{
				if (!child.gameObject.activeInHierarchy)
					continue;
				string indent = new string(' ', depth * 2);
				Text text = child.GetComponent<Text>();
				InputField input = child.GetComponent<InputField>();
				Toggle toggle = child.GetComponent<Toggle>();
				string name = child.name + Screen.Occurrence(child);
				bool reached = (input != null || toggle != null || child.GetComponent<IPointerClickHandler>() != null) && Screen.Reached(child);
				if (reached && input != null)
					lines.Add(indent + "input " + name + ": " + input.text);
				else if (reached && toggle != null)
					lines.Add(indent + "toggle " + name + ": " + (toggle.isOn ? "on" : "off"));
				else if (reached)
					lines.Add(indent + "button " + name);
				if (text != null && !string.IsNullOrEmpty(text.text))
					lines.Add(indent + "text " + child.name + ": " + text.text);
				AvatarView avatar = child.GetComponent<AvatarView>();
				if (avatar != null && avatar.CurrentCharacter != null)
					lines.Add(indent + "avatar " + child.name + ": " + Screen.Avatar(avatar));
				BlurEffectView blur = child.GetComponent<BlurEffectView>();
				if (blur != null && blur.Node != null)
					lines.Add(indent + "blur " + child.name);
				ParticleSystem particles = child.GetComponent<ParticleSystem>();
				int count = particles != null ? particles.GetParticles(new ParticleSystem.Particle[100]) : 0;
				if (count > 0)
					lines.Add(indent + "particles " + child.name + ": " + count);
				Screen.Describe(child, lines, depth + 1);
			}
		}

		/// <summary>The character an avatar view shows, in its skin and expression, and the sprite of each slot (with its colour where it is not white).</summary>
		private static string Avatar(AvatarView view)
		{
			ICharacterRecord character = view.CurrentCharacter;
			IEnumerable<string> slots = view.AvatarInstance.transform.Cast<Transform>().Select(slot =>
			{
				Image image = slot.GetComponentInChildren<Image>();
				SpriteRenderer renderer = slot.GetComponentInChildren<SpriteRenderer>();
				Sprite sprite = image != null ? image.sprite : renderer != null ? renderer.sprite : null;
				Color color = image != null ? image.color : renderer != null ? renderer.color : Color.white;
				return slot.name + " " + (sprite != null ? sprite.name : "none") + (color != Color.white ? " " + color : string.Empty);
			});
			string flipped = view.AvatarInstance.transform.localScale.x < 0f ? ", flipped" : string.Empty;
			return character.GetLocalizedName() + " (" + character.SkinName + ", " + character.ExpressionName + flipped + "): " + string.Join(", ", slots);
		}

		/// <summary>Clicks where the active object of that name is (a button or toggle; what covers it takes the click), else the IMGUI control of that label.</summary>
		public static bool Click(string name)
		{
			GameObject target = Screen.Find(name);
			if (target != null)
				return Screen.Press(target, null);
			GUI.Click(name);
			GUI.BeginPass();
			Engine.Broadcast("OnGUI");
			return GUI.Controls.Any(c => c.Label == name || c.Label + Screen.Occurrence(c).TrimStart() == name);
		}

		/// <summary>Types the text into the active input of that name, else into the IMGUI text field of that name.</summary>
		public static bool Type(string name, string text)
		{
			GameObject target = Screen.Find(name);
			InputField input = target != null && Screen.Reached(target.transform) ? target.GetComponent<InputField>() : null;
			if (input == null)
			{
				GUI.Type(name, text);
				GUI.BeginPass();
				Engine.Broadcast("OnGUI");
				return GUI.Controls.Any(c => c.Kind == "TextField" && c.Label == name);
			}
			input.text = text;
			return true;
		}

		/// <summary>Presses the active object of that name and holds it while the held frames run, then lets it go.</summary>
		public static bool Hold(string name, System.Action held)
		{
			GameObject target = Screen.Find(name);
			return target != null && Screen.Press(target, held);
		}

		/// <summary>Presses where the object is; where something covers it, that takes the press (as in Unity), and the host says so.</summary>
		private static bool Press(GameObject target, System.Action held)
		{
			GameObject hit = ExecuteEvents.Raycast(target);
			bool covered = hit != null && !hit.transform.IsChildOf(target.transform);
			if (covered)
			{
				GameObject pressed = ExecuteEvents.GetEventHandler<IPointerClickHandler>(hit);
				System.Console.WriteLine("covered by " + hit.name + (pressed != null ? ": pressed " + pressed.name : string.Empty));
			}
			return ExecuteEvents.Press(target, held) || covered;
		}

		/// <summary>Whether a press where the object is reaches it (lands on it or on what lies in it, not on what covers it).</summary>
		private static bool Reached(Transform target)
		{
			GameObject hit = ExecuteEvents.Raycast(target.gameObject);
			return hit != null && hit.transform.IsChildOf(target);
		}

		/// <summary>The windows on screen: the MenuManager's, or before there is one the scene's root objects that are not hidden.</summary>
		private static IEnumerable<Transform> Windows()
		{
			if (MenuManager.Instance != null)
				return MenuManager.Instance.transform.Cast<Transform>();
			return Engine.Roots.Where(r => r.hideFlags == 0).Select(r => r.transform);
		}

		private static IEnumerable<Transform> Objects() { return Screen.Windows().SelectMany(w => w.GetComponentsInChildren<Transform>()); }

		/// <summary>The active object of that name on screen ("name#2": the second one that look lists).</summary>
		private static GameObject Find(string name)
		{
			string[] parts = name.Split('#');
			int index;
			List<GameObject> found = Screen.Objects()
				.Where(t => t.name == parts[0] && t.gameObject.activeInHierarchy)
				.Select(t => t.gameObject).ToList();
			if (parts.Length > 1 && int.TryParse(parts[1], out index))
				return index >= 1 && index <= found.Count ? found[index - 1] : null;
			return found.FirstOrDefault();
		}
	}
}
