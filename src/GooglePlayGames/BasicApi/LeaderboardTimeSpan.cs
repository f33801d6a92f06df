namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Indicates time span of the leaderboard.
    /// </summary>
    public enum LeaderboardTimeSpan
    {
        /// <summary>
        /// Ordered from the shortest window to the longest, starting at 1 rather than 0.
        /// </summary>
        Daily = 1,
        Weekly = 2,
        AllTime = 3
    }
}
