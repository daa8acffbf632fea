/*
 * Inventory item type for definitions tagged "iap", with a required InstanceKey string read from
 * custom data.
 */
namespace GarneNia.Platform.Data
{
	[System.Serializable]
	public class IAPInventoryItem : InventoryItem
	{
		public const string TypeTag = "iap";

		public const string InstanceKeyDBKey = "InstanceKey";

		/// <summary>
		/// Enforced only when the definition has dictionary custom data, because otherwise
		/// InventoryItem.Load returns true without reaching the attribute checks.
		/// </summary>
		private StringAttribute instanceKeyAttribute = new StringAttribute (InstanceKeyDBKey, DataRequirement.kRequired);

		public IAPInventoryItem() : base()
		{
			this.AddAttribute (this.instanceKeyAttribute);
		}

		#region implementation
		protected override string TypeTagEnforcer 
		{
			get
			{
				return IAPInventoryItem.TypeTag;
			}
		}
		#endregion

		public string InstanceKey
		{
			get
			{
				return this.instanceKeyAttribute.Value;
			}
		}
	}
}
