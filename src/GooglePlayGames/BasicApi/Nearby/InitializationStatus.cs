namespace GooglePlayGames.BasicApi.Nearby
{
    /// <summary>
    /// Initialization status.
    /// </summary>
    public enum InitializationStatus
    {
    	/// <summary>
    	/// Success.
    	/// </summary>
        Success = 0,
    	/// <summary>
    	/// The version update required.  This means that Nearby Connections
    	/// is out of date and needs to be updated to the Play Store version.
    	/// No commands should be issued to the Nearby Connections IClient
    	/// until the the version is updated and OnStateChanged is called
    	/// again with Success.
    	/// </summary>
        VersionUpdateRequired = 1,
		/// <summary>
		///  Therea was an internal error causing the Nearby Client
		///  to not attempt to initialize.
		/// </summary>
        InternalError = 2
	}
}
