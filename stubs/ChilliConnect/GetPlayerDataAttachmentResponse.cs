// Stand-in of the ChilliConnect BaaS SDK, written from the game's calls.
namespace ChilliConnect
{
	/// <summary>
	/// The attachment stored under a key.
	/// </summary>
	public sealed class GetPlayerDataAttachmentResponse
	{
		internal GetPlayerDataAttachmentResponse(string attachment)
		{
			this.Attachment = attachment;
		}

		public string Attachment { get; private set; }
	}
}
