// Stand-in of the ChilliConnect BaaS SDK, written from the game's calls.
namespace ChilliConnect
{
	/// <summary>
	/// The page (from 1) GetMetadataDefinitions asks for.
	/// </summary>
	public sealed class GetMetadataDefinitionsRequestDesc
	{
		public int? Page { get; set; }
	}
}
