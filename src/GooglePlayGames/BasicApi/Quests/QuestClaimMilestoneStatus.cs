namespace GooglePlayGames.BasicApi.Quests
{
    /// <summary>
    /// Describes the status of a quest
    /// <code>Quests.IQuestsClient.ClaimMilestone</code> operation.
    /// </summary>
    public enum QuestClaimMilestoneStatus
    {

        Success = 0,
        BadInput = 1,
        InternalError = 2,
        NotAuthorized = 3,
        Timeout = 4,

        /// <summary>
        /// These integers overlap QuestAcceptStatus, so compare values only against this same enum
        /// type.
        /// </summary>
        MilestoneAlreadyClaimed = 5,
        MilestoneClaimFailed = 6
    }
}
