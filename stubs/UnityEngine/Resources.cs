// Stand-in of the Unity engine (not the engine): Resources.Load reads the data files the game ships (one JSON object a file; a TextAsset is a .txt file).
namespace UnityEngine
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Linq;
	using System.Text.Json;

	public sealed class Resources
	{
		private static readonly Dictionary<string, Object> Loaded = new Dictionary<string, Object>();

		/// <summary>The folder of the Resources data files: "Resources" beside the program.</summary>
		private static string Root { get; } = Path.Combine(AppContext.BaseDirectory, "Resources");

		public static Object Load(string path) { return Resources.Load(path, typeof(Object)); }

		public static T Load<T>(string path) where T : Object { return Resources.Load(path, typeof(T)) as T; }

		public static Object Load(string path, Type systemTypeInstance)
		{
			if (Resources.Loaded.TryGetValue(path, out Object cached) && cached)
				return Resources.As(cached, systemTypeInstance);
			if (systemTypeInstance == typeof(TextAsset))
			{
				string text = Path.Combine(Resources.Root, path + ".txt");
				return File.Exists(text) ? new TextAsset(File.ReadAllText(text)) { name = Path.GetFileName(path) } : null;
			}
			string file = Path.Combine(Resources.Root, path + ".json");
			if (!File.Exists(file))
				return null;
			Object asset = Resources.Read(File.ReadAllText(file), Path.GetFileName(path), systemTypeInstance, (name, type) => Resources.Reference(name, type), made => Resources.Loaded[path] = made);
			return Resources.As(asset, systemTypeInstance);
		}

		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }

		internal static void Clear() { Resources.Loaded.Clear(); }

		/// <summary>
		/// Makes an asset from its JSON: the "$type" property names its class (else the requested type is used) and the other
		/// properties set its serialized fields. The asset is handed to made before its fields are read, so that files
		/// which refer to each other find it.
		/// </summary>
		internal static Object Read(string text, string name, Type requested, Func<string, Type, Object> resolve, Action<Object> made)
		{
			using (JsonDocument document = JsonDocument.Parse(text, new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true }))
			{
				JsonElement root = document.RootElement;
				Type type = root.TryGetProperty("$type", out JsonElement typeName) ? Resources.FindType(typeName.GetString()) : requested;
				Object asset = Resources.Create(type);
				asset.name = name;
				made(asset);
				Resources.Fill(asset, root, resolve);
				if (asset is ScriptableObject so)
					so.Created();
				return asset;
			}
		}

		/// <summary>An object of a data file: a GameObject is a prefab, kept outside the scene.</summary>
		internal static Object Create(Type type)
		{
			if (type == typeof(GameObject))
				return new GameObject(string.Empty, false);
			return typeof(ScriptableObject).IsAssignableFrom(type) ? ScriptableObject.Construct(type) : (Object)Activator.CreateInstance(type, true);
		}

		/// <summary>
		/// Sets an object's fields from its JSON. A prefab gets its "components" ("$type" and fields; each one's fields are
		/// set as it is added, before it wakes on instantiation) and its "children" (each with "name", "components", "children").
		/// </summary>
		internal static void Fill(Object asset, JsonElement json, Func<string, Type, Object> resolve)
		{
			GameObject prefab = asset as GameObject;
			if (prefab == null)
			{
				SerializedFields.Read(asset, json, resolve);
				return;
			}
			if (json.TryGetProperty("components", out JsonElement components))
			{
				foreach (JsonElement component in components.EnumerateArray())
					SerializedFields.Read(prefab.AddComponent(Resources.FindType(component.GetProperty("$type").GetString())), component, resolve);
			}
			if (json.TryGetProperty("children", out JsonElement children))
			{
				foreach (JsonElement item in children.EnumerateArray())
				{
					GameObject child = new GameObject(item.GetProperty("name").GetString(), false);
					child.transform.SetParent(prefab.transform, false);
					Resources.Fill(child, item, resolve);
				}
			}
		}

		/// <summary>The asset as the type asked for; asked for a component, a prefab gives its own, as in Unity.</summary>
		internal static Object As(Object asset, Type type)
		{
			if (type.IsInstanceOfType(asset))
				return asset;
			return asset is GameObject prefab && typeof(Component).IsAssignableFrom(type) ? prefab.GetComponent(type) : null;
		}

		/// <summary>A reference by name: another Resources file, else a blank placeholder for art (sprites, sounds, models: an empty prefab).</summary>
		internal static Object Reference(string name, Type type)
		{
			if (string.IsNullOrEmpty(name))
				return null;
			Object found = Resources.Load(name, type);
			if (found != null)
				return found;
			return Resources.Placeholder(name, type);
		}

		internal static Object Placeholder(string name, Type type)
		{
			if (type == typeof(GameObject))
				return new GameObject(name, false);
			if (type.IsAbstract || typeof(Component).IsAssignableFrom(type) || typeof(ScriptableObject).IsAssignableFrom(type))
				return null;
			Object placeholder = (Object)Activator.CreateInstance(type, true);
			placeholder.name = name;
			return placeholder;
		}

		internal static Type FindType(string name)
		{
			return AppDomain.CurrentDomain.GetAssemblies().SelectMany(SerializedFields.TypesOf)
				.FirstOrDefault(t => t.FullName == name || t.Name == name) ?? throw new TypeLoadException("No type " + name);
		}
	}
}
