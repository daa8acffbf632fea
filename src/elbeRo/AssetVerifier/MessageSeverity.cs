namespace elbeRo.AssetVerifier
{
	/// <summary>
	/// the level of severity a AssetMessage can have
	/// </summary>
	public enum MessageSeverity
	{
		/// <summary>
		/// Values start at 1, so a zero default is not a defined severity.
		/// </summary>
		Internal = 1,
		Info = 2,
		Warning = 3,
		Error = 4,
	}
}
