namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Indicates the collection the leaderboard.
    /// </summary>
    public enum LeaderboardCollection
    {
        /// <summary>
        /// Numbering starts at 1, so a default value of 0 names neither collection.
        /// </summary>
        Public = 1, // all leaderboards
        Social = 2  // leaderboards with people I know
    }
}
