namespace FyberPlugin
{
    /// <summary>
    /// Describe the user connection to network (wifi, 3g..)
    /// </summary>
    public enum UserConnection
    {
        /// <summary>
        /// Lower-case names; wifi is 0 and the default connection value.
        /// </summary>
        wifi,
        three_g
    };
}
