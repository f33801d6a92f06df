using GooglePlayGames.BasicApi.Multiplayer;

namespace GooglePlayGames.BasicApi
{
  /// <summary>
  /// Delegate used by InvitationListener in the BasicApi namespace.  I need to be in another namespace
  /// to avoid collisions since the InvitationListener class is extending it.
  /// </summary>
  public delegate void InvitationReceivedDelegate(Invitation invitation,
                                                  bool shouldAutoAccept);
}
