namespace GooglePlayGames.BasicApi.Quests
{
    /// <summary>
    /// Describes the status of a quest <code> Quests.IQuestsClient.Accept</code>
    /// operation.
    /// </summary>
    public enum QuestAcceptStatus
    {

        Success = 0,
        BadInput = 1,
        InternalError = 2,
        NotAuthorized = 3,
        Timeout = 4,


        /// <summary>
        /// Values 0 to 4 match QuestClaimMilestoneStatus. Only 5 and 6 are specific to accepting.
        /// </summary>
        QuestNoLongerAvailable = 5,
        QuestNotStarted = 6
    }

}
