/*
 * Inventory item type created by InventoryItemFactory for definitions tagged
 * "premium_choice_item"; it adds no fields.
 */
namespace GarneNia.Platform.Data
{
	[System.Serializable]
	public class PremiumChoiceInventoryItem : InventoryItem
	{
		public const string TypeTag = "premium_choice_item";

		public PremiumChoiceInventoryItem() : base()
		{

		}

		#region implementation
		protected override string TypeTagEnforcer 
		{
			get
			{
				return PremiumChoiceInventoryItem.TypeTag;
			}
		}
		#endregion
	}
}
