namespace elbeRo.Pooling
{
	/// <summary>
	/// Interface for pools for classes found in elbeRo.Pooling
	/// </summary>
	public interface IObjectPool
	{	
		/// <summary>
		/// Frees the specified object from the pool
		/// </summary>
		/// <param name="obj">the object to free</param>
		void Free (object obj);
	}
}
