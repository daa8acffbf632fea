using System;
using System.Collections.Generic;


namespace elbeRo.Database
{
	/// <summary>
	/// the interface contract for a databse holding data basaes
	/// </summary>
	public interface IObjectDatabase
	{
		/// <summary>
		/// the data in that is in this database instance
		/// </summary>
		Type ObjectType
		{
			get;
		}
		
		/// <summary>
		/// returns <c>true</c> if the database is initilized
		/// </summary>
		bool IsInitialized
		{
			get;
		}
		/// <summary>
		/// Try pattern: returns false when no asset has the id.
		/// </summary>
		bool TryGetAsset(string id, out IIdAsset asset);
		int GetAssetCount();
		/// <summary>
		/// Index runs from 0 to GetAssetCount() - 1.
		/// </summary>
		IIdAsset GetAssetAt(int index);
		List<IIdAsset> FindAll (Predicate<IIdAsset> predicate);
		/// <summary>
		/// FindFirst returns a single match where FindAll returns every match.
		/// </summary>
		IIdAsset FindFirst (Predicate<IIdAsset> predicate);
		
		/// <summary>
		/// once the configuration has been done, this method should be used to prepare the data base for active use.
		/// this method may be called more than once at run time
		/// </summary>
		void Initialize();
		
		/// <summary>
		/// the database is released at this point
		/// </summary>
		void Shutdown();
	}
}
