// Stand-in of the Unity engine (not the engine): the base of every engine object, with Unity's null semantics.
namespace UnityEngine
{
	using System;
	using System.Collections.Generic;
	using System.Linq;

	public enum HideFlags { HideInHierarchy = 1, NotEditable = 8, DontSave = 52, HideAndDontSave = 61 }

	public class Object
	{
		private static int nextId;
		private readonly int instanceId = ++Object.nextId;
		private string objectName = string.Empty;

		internal bool destroyed;

		public virtual string name { get { return this.objectName; } set { this.objectName = value; } }

		public HideFlags hideFlags { get; set; }

		public override string ToString() { return this.name + " (" + this.GetType().FullName + ")"; }

		public override bool Equals(object other) { return other is Object o ? this == o : (other == null && !this); }

		public override int GetHashCode() { return this.instanceId; }

		public static bool operator ==(Object x, Object y)
		{
			bool xNull = (object)x == null || x.destroyed;
			bool yNull = (object)y == null || y.destroyed;
			if (xNull || yNull)
				return xNull && yNull;
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y) { return !(x == y); }

		public static implicit operator bool(Object exists) { return (object)exists != null && !exists.destroyed; }

		public static void Destroy(Object obj) { Object.Destroy(obj, 0f); }

		public static void Destroy(Object obj, float t)
		{
			if (obj)
				Engine.ScheduleDestroy(obj, t);
		}

		public static void DestroyImmediate(Object obj)
		{
			if (obj)
				obj.DestroyNow();
		}

		/// <summary>Keeps the target's root game object when a scene load removes the objects of the scene it leaves.</summary>
		public static void DontDestroyOnLoad(Object target)
		{
			// Here a child's whole root game object is kept, while Unity keeps only root game
			// objects (or components on them) and logs a warning for a child.
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null)
				go.transform.root.gameObject.KeptOnLoad = true;
		}

		internal virtual void DestroyNow() { this.destroyed = true; }

		public static Object FindObjectOfType(Type type) { return Object.FindObjectsOfType(type).FirstOrDefault(); }

		/// <summary>
		/// Only components of active game objects are searched here, so asking for the GameObject
		/// type finds nothing, while Unity returns the active game objects.
		/// </summary>
		public static Object[] FindObjectsOfType(Type type)
		{
			return Engine.GameObjects.Where(g => g.activeInHierarchy).SelectMany(g => g.Components).Where(c => type.IsInstanceOfType(c)).Cast<Object>().ToArray();
		}

		public static T[] FindObjectsOfType<T>() where T : Object { return Object.FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }

		public static T Instantiate<T>(T original) where T : Object { return (T)Object.Instantiate((Object)original, null); }

		public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Object.Instantiate((Object)original, parent); }

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
		{
			T copy = (T)Object.Instantiate((Object)original, parent);
			GameObject go = copy as GameObject ?? (copy as Component)?.gameObject;
			if (go != null)
			{
				go.transform.position = position;
				go.transform.rotation = rotation;
			}
			return copy;
		}

		/// <summary>Copies an object as Unity does: a game object with its children and components, or a component's whole game object.</summary>
		public static Object Instantiate(Object original, Transform parent)
		{
			if (!original)
				throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject go = original as GameObject;
			Component component = original as Component;
			if (component != null)
				go = component.gameObject;
			if (go != null)
			{
				GameObject copy = go.Clone(parent, new Dictionary<Object, Object>());
				if (component != null)
					return copy.Components[go.Components.IndexOf(component)];
				return copy;
			}
			Object clone = SerializedFields.Copy(original, new Dictionary<Object, Object>());
			clone.name = original.name + "(Clone)";
			if (clone is ScriptableObject so)
				so.Created();
			return clone;
		}
	}
}
