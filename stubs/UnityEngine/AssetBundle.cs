// Stand-in of the Unity engine (not the engine): an asset bundle is a data file of named objects, each written like a Resources data file (the bundle "name" is the file "name.json").
namespace UnityEngine
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Text.Json;

	/// <summary>
	/// A bundle file is one JSON object whose properties name the bundle's objects; each value has
	/// "$type" and the serialized fields ("m_Name" sets the object's name when it differs from its
	/// key). A reference names an object of the same bundle first, else a Resources file, else art
	/// (a blank placeholder). All objects are made first, then their fields set, then they wake.
	/// </summary>
	public sealed class AssetBundle : Object
	{
		private readonly Dictionary<string, Object> objects = new Dictionary<string, Object>();

		public static AssetBundle LoadFromFile(string path)
		{
			path += ".json";
			if (!File.Exists(path))
				return null;
			return AssetBundle.LoadFromText(File.ReadAllText(path), Path.GetFileNameWithoutExtension(path));
		}

		private static AssetBundle LoadFromText(string text, string name)
		{
			AssetBundle bundle = new AssetBundle();
			bundle.name = name;
			using (JsonDocument document = JsonDocument.Parse(text, new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true }))
			{
				List<KeyValuePair<Object, JsonElement>> read = new List<KeyValuePair<Object, JsonElement>>();
				foreach (JsonProperty property in document.RootElement.EnumerateObject())
				{
					Type type = Resources.FindType(property.Value.GetProperty("$type").GetString());
					Object asset = Resources.Create(type);
					asset.name = property.Name;
					bundle.objects[property.Name] = asset;
					read.Add(new KeyValuePair<Object, JsonElement>(asset, property.Value));
				}
				foreach (KeyValuePair<Object, JsonElement> item in read)
					Resources.Fill(item.Key, item.Value, bundle.Resolve);
				foreach (KeyValuePair<Object, JsonElement> item in read)
				{
					if (item.Key is ScriptableObject so)
						so.Created();
				}
			}
			return bundle;
		}

		private Object Resolve(string name, Type type)
		{
			if (string.IsNullOrEmpty(name))
				return null;
			if (this.objects.TryGetValue(name, out Object found))
				return Resources.As(found, type);
			return Resources.Reference(name, type);
		}

		public Object LoadAsset(string name, Type type)
		{
			return this.objects.TryGetValue(name, out Object found) && found ? Resources.As(found, type) : null;
		}

		public void Unload(bool unloadAllLoadedObjects)
		{
			if (unloadAllLoadedObjects)
			{
				foreach (Object asset in this.objects.Values)
					Object.DestroyImmediate(asset);
			}
			this.objects.Clear();
		}
	}
}
