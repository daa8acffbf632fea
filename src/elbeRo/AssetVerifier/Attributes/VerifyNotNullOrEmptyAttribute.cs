using System;

namespace elbeRo.AssetVerifier.Attributes
{
	/// <summary>
	/// The asset verifier reports the field when the string or collection is null or empty.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
	public class VerifyNotNullOrEmptyAttribute : Attribute
	{
		/// <summary>
		/// The severity the asset verifier reports a failed check with.
		/// </summary>
		public MessageSeverity Serverity { get; set; } = MessageSeverity.Error;
	}
}
