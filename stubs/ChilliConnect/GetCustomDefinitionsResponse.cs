// Stand-in of the ChilliConnect BaaS SDK, written from the game's calls.
using System.Collections.ObjectModel;

namespace ChilliConnect
{
	/// <summary>
	/// One page of custom definitions, with the total count and the page size.
	/// </summary>
	public sealed class GetCustomDefinitionsResponse
	{
		internal GetCustomDefinitionsResponse(ReadOnlyCollection<CustomDefinition> items, int total, int page, int pageSize)
		{
			this.Items = items;
			this.Total = total;
			this.Page = page;
			this.PageSize = pageSize;
		}

		public ReadOnlyCollection<CustomDefinition> Items { get; private set; }
		public int Total { get; private set; }
		public int Page { get; private set; }
		public int PageSize { get; private set; }
	}
}
