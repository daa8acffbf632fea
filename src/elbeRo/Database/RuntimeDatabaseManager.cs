/*
 * A settings asset loaded once from Resources keeps a list of object databases and indexes them by
 * the object type each one serves, building that index lazily on first use. The static members all
 * go through the loaded instance. Initialize rebuilds the index and initializes each indexed
 * database, and Shutdown runs only when all of them report initialized. The generic lookups find
 * the database registered for T and then fetch its assets by id or by index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using elbeRo.Singleton;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.Events;
using elbeRo.AssetVerifier.Attributes;

namespace elbeRo.Database {
public class RuntimeDatabaseManager : ScriptableObject , ISingleton {
	private static string fileName = "RuntimeDatabaseManager"; 
	private static RuntimeDatabaseManager instance;
	private static RuntimeDatabaseManager Instance {
		get {
			// Unity's bool check also treats a destroyed instance as missing, so it is reloaded;
			// if no asset exists at that path, this stays null.
			if (!instance) 
				instance = Resources.Load<RuntimeDatabaseManager>(fileName);
			return instance;
		}
	}

	public static bool IsInitialized {
		// An empty index counts as initialized, because All returns true when there is nothing to
		// check.
		get { return Instance.CachedDatabaseDictionary.Values.All(d => d.IsInitialized); }
	}

	[SerializeField] private bool manual;	
	[SerializeField, VerifyContiguous] private List<AbstractObjectDatabase> databases;

	private Dictionary<Type, IObjectDatabase> cachedDatabaseDictionary;
	private Dictionary<Type, IObjectDatabase> CachedDatabaseDictionary {
		get {
			if (cachedDatabaseDictionary == null)
				InitDictionary();
			return cachedDatabaseDictionary;
		}
	}

	public static int DatabaseCount {
		get {
			// This counts list entries, nulls included, so it can differ from the number of
			// indexed databases.
			return Instance.databases.Count;
		}
	}
	
	public static int InitializedDatabaseCount {
		get {
			return Instance.databases.Count(x => x.IsInitialized);
		}
	}
	
	private void OnEnable() {
		if (databases == null) {
			databases = new List<AbstractObjectDatabase>();
		}
	}
	
	private void InitDictionary() {
		cachedDatabaseDictionary = new Dictionary<Type, IObjectDatabase>();
		for (int i = 0; i < databases.Count; ++i) {
			if (databases[i] != null) { 
				AbstractObjectDatabase database = databases[i];
				// When two databases share an ObjectType, the later one replaces the earlier, so
				// only the last is initialized or found.
				cachedDatabaseDictionary[database.ObjectType] = databases[i];
			}
		}
	}

	public static void Initialize() {
		// The index is rebuilt here so that list changes made since the lazy build are picked up.
		Instance.InitDictionary();
		foreach (IObjectDatabase database in Instance.CachedDatabaseDictionary.Values) {
			database.Initialize();
		}
	}
	
	public static void Shutdown() {
		if(IsInitialized)
			foreach (IObjectDatabase database in Instance.CachedDatabaseDictionary.Values) {
				database.Shutdown();
			}
	}

	public static bool TryGetDatabase<T>(out AbstractGenericObjectDatabase<T> database) where T : ScriptableObject, IIdAsset {
		database = null;
		IObjectDatabase catalog;
		bool success = Instance.CachedDatabaseDictionary.TryGetValue(typeof(T), out catalog);
		// A type entry that is not the generic database for T yields false with a null database.
		if (success && catalog != null && catalog is AbstractGenericObjectDatabase<T>) { 
			database = (AbstractGenericObjectDatabase<T>)catalog;
			return success;
		}
		return false;
	}
	
	public static bool TryGetAsset<T>(string id, out T asset) where T : ScriptableObject , IIdAsset {
		asset = null;
		AbstractGenericObjectDatabase<T> database;
		IIdAsset iIdAsset;
		if (TryGetDatabase<T>(out database) && database.TryGetAsset(id, out iIdAsset)) {
			asset = iIdAsset as T;
			// If the stored asset is not a T, the cast gives null and this returns false.
			return asset != null;
		}
		return false;
	}
	
	public static int GetAssetCount<T>() where T : ScriptableObject , IIdAsset {
		AbstractGenericObjectDatabase<T> database;
		if (TryGetDatabase(out database)) {
			return database.GetAssetCount();
		}
		// With no database registered for T, the count is 0, and GetAssetAt below returns null.
		return 0;
	}
	
	public static T GetAssetAt<T>(int index) where T : ScriptableObject , IIdAsset {
		AbstractGenericObjectDatabase<T> database;
		if (TryGetDatabase(out database)) {
			return database.GetAssetAt(index) as T;
		}
		return null;
	}
}
}
