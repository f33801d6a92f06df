using System.Collections.Generic;
using System;

namespace GooglePlayGames.BasicApi.SavedGame
{
  /// <summary>
  /// Defines an abstract interface for saved game functionality.
  /// </summary>
  public interface ISavedGameClient
  {
    /// <summary>
    /// Opens the saved game with the specified filename, automatically resolving
    /// conflicts using the given resolution strategy. The saved game may already
    /// exist (it will be loaded) or not exist (it will be created).
    /// </summary>
    /// <param name="filename">The filename.</param>
    /// <param name="source">The data source (cache or network)</param>
    /// <param name="resolutionStrategy">Resolution strategy.</param>
    /// <param name="callback">The callback to completed results.</param>
    void OpenWithAutomaticConflictResolution(string filename, DataSource source,
        ConflictResolutionStrategy resolutionStrategy,
        Action<SavedGameRequestStatus, ISavedGameMetadata> callback);

    /// <summary>
    /// Opens the saved game with the specified filename, with manual (that is, user
    /// facing) conflict resolution. The saved game may already exist (it will be
    /// loaded) or not exist (it will be created).
    /// </summary>
    /// <param name="filename">The filename.</param>
    /// <param name="source">The data source (cache or network)</param>
    /// <param name="prefetchDataOnConflict">If set to <c>true</c>, when a conflict occurs, the current
    /// state of the saved game will be loaded asynchronously. If set to
    /// <c>false</c>, you will still need to load the data when <see cref="ConflictCallback"/> is
    /// invoked.
    /// </param>
    /// <param name="conflictCallback">Conflict callback.</param>
    /// <param name="completedCallback">The callback for completion.</param>
    void OpenWithManualConflictResolution(string filename, DataSource source,
        bool prefetchDataOnConflict,
        ConflictCallback conflictCallback,
        Action<SavedGameRequestStatus, ISavedGameMetadata> completedCallback);

    /// <summary>
    /// Reads the binary data.
    /// </summary>
    /// <param name="metadata">The metadata for the game.</param>
    /// <param name="completedCallback">The callback on completion.</param>
    void ReadBinaryData(ISavedGameMetadata metadata,
        Action<SavedGameRequestStatus, byte[]> completedCallback);

    /// <summary>
    /// Displays the user interface for showing the list of saved games.
    /// </summary>
    /// <param name="uiTitle">UI title.</param>
    /// <param name="maxDisplayedSavedGames">Max displayed saved games.</param>
    /// <param name="showCreateSaveUI">If set to <c>true</c> show create save UI.</param>
    /// <param name="showDeleteSaveUI">If set to <c>true</c> show delete save UI.</param>
    /// <param name="callback">Callback on completion and passes back the chosen
    ///        saved game</param>
    void ShowSelectSavedGameUI(string uiTitle, uint maxDisplayedSavedGames,
        bool showCreateSaveUI, bool showDeleteSaveUI,
        Action<SelectUIStatus, ISavedGameMetadata> callback);

    /// <summary>
    /// Commits updates to a game's metadata and/or binary data.
    /// </summary>
    /// <param name="metadata">The metadata</param>
    /// <param name="updateForMetadata">Update for metadata.</param>
    /// <param name="updatedBinaryData">Updated binary data.</param>
    /// <param name="callback">If the update succeeds, this will be called with
    ///        the new save's metadata.</param>
    void CommitUpdate(ISavedGameMetadata metadata,
        SavedGameMetadataUpdate updateForMetadata,
        byte[] updatedBinaryData,
       Action<SavedGameRequestStatus, ISavedGameMetadata> callback);

    /// <summary>
    /// Fetchs all saved games for the current player.
    /// </summary>
    /// <param name="source">The data source to use--either the local
    ///    cache or the network.</param>
    /// <param name="callback">The callback with a list of metadata.</param>
    void FetchAllSavedGames(DataSource source,
                            Action<SavedGameRequestStatus,
        List<ISavedGameMetadata>> callback);

    /// <summary>
    /// Deletes a given game.   If this method is called on a game that is open,
    /// the behavior is undefined.  Once a save game is opened, it cannot be deleted.
    /// </summary>
    /// <param name="metadata">The metadata.</param>
    void Delete(ISavedGameMetadata metadata);
  }
}
