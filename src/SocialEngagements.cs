///
/// All social engagements
///
public enum SocialEngagements
{
    /// <summary>
    /// FB_CONNECT is pinned to 0; the rest count up from it.
    /// </summary>
    FB_CONNECT = 0,
    FB_LIKE,
    NEWSLETTER
}
