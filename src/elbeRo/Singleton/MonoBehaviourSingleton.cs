namespace elbeRo.Singleton
{
	using UnityEngine;
	using elbeRo.General;
	
	[AddComponentMenu("")]
	public class MonoBehaviourSingleton <T> : CachedMonoBehaviour, ISingleton
	    where T : MonoBehaviour, ISingleton
    {
		/// <summary>
		/// This value is set to true after the component is successfully initialized.
		/// </summary>
		public static bool IsInitialized { get; private set; }
		
		/// <summary>
		/// Static singleton property.
		/// </summary>
		public static T Instance
        {
			get 
			{
				// In edit mode Awake may not have run yet, so the instance is looked up in the
				// scene on demand. In play mode this returns only what Awake assigned, which may
				// be null.
				if(Application.isEditor && !Application.isPlaying)
				{
					if(MonoBehaviourSingleton<T>.instance != null)
						return MonoBehaviourSingleton<T>.instance;
										
					MonoBehaviourSingleton<T>.instance = (T)GameObject.FindObjectOfType(typeof(T));
				}
				
				return MonoBehaviourSingleton<T>.instance;
			}
		}
		
		protected static T instance;

		/// <summary>
		/// Final overrides MonoBehaviour.Awake().  Initializes Singleton and destroys redundant
		/// instances if they exist.
		/// </summary>
		protected sealed override void Awake()
        {
			base.Awake();

			//If this MonoBehaviourSingleton already exists, but this object is a different instance, destroy it.
			if(MonoBehaviourSingleton<T>.instance != null && this as T != MonoBehaviourSingleton<T>.instance)
			{
			    if(Application.isPlaying)
				{
					Destroy(this.gameObject);
				}
				
				return;
			}
			
			MonoBehaviourSingleton<T>.instance = this as T;
			
			// IsInitialized is static per closed type T. OnAwake runs before the flag is set and
			// OnInitialized runs after it, so callbacks can tell the two phases apart.
			if(!MonoBehaviourSingleton<T>.IsInitialized)
			{
                //Need to keep this members set order.
				OnAwake();
				
				MonoBehaviourSingleton<T>.IsInitialized = true;
				
				OnInitialized();
			}

            if(DoNotDestroyOnLoad && Application.isPlaying)
            {
                // The root object is kept, not just this object, so the whole hierarchy containing
                // the singleton survives scene loads.
                DontDestroyOnLoad(this.transform.root.gameObject);
            }
		}
		
		/// <summary>
		/// Unity3D Start() function override.
		/// </summary>
		void Start()
        {
			// OnStart is skipped if the singleton was shut down before Start ran.
			if(MonoBehaviourSingleton<T>.IsInitialized)
			{
				OnStart();	
			}
		}
		
		/// <summary>
		/// OnStart() is a virtual override of MonoBehaviour.Start().
		/// </summary>
		protected virtual void OnStart()
        {

		}
		
	    /// <summary>
        /// OnAwake is called when the singleton is first created.
        /// </summary>
		protected virtual void OnAwake()
        {
			
		}

        /// <summary>
        /// Should this singleton be kept and not destroyed when we load a new level.
        /// Default is to not destroy the root object on load.
        /// This should be overridden to false for WeakSingleton Behaviour
        /// </summary>
        protected virtual bool DoNotDestroyOnLoad
        {
            get
            {
                return true;
            }
        }
        /// <summary>
        /// Destroys the singleton instance if it matches.
        /// </summary>
        protected virtual void OnDestroy()
        {
            // Only the registered instance clears the static state, and nothing is cleared during
            // application shutdown. IsInitialized is false during OnShutdown, but Instance still
            // points here until it returns.
            if(CachedMonoBehaviour.IsApplicationShuttingDown == false && MonoBehaviourSingleton<T>.instance == this as T)
			{
				MonoBehaviourSingleton<T>.IsInitialized = false;

				OnShutdown();

				MonoBehaviourSingleton<T>.instance = null;
			}
		}
		
		/// <summary>
	    /// Called once the component is successfully initialized.
        /// </summary>
		protected virtual void OnInitialized()
        {

		}
		
	    /// <summary>
	    /// Called right before the component is going to be destroyed.
        /// </summary>
		protected virtual void OnShutdown()
        {

		}
	}
	
	/// <summary>
	/// This singleton will not call DontDestroyOnLoad so will need to be assigned to each scene we require it.
	/// </summary>
    public class WeakMonoBehaviourSingleton <T> : MonoBehaviourSingleton<T>
        where T : MonoBehaviour, ISingleton
    {
        protected override bool DoNotDestroyOnLoad
        {
            get
            {
                return false;
            }            
        }
    }
}
