/*
 * Opens a Facebook page for a like. It first prepares the FB_LIKE reward if unclaimed, then logs
 * the press with its Origin and opens the URL from GameConstants.
 */
using UnityEngine;

public class PressedFacebookLikeBeanCommand : AbstractCommand
{
    private SocialEngagementManager m_socialEngagementManager;

    public PressedFacebookLikeBeanCommand(string a_targetMessage, DependencyContainer a_dependancyContainer)
        : base(a_targetMessage, a_dependancyContainer)
    {
        m_socialEngagementManager = a_dependancyContainer.Get<SocialEngagementManager>();
    }

    protected override void Execute(object[] a_data)
    {
        if (!m_socialEngagementManager.IsRewardClaimed(SocialEngagements.FB_LIKE))
        {
            m_socialEngagementManager.PrepareRewardForFBLike();
        }

        // The Origin is read only after the reward step, so a missing a_data[0] throws after the
        // reward has already been prepared.
        Origin origin = (Origin)a_data[0];
        AnalyticsHelper.Instance.LogSocialPress(origin, AnalyticsHelper.SocialType.ELVEDOR_FACEBOOK);


        Application.OpenURL(GameConstants.URL_FB_ELVEDOR);
    }
}
