using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace elbeRo.Debugging.Console
{
	/// <summary>
	/// Finds every console (each non-abstract AbstractConsole with a parameterless constructor),
	/// shows one tab a console by its Name and calls the chosen console's OnGUI in its IMGUI pass.
	/// </summary>
	public class DebugConsole : MonoBehaviour
	{
		private IConsole[] consoles;
		private string[] names;
		private int selected;

		private void Awake ()
		{
			List<IConsole> found = new List<IConsole>();

			foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				foreach (var type in assembly.GetTypes())
				{
					if (typeof(AbstractConsole).IsAssignableFrom(type) && !type.IsAbstract && type.GetConstructor(Type.EmptyTypes) != null)
					{
						found.Add((IConsole)Activator.CreateInstance(type));
					}
				}
			}

			consoles = found.OrderBy(c => c.Name).ToArray();
			names = consoles.Select(c => c.Name).ToArray();
		}

		private void OnGUI ()
		{
			if (consoles.Length == 0)
			{
				return;
			}

			selected = GUILayout.SelectionGrid(selected, names, names.Length);
			consoles[selected].OnGUI();
		}

		private void OnDestroy ()
		{
			foreach (var console in consoles)
			{
				console.Dispose();
			}
		}
	}
}
