namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Indicates the data source to use (either cache or network).
    /// </summary>
    public enum DataSource
    {
        /// <summary>
        /// Zero is ReadCacheOrNetwork, so a default-initialised DataSource prefers the cache.
        /// </summary>
        ReadCacheOrNetwork = 0,  // prefer cache, go to network if data is stale
        ReadNetworkOnly = 1      // go to network only
    }
}
