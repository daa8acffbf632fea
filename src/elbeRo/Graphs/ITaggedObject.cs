namespace elbeRo.Graphs
{
	/// <summary>
	/// a class that allows to add a tag to an object
	/// </summary>
	public interface ITaggedObject
	{	
		/// <summary>
		/// Settable tag that CompareTag and tag-based lookups compare against.
		/// </summary>
		string Tag
		{
			get;
			set;
		}
	}
}
