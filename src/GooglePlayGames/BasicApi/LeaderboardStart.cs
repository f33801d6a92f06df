namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Indicate what the starting point for the leaderboard. Example: highest scores first or
    /// starting at the player's score.
    /// </summary>
    public enum LeaderboardStart
    {
        /// <summary>
        /// Starts at 1, so a zero value selects neither starting point.
        /// </summary>
        TopScores = 1,
        PlayerCentered = 2 // start where player has the highest score
    }
}
