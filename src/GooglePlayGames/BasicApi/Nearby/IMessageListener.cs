namespace GooglePlayGames.BasicApi.Nearby
{
	/// <summary>
	/// Listener interface for events from a remote game player endpoint.
	/// </summary>
	public interface IMessageListener
	{
		/// <summary>Callback indicating that a message has been received from a
		/// remote endpoint.
		///
		/// <param name="remoteEndpointId">The remote endpoint identifier that sent
		/// the data.</param>
		/// <param name="data">The data sent by the remote endpoint.</param>
		/// <param name="isReliableMessage">True if the message was sent using
		/// <see cref="IConnection.SendReliable"/>, false for
		/// <see cref="IConnection.SendUnreliable"/>.</param>
		/// <seealso cref="OnRemoteEndpointDisconnected"/>
		void OnMessageReceived(string remoteEndpointId, byte[] data,
			bool isReliableMessage);

		/// <summary>Callback indicating that a remote endpoint has disconnected.
		/// Usually you should remove the endpoint's identifier from your list of
		/// connected peers at this point.
		/// <param name="remoteEndpointId">The remote endpoint identifier for the
		/// peer that disconnected.</param>
		/// <seealso cref="OnMessageReceived"/>
		/// <seealso cref="IConnection.StopConnections"/>
		void OnRemoteEndpointDisconnected(string remoteEndpointId);
	}
}
