namespace GooglePlayGames.BasicApi.SavedGame
{
  /// <summary>
  /// Describes the status of selecting saved games.
  /// </summary>
  public enum SelectUIStatus
  {
    ///<summary> A saved game was selected. </summary>
    SavedGameSelected = 1,

    ///<summary> user canceled and closed the UI </summary>
    UserClosedUI = 2,

    ///<summary> error during processing. </summary>
    InternalError = -1,
    ///<summary> error due to the user not logged in. </summary>
    AuthenticationError = -3,
    ///<summary> error due to timeout. </summary>
    TimeoutError = -2,
    ///<summary> error due to invalid parameters or other coding error. </summary>
    BadInputError = -4
  }
}
