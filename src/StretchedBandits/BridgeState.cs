namespace StretchedBandits
{
    /// <summary>
    /// The state a bridge in a level is saved in.
    /// </summary>
    public enum BridgeState
    {
        Active
    }
}
