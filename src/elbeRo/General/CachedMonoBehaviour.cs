using UnityEngine;

namespace elbeRo.General
{
	/// <summary>
	/// A MonoBehaviour that looks up its Transform, GameObject and RectTransform once and keeps them.
	/// </summary>
	public class CachedMonoBehaviour : MonoBehaviour
	{
		private Transform transformCache;
		private GameObject gameObjectCache;

		/// <summary>
		/// True once the application has started to quit; teardown code that would touch other
		/// objects is skipped then.
		/// </summary>
		public static bool IsApplicationShuttingDown { get; private set; }

		/// <summary>
		/// The transform of this component, looked up once.
		/// </summary>
		public Transform cachedTransform
		{
			get
			{
				if (transformCache == null)
				{
					transformCache = transform;
				}

				return transformCache;
			}
		}

		/// <summary>
		/// The game object of this component, looked up once.
		/// </summary>
		public GameObject cachedGameObject
		{
			get
			{
				if (gameObjectCache == null)
				{
					gameObjectCache = gameObject;
				}

				return gameObjectCache;
			}
		}

		/// <summary>
		/// The transform as a RectTransform, or null on an object that is not a UI element.
		/// </summary>
		public RectTransform cachedRectTransform
		{
			get
			{
				return cachedTransform as RectTransform;
			}
		}

		protected virtual void Awake()
		{
		}

		protected virtual void OnEnable()
		{
		}

		protected virtual void OnApplicationQuit()
		{
			IsApplicationShuttingDown = true;
		}
	}
}
