// Stand-in of the ChilliConnect BaaS SDK, written from the game's calls.
using System.Collections.ObjectModel;

namespace ChilliConnect
{
	/// <summary>
	/// One page of metadata definitions, with the total count and the page size.
	/// </summary>
	public sealed class GetMetadataDefinitionsResponse
	{
		internal GetMetadataDefinitionsResponse(ReadOnlyCollection<MetadataDefinition> items, int total, int page, int pageSize)
		{
			this.Items = items;
			this.Total = total;
			this.Page = page;
			this.PageSize = pageSize;
		}

		public ReadOnlyCollection<MetadataDefinition> Items { get; private set; }
		public int Total { get; private set; }
		public int Page { get; private set; }
		public int PageSize { get; private set; }
	}
}
