/*
 * Inventory item type created by InventoryItemFactory for definitions tagged "episode_item"; it
 * adds no fields of its own.
 */
namespace GarneNia.Platform.Data
{
	[System.Serializable]
	public class EpisodeInventoryItem : InventoryItem
	{
		public const string TypeTag = "episode_item";

		public EpisodeInventoryItem() : base()
		{
	
		}

		#region implementation
		protected override string TypeTagEnforcer 
		{
			get
			{
				return EpisodeInventoryItem.TypeTag;
			}
		}
		#endregion

	}
}
