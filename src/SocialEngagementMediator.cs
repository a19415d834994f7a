/*
 * Connects the social engagement display to the message service in both directions. Update
 * messages choose which engagement button is shown, and the display's three button events become
 * one prompt message carrying the engagement kind. The subscription lasts from Awake to OnDestroy,
 * but button events are hooked only between OnEnable and OnDisable. Updates still apply while the
 * component is disabled, but presses are not forwarded then.
 */
using UnityEngine;

public class SocialEngagementMediator : MonoBehaviour
{
    [SerializeField] private SocialEngagementDisplay m_socialEngagementDisplay;

    private MessageService m_messageService;

    private void Awake()
    {
        m_messageService = ServiceLocator.GetService<MessageService>();
        m_messageService.Subscribe(MessageKey.UPDATE_SOCIAL_ENGAGEMENT_BUTTON, DisplayChosenSocialEngagementButton);
    }

    private void OnDestroy()
    {
        m_messageService.Unsubscribe(MessageKey.UPDATE_SOCIAL_ENGAGEMENT_BUTTON, DisplayChosenSocialEngagementButton);
    }

    private void OnEnable()
    {
        m_socialEngagementDisplay.FacebookConnectPressed += FacebookConnectPressed;
        m_socialEngagementDisplay.FacebookLikePressed += FacebookLikePressed;
        m_socialEngagementDisplay.NewsletterPressed += NewsletterPressed;
    }

    private void OnDisable()
    {
        m_socialEngagementDisplay.FacebookConnectPressed -= FacebookConnectPressed;
        m_socialEngagementDisplay.FacebookLikePressed -= FacebookLikePressed;
        m_socialEngagementDisplay.NewsletterPressed -= NewsletterPressed;
    }

    private void DisplayChosenSocialEngagementButton(params object[] a_data)
    {
        // An empty payload hides every button; otherwise the first element must be a
        // SocialEngagements value, and it picks the one active button.
        if (a_data.Length > 0)
        {
            var gameName = (SocialEngagements) a_data[0];
            m_socialEngagementDisplay.SetActiveButton(gameName);
        }
        else
        {
            m_socialEngagementDisplay.DisableAllButtons();
        }
    }
    
    private void FacebookConnectPressed()
    {
        // All three presses send the same key with Origin.SOCIAL_BUTTON; only the engagement
        // value, here FB_CONNECT, tells the receiver which button was used.
        m_messageService.Send(MessageKey.OPEN_SOCIAL_PROMPT_OR_NOT, SocialEngagements.FB_CONNECT, Origin.SOCIAL_BUTTON);
    }
    
    private void FacebookLikePressed()
    {
        m_messageService.Send(MessageKey.OPEN_SOCIAL_PROMPT_OR_NOT, SocialEngagements.FB_LIKE, Origin.SOCIAL_BUTTON);
    }
    
    private void NewsletterPressed()
    {
        m_messageService.Send(MessageKey.OPEN_SOCIAL_PROMPT_OR_NOT, SocialEngagements.NEWSLETTER, Origin.SOCIAL_BUTTON);
    }
}
