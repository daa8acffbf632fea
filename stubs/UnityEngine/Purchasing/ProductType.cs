// Stand-in of Unity IAP (not a store): how a product is bought: used up, kept, or renewed.
namespace UnityEngine.Purchasing
{
	public enum ProductType
	{
		Consumable,
		NonConsumable,
	}
}
