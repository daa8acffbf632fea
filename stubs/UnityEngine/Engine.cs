// Stand-in of the Unity engine (not the engine): the player loop. The host and the tests run the game one frame a call.
namespace UnityEngine
{
	using System.Collections.Generic;
	using System.Linq;

	public static class Engine
	{
		internal static readonly List<GameObject> GameObjects = new List<GameObject>();
		internal static readonly List<Invocation> Invokes = new List<Invocation>();
		private static readonly List<KeyValuePair<Object, float>> PendingDestroys = new List<KeyValuePair<Object, float>>();

		internal sealed class Invocation
		{
			internal MonoBehaviour Target;
			internal string Method;
			internal float Time;
			internal float Repeat;
		}

		internal static void ScheduleDestroy(Object obj, float delay) { Engine.PendingDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay)); }

		/// <summary>Runs one frame: the scene load under way, Start, Update, coroutines and Invoke, LateUpdate, then the deferred Destroy calls.</summary>
		public static void Frame(float deltaTime)
		{
			Time.Advance(deltaTime);
			SceneManagement.SceneManager.Step();
			MonoBehaviour[] behaviours = Engine.ActiveBehaviours();
			foreach (MonoBehaviour b in behaviours)
			{
				if (!b.Started && b.isActiveAndEnabled)
				{
					b.Started = true;
					Messages.Send(b, "Start");
				}
			}
			Engine.Send(behaviours, "Update");
			foreach (Invocation invocation in Engine.Invokes.Where(i => i.Time <= Time.time).ToArray())
			{
				if (invocation.Repeat > 0f)
					invocation.Time += invocation.Repeat;
				else
					Engine.Invokes.Remove(invocation);
				if (invocation.Target)
					Messages.Send(invocation.Target, invocation.Method);
			}
			foreach (MonoBehaviour b in Engine.ActiveBehaviours())
			{
				foreach (Coroutine coroutine in b.Coroutines.ToArray())
					coroutine.Step();
			}
			Engine.Send(Engine.ActiveBehaviours(), "LateUpdate");
			Engine.DestroyPending();
		}

		/// <summary>Runs frames of the given length until the given seconds of game time have passed.</summary>
		public static void Run(float seconds, float deltaTime = 1f / 30f)
		{
			for (float t = 0f; t < seconds; t += deltaTime)
				Engine.Frame(deltaTime);
		}

		/// <summary>Sends a message to every active, enabled script (OnGUI, OnApplicationPause, OnApplicationQuit, ...).</summary>
		public static void Broadcast(string message, params object[] args)
		{
			foreach (MonoBehaviour b in Engine.ActiveBehaviours())
			{
				if (b.isActiveAndEnabled || message.StartsWith("OnApplication"))
					Messages.Send(b, message, args);
			}
		}

		/// <summary>The root game objects of the scene.</summary>
		public static GameObject[] Roots { get { return Engine.GameObjects.Where(g => g.transform.parent == null).ToArray(); } }

		/// <summary>Destroys the scene and resets the clock, PlayerPrefs cache and Resources cache (for a new run or a new test).</summary>
		public static void Reset()
		{
			foreach (GameObject root in Engine.Roots)
				root.DestroyNow();
			Engine.GameObjects.Clear();
			Engine.Invokes.Clear();
			Engine.PendingDestroys.Clear();
			Time.Reset();
			PlayerPrefs.Reload();
			Resources.Clear();
		}

		private static MonoBehaviour[] ActiveBehaviours()
		{
			List<MonoBehaviour> result = new List<MonoBehaviour>();
			foreach (GameObject go in Engine.GameObjects.ToArray())
			{
				if (!go.activeInHierarchy)
					continue;
				foreach (Component c in go.Components)
				{
					if (c is MonoBehaviour b && b && b.Awoken)
						result.Add(b);
				}
			}
			return result.ToArray();
		}

		private static void Send(MonoBehaviour[] behaviours, string message)
		{
			foreach (MonoBehaviour b in behaviours)
			{
				if (b && b.isActiveAndEnabled && b.Started)
					Messages.Send(b, message);
			}
		}

		private static void DestroyPending()
		{
			foreach (KeyValuePair<Object, float> pending in Engine.PendingDestroys.Where(p => p.Value <= Time.time).ToArray())
			{
				Engine.PendingDestroys.Remove(pending);
				if (pending.Key)
					pending.Key.DestroyNow();
			}
		}
	}
}
