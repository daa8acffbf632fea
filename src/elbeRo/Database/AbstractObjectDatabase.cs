using System;
using System.Collections.Generic;
using UnityEngine;

namespace elbeRo.Database
{
	/// <summary>
	/// A database asset of id assets of one type, listed by the RuntimeDatabaseManager.
	/// </summary>
	public abstract class AbstractObjectDatabase : ScriptableObject, IObjectDatabase
	{
		public abstract Type ObjectType
		{
			get;
		}

		public abstract bool IsInitialized
		{
			get;
		}

		public abstract bool TryGetAsset(string id, out IIdAsset asset);

		public abstract int GetAssetCount();

		public abstract IIdAsset GetAssetAt(int index);

		public abstract List<IIdAsset> FindAll(Predicate<IIdAsset> predicate);

		public abstract IIdAsset FindFirst(Predicate<IIdAsset> predicate);

		public abstract void Initialize();

		public abstract void Shutdown();
	}
}
