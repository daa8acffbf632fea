/*
 * A database of assets of one type, looked up by id. Lookups by id use a dictionary built from
 * Assets on first use. Initialize and Shutdown drop that dictionary, so the next lookup rebuilds
 * it from whatever Assets returns then.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace elbeRo.Database
{
	/// <summary>
	/// A database of assets of type T, looked up by id.
	/// </summary>
	public abstract class AbstractGenericObjectDatabase<T> : AbstractObjectDatabase where T : ScriptableObject, IIdAsset
	{
		[SerializeField]
		protected List<T> assets;

		/// <summary>
		/// Null until the first TryGetAsset after Initialize or Shutdown.
		/// </summary>
		private Dictionary<string, T> assetsById;

		private bool initialized;

		public override Type ObjectType
		{
			get { return typeof(T); }
		}

		public override bool IsInitialized
		{
			get { return initialized; }
		}

		/// <summary>
		/// The assets the lookups serve.
		/// </summary>
		protected virtual List<T> Assets
		{
			get { return assets; }
		}

		protected virtual void OnEnable()
		{
			if (assets == null)
			{
				assets = new List<T>();
			}
		}

		public override void Initialize()
		{
			// A subclass that changes what Assets returns before calling this gets its later
			// lookups from the new list.
			assetsById = null;
			initialized = true;
		}

		public override void Shutdown()
		{
			assetsById = null;
			initialized = false;
		}

		public override bool TryGetAsset(string id, out IIdAsset asset)
		{
			T found = null;
			// Dictionary lookups throw on a null key, so a null id simply finds nothing.
			if (id != null)
			{
				AssetsById.TryGetValue(id, out found);
			}
			asset = found;
			return found != null;
		}

		public override int GetAssetCount()
		{
			return Assets.Count;
		}

		public override IIdAsset GetAssetAt(int index)
		{
			// Unlike FindAll and FindFirst, this can return a null entry.
			return Assets[index];
		}

		public override List<IIdAsset> FindAll(Predicate<IIdAsset> predicate)
		{
			return Assets.FindAll(a => a != null && predicate(a)).ConvertAll<IIdAsset>(a => a);
		}

		public override IIdAsset FindFirst(Predicate<IIdAsset> predicate)
		{
			return Assets.Find(a => a != null && predicate(a));
		}

		private Dictionary<string, T> AssetsById
		{
			get
			{
				if (assetsById == null)
				{
					assetsById = new Dictionary<string, T>();
					foreach (T asset in Assets)
					{
						if (asset != null && !string.IsNullOrEmpty(asset.Id))
						{
							// Entries that are null or have no id are left out. When ids repeat,
							// the later entry wins: with id "a" at indexes 0 and 3, the entry at 3
							// is found.
							assetsById[asset.Id] = asset;
						}
					}
				}
				return assetsById;
			}
		}
	}
}
