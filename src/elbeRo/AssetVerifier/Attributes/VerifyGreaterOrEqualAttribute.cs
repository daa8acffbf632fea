using System;

namespace elbeRo.AssetVerifier.Attributes
{
	/// <summary>
	/// The asset verifier reports the numeric field when its value is less than the given minimum.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
	public class VerifyGreaterOrEqualAttribute : Attribute
	{
		public VerifyGreaterOrEqualAttribute(int value)
		{
			Value = value;
		}

		/// <summary>
		/// The smallest value the field may hold.
		/// </summary>
		public int Value { get; private set; }
	}
}
