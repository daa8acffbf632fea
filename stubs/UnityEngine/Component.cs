// Stand-in of the Unity engine (not the engine): a component of a game object.
namespace UnityEngine
{
	using System.Collections.Generic;

	public class Component : Object
	{
		private GameObject owner;
		private bool awoken;

		public GameObject gameObject { get { return this.owner; } }

		public Transform transform { get { return this.owner.transform; } }

		public override string name { get { return this.owner != null ? this.owner.name : base.name; } set { if (this.owner != null) this.owner.name = value; else base.name = value; } }

		internal void Attach(GameObject owner) { this.owner = owner; }

		internal bool Awoken { get { return this.awoken; } }

		/// <summary>The game object became active in the hierarchy (or the component was added to an active one).</summary>
		internal virtual void Activated()
		{
			if (!this.awoken)
			{
				this.awoken = true;
				Messages.Send(this, "Awake");
			}
		}

		internal virtual void Deactivated() { }

		internal virtual void Removed(bool wasActive)
		{
			if (wasActive)
				this.Deactivated();
			if (this.awoken)
				Messages.Send(this, "OnDestroy");
			this.destroyed = true;
		}

		internal override void DestroyNow()
		{
			if (this.destroyed)
				return;
			// Destroying a Transform here destroys its whole game object; Unity refuses and logs
			// an error instead.
			if (this is Transform)
			{
				this.owner.DestroyNow();
				return;
			}
			this.Removed(this.owner.activeInHierarchy);
			this.owner.Components.Remove(this);
		}

		public T GetComponent<T>() { return this.owner.GetComponent<T>(); }

		public T[] GetComponents<T>() { return this.owner.GetComponents<T>(); }

		public T GetComponentInChildren<T>() { return this.owner.GetComponentInChildren<T>(); }

		public T[] GetComponentsInChildren<T>() { return this.owner.GetComponentsInChildren<T>(); }

		public T[] GetComponentsInChildren<T>(bool includeInactive) { return this.owner.GetComponentsInChildren<T>(includeInactive); }

		public void GetComponentsInChildren<T>(bool includeInactive, List<T> result) { this.owner.GetComponentsInChildren(includeInactive, result); }

		public T GetComponentInParent<T>() { return this.owner.GetComponentInParent<T>(); }

		public void SendMessage(string methodName) { this.owner.SendMessage(methodName); }
	}
}
