namespace AssetBundleManagement
{
	/// <summary>
    /// Enumeration of load types
    /// </summary>
    public enum AssetLoadType
    {
        /// <summary>
        /// LOCAL is 0, so an unset load type reads as LOCAL.
        /// </summary>
        LOCAL,
        REMOTE,
        CACHED
    }
}
