namespace Host
{
	using System;
	using System.Linq;
	using Facebook.Unity;
	using GarneNia.Platform;
	using UnityEngine;
	using UnityEngine.UI;

	/// <summary>
	/// The scenes the host starts with, besides the game's main one (Scene): the game's first scene, whose loader
	/// loads "Main", and the Facebook SDK's example scene.
	/// </summary>
	public static class Scenes
	{
		/// <summary>The loader: an object with the SceneLoader, its progress bar and its label (at 0% as the scene holds it).</summary>
		public static void BuildLoader()
		{
			SceneWiring.AddComponent<SceneLoader>(new GameObject("SceneLoader")).GetComponentInChildren<Text>().text = "0%";
		}

		/// <summary>The SDK's example screens (app links, pay), each an object of its own that draws itself as IMGUI.</summary>
		public static void BuildExample()
		{
			foreach (Type screen in typeof(FB).Assembly.GetTypes().Where(t => t.Namespace == "Facebook.Unity.Example" && !t.IsAbstract && typeof(MonoBehaviour).IsAssignableFrom(t)))
				SceneWiring.AddComponent(new GameObject(screen.Name), screen);
		}
	}
}
