namespace elbeRo.Graphs
{
	/// <summary>
	/// A graph object that also carries a tag (nodes and graphs).
	/// </summary>
	public interface ITaggedGraphObject : IGraphObject, ITaggedObject
	{
	}
}
