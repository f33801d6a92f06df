namespace GooglePlayGames.BasicApi.Nearby
{
  /// <summary>
  /// Interface with callbacks for discovery.  This interface is the callback
  /// for discoveryListener and any time a user is trying to connect to other devices,
  /// they should be implementing this interface in order to get information
  /// back from the other devices.  All methods are executed on the UI thread.
  /// </summary>
  public interface IDiscoveryListener
  {

    /// <summary>
    /// Called when an endpoint is found.
    /// </summary>
    /// <param name="discoveredEndpoint">The endpoint that was discovered.</param>
    void OnEndpointFound(EndpointDetails discoveredEndpoint);

    /// <summary>
    /// Called when an endpoint is lost.
    /// </summary>
    /// <param name="lostEndpointId">The endpoint that was lost.</param>
    void OnEndpointLost(string lostEndpointId);
  }
}
