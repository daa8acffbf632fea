// Stand-in of the ChilliConnect BaaS SDK, written from the game's calls.
namespace ChilliConnect
{
	/// <summary>
	/// The page (from 1) GetInventoryDefinitions asks for.
	/// </summary>
	public sealed class GetInventoryDefinitionsRequestDesc
	{
		public int? Page { get; set; }
	}
}
