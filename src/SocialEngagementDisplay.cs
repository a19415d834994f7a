/*
 * Shows at most one of three social buttons and re-raises each button's press as an event.
 * SetActiveButton first hides all three, then shows only the one matching the requested
 * engagement. The press methods raise their events only when someone is subscribed.
 */
using System;
using UnityEngine;

public class SocialEngagementDisplay : MonoBehaviour
{
    [SerializeField]
    private GameObject m_fbConnectButton;
    [SerializeField]
    private GameObject m_fbLikeButton;
    [SerializeField]
    private GameObject m_newsletterButton;

    public event Action FacebookConnectPressed;
    public event Action FacebookLikePressed;
    public event Action NewsletterPressed;

    public void DisableAllButtons()
    {
        m_fbConnectButton.SetActive(false);
        m_fbLikeButton.SetActive(false);
        m_newsletterButton.SetActive(false);
    }

    public void SetActiveButton(SocialEngagements a_socialEngagement)
    {
        // Hiding all buttons first keeps at most one visible. An enum value with no case leaves
        // all three hidden.
        DisableAllButtons();

        switch (a_socialEngagement)
        {
            case SocialEngagements.FB_CONNECT:
                m_fbConnectButton.SetActive(true);
                break;
            case SocialEngagements.FB_LIKE:
                m_fbLikeButton.SetActive(true);
                break;
            case SocialEngagements.NEWSLETTER:
                m_newsletterButton.SetActive(true);
                break;
        }
    }

    public void OnFacebookConnectPressed()
    {
        FacebookConnectPressed?.Invoke();
    }

    public void OnFacebookLikePressed()
    {
        FacebookLikePressed?.Invoke();
    }

    public void OnNewsletterPressed()
    {
        NewsletterPressed?.Invoke();
    }
}
