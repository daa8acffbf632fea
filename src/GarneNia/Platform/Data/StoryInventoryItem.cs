/*
 * Inventory item type for definitions tagged "story_item", created by InventoryItemFactory; it
 * adds no fields.
 */
namespace GarneNia.Platform.Data
{
	[System.Serializable]
	public class StoryInventoryItem : InventoryItem
	{
		public const string TypeTag = "story_item";

		public StoryInventoryItem() : base()
		{

		}

		#region implementation
		protected override string TypeTagEnforcer 
		{
			get
			{
				return StoryInventoryItem.TypeTag;
			}
		}
		#endregion

	}
}
