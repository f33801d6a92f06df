namespace GooglePlayGames.BasicApi.Quests
{
  /// <summary>
  /// Represents the possible states of a Milestone.
  /// </summary>
  public enum MilestoneState
  {
    /// <summary>
    /// The milestone has not started; no progress has been made on it and
    /// the event needed to support that progress has not occcurred.
    /// </summary>
    NotStarted = 1,

    /// <summary>
    /// The milestone has not been completed; the player has made progress
    /// towards that milestone, but has not achieved it.
    /// </summary>
    NotCompleted = 2,

    /// <summary>
    /// The milestone has been achieved, but the associated reward has not
    /// been claimed.
    /// </summary>
    CompletedNotClaimed = 3,

    /// <summary>
    /// The milestone has been achieved and the associated reward has been
    /// claimed.
    /// </summary>
    Claimed = 4
  }
}
