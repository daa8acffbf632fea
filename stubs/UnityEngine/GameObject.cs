// Stand-in of the Unity engine (not the engine): a game object with its components and active state.
namespace UnityEngine
{
	using System;
	using System.Collections.Generic;
	using System.Linq;

	/// <summary>
	/// Imitates Unity's game object. It holds a list of components with the transform first, and an
	/// active flag that, together with the parents' flags and whether the object is in the scene,
	/// gives activeInHierarchy. Changes in activity travel down the children as Activated or
	/// Deactivated calls. Clone builds the copy outside the scene in two passes: first it maps each
	/// object and component to its new counterpart, then it copies fields through that map. Only
	/// after that does the copy enter the scene.
	/// </summary>
	public sealed class GameObject : Object
	{
		internal readonly List<Component> Components = new List<Component>();
		private bool active = true;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name) : this(name, true) { }

		public GameObject(string name, params Type[] components) : this(name, true)
		{
			foreach (Type type in components)
				this.AddComponent(type);
		}

		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			this.InScene = inScene;
			// Every object gets a RectTransform as its transform here, even outside any UI; Unity
			// gives a new game object a plain Transform.
			this.Components.Add(new RectTransform());
			this.Components[0].Attach(this);
			if (inScene)
				Engine.GameObjects.Add(this);
		}

		/// <summary>False for an object kept outside the scene (a prefab): it gets no messages.</summary>
		internal bool InScene { get; private set; }

		/// <summary>Kept with DontDestroyOnLoad: a scene load leaves the object (a root) in place.</summary>
		internal bool KeptOnLoad { get; set; }

		public GameObject gameObject { get { return this; } }

		public Transform transform { get { return (Transform)this.Components[0]; } }

		public bool activeSelf { get { return this.active; } }

		public bool activeInHierarchy
		{
			get
			{
				if (!this.InScene || !this.active)
					return false;
				Transform parent = this.transform.parent;
				return parent == null || parent.gameObject.activeInHierarchy;
			}
		}

		public int layer { get; set; }

		/// <summary>
		/// Any string is accepted as a tag in this stub; Unity throws when the tag is not defined
		/// in the project.
		/// </summary>
		public string tag { get; set; } = "Untagged";

		public void SetActive(bool value)
		{
			if (this.active == value)
				return;
			bool wasActive = this.activeInHierarchy;
			this.active = value;
			if (this.activeInHierarchy != wasActive)
				this.HierarchyActiveChanged(!wasActive);
		}

		/// <summary>Sends Awake/OnEnable or OnDisable down the hierarchy, as Unity does when activity changes.</summary>
		internal void HierarchyActiveChanged(bool nowActive)
		{
			foreach (Component component in this.Components.ToArray())
			{
				if (this.activeInHierarchy != nowActive)
					return;
				if (nowActive)
					component.Activated();
				else
					component.Deactivated();
			}
			foreach (Transform child in this.transform.Children.ToArray())
			{
				if (child.gameObject.active && this.activeInHierarchy == nowActive)
					child.gameObject.HierarchyActiveChanged(nowActive);
			}
		}

		public T AddComponent<T>() where T : Component { return (T)this.AddComponent(typeof(T)); }

		public Component AddComponent(Type componentType)
		{
			if (typeof(Transform).IsAssignableFrom(componentType))
				return this.transform;
			Component component = (Component)Activator.CreateInstance(componentType, true);
			this.Components.Add(component);
			component.Attach(this);
			if (this.activeInHierarchy)
				component.Activated();
			return component;
		}

		public Component GetComponent(Type type) { return this.Components.FirstOrDefault(c => type.IsInstanceOfType(c) && c); }

		public T GetComponent<T>() { return (T)(object)this.GetComponent(typeof(T)); }

		public T[] GetComponents<T>() { return this.Components.Where(c => c).OfType<T>().ToArray(); }

		public T GetComponentInChildren<T>() { return this.GetComponentInChildren<T>(false); }

		public T GetComponentInChildren<T>(bool includeInactive) { return this.GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }

		public T[] GetComponentsInChildren<T>() { return this.GetComponentsInChildren<T>(false); }

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> result = new List<T>();
			this.GetComponentsInChildren(includeInactive, result);
			return result.ToArray();
		}

		public void GetComponentsInChildren<T>(bool includeInactive, List<T> result)
		{
			result.Clear();
			this.CollectInChildren(includeInactive, result);
		}

		private void CollectInChildren<T>(bool includeInactive, List<T> result)
		{
			if (!includeInactive && !this.activeInHierarchy && this.InScene)
				return;
			result.AddRange(this.GetComponents<T>());
			foreach (Transform child in this.transform.Children)
				child.gameObject.CollectInChildren(includeInactive, result);
		}

		/// <summary>
		/// This stub also returns components found on inactive parents; Unity's
		/// GetComponentInParent without arguments skips inactive game objects.
		/// </summary>
		public T GetComponentInParent<T>()
		{
			for (Transform t = this.transform; t != null; t = t.parent)
			{
				T found = t.gameObject.GetComponent<T>();
				if (found != null)
					return found;
			}
			return default(T);
		}

		public void SendMessage(string methodName) { this.SendMessage(methodName, null); }

		public void SendMessage(string methodName, object value)
		{
			foreach (Component component in this.Components.ToArray())
				Messages.Send(component, methodName, value == null ? null : new[] { value });
		}

		public static GameObject Find(string name)
		{
			if (name.Contains("/"))
			{
				string[] path = name.Split('/');
				foreach (GameObject root in Engine.GameObjects.Where(g => g.activeInHierarchy && g.transform.parent == null && g.name == path[0]))
				{
					Transform found = root.transform.Find(string.Join("/", path.Skip(1)));
					if (found != null && found.gameObject.activeInHierarchy)
						return found.gameObject;
				}
				return null;
			}
			return Engine.GameObjects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}

		internal GameObject Clone(Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(this.name + (map.Count == 0 ? "(Clone)" : string.Empty), false);
			copy.active = this.active;
			copy.layer = this.layer;
			copy.tag = this.tag;
			this.MapHierarchy(copy, map);
			this.CopyHierarchy(map);
			if (parent != null)
				copy.transform.SetParent(parent, false);
			copy.EnterScene(parent == null || parent.gameObject.InScene);
			return copy;
		}

		private void MapHierarchy(GameObject copy, Dictionary<Object, Object> map)
		{
			map[this] = copy;
			map[this.transform] = copy.transform;
			for (int i = 1; i < this.Components.Count; i++)
			{
				Component c = (Component)Activator.CreateInstance(this.Components[i].GetType(), true);
				copy.Components.Add(c);
				c.Attach(copy);
				map[this.Components[i]] = c;
			}
			foreach (Transform child in this.transform.Children)
			{
				GameObject childCopy = new GameObject(child.gameObject.name, false);
				childCopy.active = child.gameObject.active;
				childCopy.layer = child.gameObject.layer;
				childCopy.tag = child.gameObject.tag;
				childCopy.transform.SetParent(copy.transform, false);
				child.gameObject.MapHierarchy(childCopy, map);
			}
		}

		private void CopyHierarchy(Dictionary<Object, Object> map)
		{
			foreach (Component c in this.Components)
				SerializedFields.CopyFields(c, map[c], map);
			foreach (Transform child in this.transform.Children)
				child.gameObject.CopyHierarchy(map);
		}

		/// <summary>Puts a game object made outside the scene into it, sending Awake and OnEnable where it is active.</summary>
		internal void EnterScene(bool inScene)
		{
			if (!inScene || this.InScene)
				return;
			this.MarkInScene();
			if (this.activeInHierarchy)
				this.HierarchyActiveChanged(true);
		}

		private void MarkInScene()
		{
			this.InScene = true;
			Engine.GameObjects.Add(this);
			foreach (Transform child in this.transform.Children)
				child.gameObject.MarkInScene();
		}

		internal override void DestroyNow()
		{
			if (this.destroyed)
				return;
			bool wasActive = this.activeInHierarchy;
			for (int i = this.Components.Count - 1; i >= 0; i--)
				this.Components[i].Removed(wasActive);
			foreach (Transform child in this.transform.Children.ToArray())
				child.gameObject.DestroyNow();
			if (this.transform.parent != null)
				this.transform.parent.Children.Remove(this.transform);
			Engine.GameObjects.Remove(this);
			base.DestroyNow();
		}
	}
}
