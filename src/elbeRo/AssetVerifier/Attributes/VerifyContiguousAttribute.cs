using System;

namespace elbeRo.AssetVerifier.Attributes
{
	/// <summary>
	/// The asset verifier reports the list field when one of its entries is null.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
	public class VerifyContiguousAttribute : Attribute
	{
	}
}
