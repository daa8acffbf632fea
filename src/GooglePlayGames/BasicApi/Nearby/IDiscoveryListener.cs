namespace GooglePlayGames.BasicApi.Nearby
{
	/// <summary>
	/// Listener interface for events related to device discovery and connection.
	/// </summary>
	public interface IDiscoveryListener
	{
		/// <summary>
		/// Called when a device has been found that can accept connections. Once a
		/// device is found, you can request a connection to it.
		/// </summary>
		///
		/// <param name="discoveredEndpoint">The endpoint info for the found
		/// device.</param>
		///
		/// <seealso cref="IConnectionRequest.SendConnectionRequest"/>
		void OnEndpointFound(EndpointDetails discoveredEndpoint);

		/// <summary>
		/// Called when a device is no longer available for connection. For example,
		/// the device stopped advertising or left the area.
		/// </summary>
		///
		/// <param name="lostEndpointId">The identifier of the endpoint that was
		/// lost. This matches the
		/// <see cref="EndpointDetails.EndpointId"/> field of a previously discovered
		/// endpoint.</param>
		void OnEndpointLost(string lostEndpointId);
	}
}
