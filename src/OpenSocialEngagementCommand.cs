/*
 * Routes a social engagement button. While that engagement's reward is unclaimed, a prompt popup
 * opens with the engagement and Origin. Once the reward is claimed, the matching action message is
 * sent directly.
 */
using UnityEngine;

public class OpenSocialEngagementCommand : AbstractCommand
{
    
    private SocialEngagementManager m_socialEngagementManager;

    public OpenSocialEngagementCommand(string a_targetMessage, DependencyContainer a_dependancyContainer) : base(a_targetMessage, a_dependancyContainer)
    {
        m_socialEngagementManager = a_dependancyContainer.Get<SocialEngagementManager>();
    }

    protected override void Execute(object[] a_data)
    {
        // a_data holds a SocialEngagements value, then an Origin.
        SocialEngagements socialEngagement = (SocialEngagements)a_data[0];
        Origin origin = (Origin)a_data[1];

        if (!m_socialEngagementManager.IsRewardClaimed(socialEngagement))
        {
            m_messageService.Send("OPEN_SOCIAL_PROMPT_POPUP", new object[] { socialEngagement, origin });
        }
        else
        {
            // Only FB_CONNECT, FB_LIKE and NEWSLETTER have direct actions; a claimed engagement of
            // any other value sends nothing. The checks are separate ifs, but a value can match
            // only one of them.
            if (socialEngagement == SocialEngagements.FB_CONNECT)
            {
                m_messageService.Send("ON_FACEBOOK_LOGINOUT_PRESSED", new object[] { origin });
            }
            if (socialEngagement == SocialEngagements.FB_LIKE)
            {
                m_messageService.Send("ON_FACEBOOK_LIKE_DALMETOR", new object[] { origin });
            }
            if (socialEngagement == SocialEngagements.NEWSLETTER)
            {
                m_messageService.Send("ON_NEWSLETTER_SIGNUP", new object[] { origin });
            }
        }
    }
}
