namespace GooglePlayGames.BasicApi.Nearby
{
  /// <summary>
  /// Interface with callbacks for messages.  This interface is the callback for
  /// messageListener and any time a user is connecting to another device, they
  /// should implement this interface in order to get information back from the
  /// other device.  All methods are executed on the UI thread.
  /// </summary>
  public interface IMessageListener
  {

    /// <summary>
    /// Called when message to is received on the platform.
    /// </summary>
    /// <param name="remoteEndpointId">The sender of the message.</param>
    /// <param name="data">The data that was received.</param>
    /// <param name="isReliableMessage">If set to <c>true</c> this was
    /// a Reliable message.
    /// </param>
    void OnMessageReceived(string remoteEndpointId, byte[] data,
                           bool isReliableMessage);

    /// <summary>
    /// Called when the remote endpoint is disconnected.
    /// </summary>
    /// <param name="remoteEndpointId">The sender of the message.</param>
    void OnRemoteEndpointDisconnected(string remoteEndpointId);
  }
}
