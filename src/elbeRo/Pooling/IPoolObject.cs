namespace elbeRo.Pooling
{
	/// <summary>
	/// Interface to flag an Object in a pool
	/// </summary>
	public interface IPoolObject
	{
		/// <summary>
		/// Called when the object is returned to a pool
		/// </summary>
		void OnReturnedToPool ();
	}
}
