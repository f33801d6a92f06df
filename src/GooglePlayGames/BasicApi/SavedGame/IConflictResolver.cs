namespace GooglePlayGames.BasicApi.SavedGame
{
  /// <summary>
  /// Defines an abstract interface for conflict resolvers.  Conflict resolvers
  /// assist in choosing an appropriate metadata when saved games conflict.
  /// </summary>
  public interface IConflictResolver
  {
    /// <summary>
    /// Chooses the metadata to use during a conflict.
    /// </summary>
    /// <param name="chosenMetadata">Chosen metadata.</param>
    void ChooseMetadata(ISavedGameMetadata chosenMetadata);
  }
}
