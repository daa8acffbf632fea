using System;

namespace elbeRo.AssetVerifier.Attributes
{
	/// <summary>
	/// The asset verifier reports the string field when the localization has no text for the key it holds.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
	public class VerifyLocalizationAvailableAttribute : Attribute
	{
		/// <summary>
		/// The severity the asset verifier reports a failed check with.
		/// </summary>
		public MessageSeverity Serverity { get; set; } = MessageSeverity.Error;
	}
}
