// Stand-in of the Unity engine (not the engine): data objects that live outside the scene.
namespace UnityEngine
{
	using System;

	public class ScriptableObject : Object
	{
		private bool created;

		public static T CreateInstance<T>() where T : ScriptableObject { return (T)ScriptableObject.CreateInstance(typeof(T)); }

		public static ScriptableObject CreateInstance(Type type)
		{
			ScriptableObject instance = ScriptableObject.Construct(type);
			instance.Created();
			return instance;
		}

		/// <summary>Makes the instance without messages, so that its fields can be set before Awake (as a loaded asset is).</summary>
		internal static ScriptableObject Construct(Type type) { return (ScriptableObject)Activator.CreateInstance(type, true); }

		internal void Created()
		{
			if (this.created)
				return;
			this.created = true;
			Messages.Send(this, "Awake");
			Messages.Send(this, "OnEnable");
		}

		internal override void DestroyNow()
		{
			if (this.destroyed)
				return;
			Messages.Send(this, "OnDisable");
			Messages.Send(this, "OnDestroy");
			base.DestroyNow();
		}
	}
}
