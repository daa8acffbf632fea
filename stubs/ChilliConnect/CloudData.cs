// Stand-in of the ChilliConnect BaaS SDK and server: the player's cloud data with attachments.
using System;
using System.Collections.Generic;

namespace ChilliConnect
{
	/// <summary>
	/// Key-value data of the logged-in player. Each key holds a value and may hold a text attachment;
	/// setting a key replaces both.
	/// </summary>
	public sealed class CloudData
	{
		private readonly ChilliConnectSdk sdk;

		internal CloudData(ChilliConnectSdk sdk)
		{
			this.sdk = sdk;
		}

		/// <summary>
		/// The stored keys among those asked for; keys never set are left out.
		/// </summary>
		public void GetPlayerData(IList<string> keys, Action<GetPlayerDataRequest, GetPlayerDataResponse> successCallback, Action<GetPlayerDataRequest, GetPlayerDataError> errorCallback)
		{
			ChilliConnectServer.Run(
				() =>
				{
					ServerPlayer player = this.sdk.Player;
					List<PlayerData> values = new List<PlayerData>();
					foreach (string key in keys)
					{
						if (player.Data.ContainsKey(key))
						{
							values.Add(new PlayerData(key, player.Attachments.ContainsKey(key)));
						}
					}
					return new GetPlayerDataResponse(values.AsReadOnly());
				},
				response => successCallback(new GetPlayerDataRequest(), response),
				error => errorCallback(new GetPlayerDataRequest(), new GetPlayerDataError(error)));
		}

		public void GetPlayerDataAttachment(string key, Action<GetPlayerDataAttachmentRequest, GetPlayerDataAttachmentResponse> successCallback, Action<GetPlayerDataAttachmentRequest, GetPlayerDataAttachmentError> errorCallback)
		{
			ChilliConnectServer.Run(
				() =>
				{
					string attachment;
					if (!this.sdk.Player.Attachments.TryGetValue(key, out attachment))
					{
						throw new InvalidOperationException("No attachment is stored under " + key + ".");
					}
					return new GetPlayerDataAttachmentResponse(attachment);
				},
				response => successCallback(new GetPlayerDataAttachmentRequest(), response),
				error => errorCallback(new GetPlayerDataAttachmentRequest(), new GetPlayerDataAttachmentError(error)));
		}

		/// <summary>
		/// Stores the value and the attachment (none when null). Either callback may be null.
		/// </summary>
		public void SetPlayerData(SetPlayerDataRequestDesc desc, Action<SetPlayerDataRequest, SetPlayerDataResponse> successCallback, Action<SetPlayerDataRequest, SetPlayerDataError> errorCallback)
		{
			ChilliConnectServer.Run(
				() =>
				{
					ServerPlayer player = this.sdk.Player;
					player.Data[desc.Key] = desc.Value;
					player.Attachments.Remove(desc.Key);
					if (desc.Attachment != null)
					{
						player.Attachments[desc.Key] = desc.Attachment;
					}
					return new SetPlayerDataResponse();
				},
				response => successCallback?.Invoke(new SetPlayerDataRequest(), response),
				error => errorCallback?.Invoke(new SetPlayerDataRequest(), new SetPlayerDataError(error)));
		}

		public void DeletePlayerData(DeletePlayerDataRequestDesc desc, Action<DeletePlayerDataRequest> successCallback, Action<DeletePlayerDataRequest, DeletePlayerDataError> errorCallback)
		{
			ChilliConnectServer.Run(
				() =>
				{
					ServerPlayer player = this.sdk.Player;
					if (!player.Data.Remove(desc.Key))
					{
						throw new InvalidOperationException("No data is stored under " + desc.Key + ".");
					}
					player.Attachments.Remove(desc.Key);
					return new DeletePlayerDataRequest();
				},
				successCallback,
				error => errorCallback(new DeletePlayerDataRequest(), new DeletePlayerDataError(error)));
		}
	}
}
