namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// The supported data sources.
    /// </summary>
    public enum DataSource
    {
        /// <summary>
        /// The first value may answer from a local cache, while the second requires a network read.
        /// </summary>
        ReadCacheOrNetwork,
        ReadNetworkOnly
    }
}
