namespace elbeRo.Singleton
{
	/// <summary>
	/// Marks a type of which only one instance exists at a time.
	/// </summary>
	public interface ISingleton
	{
	}
}
