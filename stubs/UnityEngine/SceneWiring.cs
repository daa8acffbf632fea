// Stand-in of the Unity engine (not the engine): adds a component as a scene holds it, its serialized references filled, for the host and the tests.
namespace UnityEngine
{
	using System;
	using System.Linq;
	using System.Reflection;

	/// <summary>
	/// Unity fills a component's references from the scene before Awake. AddComponent does that here: a null
	/// field of a GameObject or Component type gets a new child object named after the field (a field named as a
	/// prefab gets an object outside the scene, which gets no messages), an art field (Sprite, Texture2D, AudioClip,
	/// Material, ...) a blank placeholder, and an asset field (a ScriptableObject: a sound, settings) a blank asset
	/// named after the field. The new components are wired the same way, a few levels deep.
	/// </summary>
	public static class SceneWiring
	{
		private const int MaxDepth = 4;

		public static T AddComponent<T>(GameObject gameObject) where T : Component { return (T)SceneWiring.AddComponent(gameObject, typeof(T)); }

		/// <summary>Adds the component, wires its references and only then sends Awake and OnEnable (on an active object).</summary>
		public static Component AddComponent(GameObject gameObject, Type type)
		{
			return SceneWiring.Add(gameObject, type, 0);
		}

		private static Component Add(GameObject gameObject, Type type, int depth)
		{
			if (typeof(Transform).IsAssignableFrom(type))
				return gameObject.transform;
			Component component = (Component)Activator.CreateInstance(type, true);
			gameObject.Components.Add(component);
			component.Attach(gameObject);
			if (depth < SceneWiring.MaxDepth)
				SceneWiring.Wire(component, depth);
			if (gameObject.activeInHierarchy)
				component.Activated();
			return component;
		}

		private static void Wire(Component component, int depth)
		{
			foreach (FieldInfo field in SerializedFields.Fields(component.GetType()))
			{
				Type type = field.FieldType;
				if (!typeof(Object).IsAssignableFrom(type) || (Object)field.GetValue(component))
					continue;
				if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
				{
					Type concrete = SceneWiring.Concrete(type);
					if (concrete == null)
						continue;
					bool prefab = field.Name.IndexOf("prefab", StringComparison.OrdinalIgnoreCase) >= 0;
					GameObject child = new GameObject(field.Name, false);
					Component added = concrete == typeof(GameObject) ? null : SceneWiring.Add(child, concrete, depth + 1);
					if (!prefab)
						child.transform.SetParent(component.transform, false);
					field.SetValue(component, added != null ? (object)added : child);
				}
				else if (typeof(ScriptableObject).IsAssignableFrom(type) && !type.IsAbstract)
				{
					ScriptableObject asset = ScriptableObject.CreateInstance(type);
					asset.name = field.Name;
					field.SetValue(component, asset);
				}
				else
				{
					field.SetValue(component, Resources.Placeholder(field.Name, type));
				}
			}
		}

		/// <summary>The type itself, or for an abstract component type the first concrete one of the engine or of the type's assembly; null when there is none.</summary>
		private static Type Concrete(Type type)
		{
			if (!type.IsAbstract)
				return type;
			return SerializedFields.TypesOf(typeof(SceneWiring).Assembly).Concat(SerializedFields.TypesOf(type.Assembly))
				.FirstOrDefault(t => !t.IsAbstract && !t.IsGenericTypeDefinition && type.IsAssignableFrom(t));
		}
	}
}
