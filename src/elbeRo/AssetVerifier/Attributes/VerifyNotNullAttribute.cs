using System;

namespace elbeRo.AssetVerifier.Attributes
{
	/// <summary>
	/// The asset verifier reports the field when it holds no reference.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
	public class VerifyNotNullAttribute : Attribute
	{
	}
}
