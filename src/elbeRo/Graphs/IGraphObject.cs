namespace elbeRo.Graphs
{
	/// <summary>
	/// interface contract for aobjects in graphs
	/// </summary>
	public interface IGraphObject
	{
		/// <summary>
		/// Guid identifies the object, GuidHash gives cheaper integer lookups, and InitGuid assigns
		/// the value.
		/// </summary>
		string Guid
		{
			get;
		}
		int GuidHash
		{
			get;
		}
		IGraphController Controller
		{
			get;
		}
		void InitGuid();
	}
}
