using System;

namespace GooglePlayGames.BasicApi.SavedGame
{
  /// <summary>
  /// Defines an abstract interface for accessing metadata of a given saved game.
  /// </summary>
  public interface ISavedGameMetadata
  {
    /// <summary>
    /// Gets a value indicating whether this saved game is open.
    ///
    /// If this is true, this metadata represents a game which was just loaded/thrown
    /// save game selection UX.  If false, this is a piece of loaded data and may
    /// not represent the current version of the data.
    ///
    /// This will never be true in a callback from load or show selection UX.
    ///</summary>
    bool IsOpen { get; }
    /// <summary>
    /// The filename of the saved game.  This is set when the game is created
    /// and flows across all devices.
    /// </summary>
    string Filename { get; }

    /// <summary>
    /// The user-visible description of the metadata.
    /// </summary>
    string Description { get; }

    /// <summary>
    /// URL to the cover image of this file.  While the source is ostensibly
    /// set by the client, a saved game will always have one.  If there is no
    /// supplied source, a default image will be provided.   Previous uploads
    /// will be preserved, so it is only necessary to set this if it is new.
    /// </summary>
    string CoverImageURL { get; }

    /// <summary>
    /// Played time for the saved game.  This is created by tracking the
    /// amount of time spent in each state at save time and summing across
    /// all devices to get a total play time.  Updates are destructive--that
    /// is, previously existing play times are overwrittin gby the one presented
    /// at update time.
    /// </summary>
    TimeSpan TotalTimePlayed { get; }

    /// <summary>
    /// Client-set last modified time for this file.  This is useful in
    /// conflict resolution--the higher last-updated time in general represents
    /// the "correct" save state.  However, there are edge cases (e.g. clock
    /// skew) when this is does not hold.
    /// </summary>
    DateTime LastModifiedTimestamp { get; }
  }
}
