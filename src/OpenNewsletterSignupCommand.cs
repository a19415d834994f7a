/*
 * Handles a newsletter signup press. It prepares the newsletter reward if that reward is
 * unclaimed, logs the press with its Origin, then opens the signup through SettingsManager.
 */
using UnityEngine;

public class OpenNewsletterSignupCommand : AbstractCommand
{
    private SettingsManager m_settingsManager;
    private SocialEngagementManager m_socialEngagementManager;

    public OpenNewsletterSignupCommand(string a_targetMessage, DependencyContainer a_dependancyContainer)
        : base(a_targetMessage, a_dependancyContainer)
    {
        m_settingsManager = a_dependancyContainer.Get<SettingsManager>();
        m_socialEngagementManager = a_dependancyContainer.Get<SocialEngagementManager>();
    }

    protected override void Execute(object[] a_data)
    {
        // Once the reward is claimed, later presses skip straight to logging and the signup.
        if (!m_socialEngagementManager.IsRewardClaimed(SocialEngagements.NEWSLETTER))
        {
            m_socialEngagementManager.PrepareRewardForNewsletter();
        }

        // Expects an Origin at index 0.
        Origin origin = (Origin)a_data[0];
        AnalyticsHelper.Instance.LogNewsletterSignup(origin);

        m_settingsManager.NewsletterSignup();
    }
}
