using System;
using System.Runtime.Serialization;
using UnityEngine;

namespace elbeRo.Database
{
	/// <summary>
	/// A saved reference to an id asset: only the id is stored, and the asset is looked up in the
	/// runtime databases when first asked for.
	/// </summary>
	[Serializable]
	[DataContract]
	public class AssetRef<T> where T : ScriptableObject, IIdAsset
	{
		[SerializeField]
		[DataMember]
		private string id;

		[NonSerialized]
		[IgnoreDataMember]
		private T asset;

		public AssetRef(string id)
		{
			this.id = id;
		}

		public AssetRef(T asset)
		{
			this.asset = asset;
			id = asset ? asset.Id : IdAsset.InvalidId;
		}

		/// <summary>
		/// Null for the invalid id or an id no database holds.
		/// </summary>
		public T Asset
		{
			get
			{
				if (!asset && !string.IsNullOrEmpty(id))
				{
					RuntimeDatabaseManager.TryGetAsset<T>(id, out asset);
				}
				return asset;
			}
		}

		public static implicit operator AssetRef<T>(T asset)
		{
			return new AssetRef<T>(asset);
		}

		public static implicit operator T(AssetRef<T> assetRef)
		{
			return assetRef != null ? assetRef.Asset : null;
		}
	}
}
