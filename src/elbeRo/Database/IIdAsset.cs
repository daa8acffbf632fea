namespace elbeRo.Database
{
	/// <summary>
	/// interface for assets with unique ids. these assets can be requested from a IObjectDatabase
	/// </summary>
	public interface IIdAsset
	{	
		/// <summary>
		/// a unique asset id
		/// </summary>
		string Id
		{
			// Keys lookups in IObjectDatabase.TryGetAsset, so ids should be unique within a
			// database.
			get;
		}
	}
}
