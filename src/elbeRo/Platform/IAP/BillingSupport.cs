/*
 * One of four states for billing support: Unknow, Pending, Yes or No.
 */
namespace elbeRo.Platform.IAP
{
	public enum BillingSupport
	{
		Unknow,
		Pending,
		Yes,
		No
	}
}
