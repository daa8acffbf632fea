using System.Collections.Generic;
using AssetSystem.Assets;
using elbeRo.Database;
using UnityEngine;

namespace AssetSystem.Database
{
	/// <summary>
	/// A database that either holds its assets or, with UseReference, serves those of a database
	/// in an asset bundle, loaded when it is initialized.
	/// </summary>
	public abstract class AbstractGenericObjectDatabaseReference<TAsset, TDatabase, TDatabaseAsset> : AbstractGenericObjectDatabase<TAsset>
		where TAsset : ScriptableObject, IIdAsset
		where TDatabase : AbstractGenericObjectDatabaseReference<TAsset, TDatabase, TDatabaseAsset>
		where TDatabaseAsset : AbstractAsset<TDatabase>
	{
		[SerializeField]
		private bool useReference;

		[SerializeField]
		protected TDatabaseAsset reference;

		public bool UseReference
		{
			get { return useReference; }
		}

		protected override List<TAsset> Assets
		{
			get
			{
				TDatabase database = useReference && reference != null && reference.IsLoaded ? reference.GetAsset<TDatabase>() : null;
				return database != null ? database.Assets : assets;
			}
		}

		public override void Initialize()
		{
			if (useReference && reference != null)
			{
				AssetManager.Instance.LoadAssetAsync(reference);
			}
			base.Initialize();
		}

		public override void Shutdown()
		{
			if (reference != null)
			{
				reference.Unload();
			}
			base.Shutdown();
		}
	}
}
