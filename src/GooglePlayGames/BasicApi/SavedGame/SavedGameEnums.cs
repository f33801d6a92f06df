namespace GooglePlayGames.BasicApi.SavedGame
{
  /// <summary>
  /// Strategy to resolve conflicts when opening a save.
  /// </summary>
  public enum ConflictResolutionStrategy
  {
    /// <summary>
    /// During an auto-resolve, this strategy picks the larger playtime as
    /// the winner.
    /// </summary>
    UseLongestPlaytime = 0,

    /// <summary>
    /// During an auto-resolve, this strategy picks the copy that the user
    /// is currently opening.
    /// </summary>
    UseOriginal = 1,

    /// <summary>
    /// During an auto-resolve, this strategy picks the server copy.
    /// </summary>
    UseUnmerged = 2
  }

  /// <summary>
  /// Indicated the status of a request.
  /// </summary>
  public enum SavedGameRequestStatus
  {

    /// <summary>The request was successful.</summary>
    Success = 1,

    /// <summary>The call timed out.</summary>
    TimeoutError = -1,

    /// <summary>Internal error occured.</summary>
    InternalError = -2,

    /// <summary>The user is not logged in.</summary>
    AuthenticationError = -3,

    /// <summary>An invalid filename or wrong metadata.</summary>
    BadInputError = -4
  }
}
