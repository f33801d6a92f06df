namespace GooglePlayGames.BasicApi.SavedGame
{
  /// <summary>
  /// Called when opening a saved game finds conflicting versions; the resolver
  /// is used to pick the metadata to keep.
  /// </summary>
  public delegate void ConflictCallback(IConflictResolver resolver, ISavedGameMetadata original,
      byte[] originalData, ISavedGameMetadata unmerged, byte[] unmergedData);
}
