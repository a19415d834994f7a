/*
 * Opens two kinds of low-priority popups for social engagements in response to message-bus
 * messages: a prompt asking the player to connect Facebook, like on Facebook or sign up for the
 * newsletter, and a reward popup with a claim button. Init subscribes both openers, and OnDestroy
 * unsubscribes them. The prompt opener stores the origin and its popup config, so the public press
 * handlers can close that prompt and forward the origin in the follow-up message, or show the
 * offline popup when there is no network. Claim buttons invoke the public Action fields, which
 * OnEnable wires to methods that send GIVE_SOCIAL_REWARD with the engagement type.
 */
using System;
using IxvoVia.PopupManager;
using I2.Loc;
using UnityEngine;

public class SocialEngagementPopupHandlerInstance : AbstractPopUpHandlerInstance
{
    /// <summary>
    /// A button config receives the delegate value these fields hold at that moment, because
    /// delegates are immutable; later += or -= does not change a button that is already built.
    /// </summary>
    public Action ClaimFBConnectReward;
    public Action ClaimFBLikeReward;
    public Action ClaimNewsletterSignUpReward;

    [SerializeField]
    private GenericPopUpHandlerInstance m_genericPopupHandlerInstance;

    [SerializeField]
    private GameObject m_facebookConnect,
        m_facebookLike, m_newsletterSignUp;

    /// <summary>
    /// All of these are switched on each time a prompt opens.
    /// </summary>
    [SerializeField]
    private GameObject[] m_buttons;

    /// <summary>
    /// Reward visuals for the reward popup; exactly one is shown for a recognized engagement type.
    /// </summary>
    [SerializeField]
    private GameObject m_fbConnectReward,
        m_fbLikeReward, m_newsletterReward;

    // Engagement Prompt Text
    [SerializeField]
    private LocalizedString m_fbConnectTitleText;

    [SerializeField]
    private LocalizedString m_fbConnectBodyText,
        m_fbLikeTitleText,
        m_fbLikeBodyText,
        m_newsletterTitleText,
        m_newsletterBodyText,
        m_claimButtonText;

    // Claim Prompt Text
    [SerializeField]
    private LocalizedString m_claimTitleText;

    [SerializeField]
    private LocalizedString m_claimBodyText;

    /// <summary>
    /// Config of the currently open prompt, kept so ClosePopup can close it; it is null after
    /// closing.
    /// </summary>
    private PopUpConfig m_config;

    /// <summary>
    /// Taken from the prompt message and forwarded with whichever engagement message the player
    /// triggers.
    /// </summary>
    private Origin m_origin;

    private MessageService m_messageService;

    public override void Init()
    {
        m_messageService = ServiceLocator.GetService<MessageService>();
        m_messageService.Subscribe("OPEN_SOCIAL_PROMPT_POPUP", OpenSocialPromptPopup);
        m_messageService.Subscribe("OPEN_SOCIAL_REWARD_POPUP", OpenRewardPopup);

    }

    private void OnDestroy()
    {
        // Init may never have run, which leaves the service null.
        if (m_messageService == null)
        {
            return;
        }

        m_messageService.Unsubscribe("OPEN_SOCIAL_PROMPT_POPUP", OpenSocialPromptPopup);
        m_messageService.Unsubscribe("OPEN_SOCIAL_REWARD_POPUP", OpenRewardPopup);
    }

    private void OnEnable()
    {
        // Subscribing here and removing in OnDisable keeps one copy of each handler, however often
        // the object is toggled.
        ClaimFBConnectReward += GiveFBConnectReward;
        ClaimFBLikeReward += GiveFBLikeReward;
        ClaimNewsletterSignUpReward += GiveNewsletterSignUpReward;
    }

    private void OnDisable()
    {
        ClaimFBConnectReward -= GiveFBConnectReward;
        ClaimFBLikeReward -= GiveFBLikeReward;
        ClaimNewsletterSignUpReward -= GiveNewsletterSignUpReward;
    }

    private void GiveFBConnectReward()
    {
        m_messageService.Send("GIVE_SOCIAL_REWARD", SocialEngagements.FB_CONNECT);
    }

    private void GiveFBLikeReward()
    {
        m_messageService.Send("GIVE_SOCIAL_REWARD", SocialEngagements.FB_LIKE);
    }

    private void GiveNewsletterSignUpReward()
    {
        m_messageService.Send("GIVE_SOCIAL_REWARD", SocialEngagements.NEWSLETTER);
    }

    /// <summary>
    /// Expects a_data[0] to be a SocialEngagements value. For FB_LIKE, only m_fbLikeReward is shown
    /// and the claim button runs ClaimFBLikeReward, which ends in GIVE_SOCIAL_REWARD with FB_LIKE.
    /// A type outside the three opens the popup with no visual and no first button.
    /// </summary>
    private void OpenRewardPopup(params object[] a_data)
    {
        SocialEngagements type = (SocialEngagements) a_data[0];

        m_fbConnectReward.SetActive(false);
        m_fbLikeReward.SetActive(false);
        m_newsletterReward.SetActive(false);

        PopUpConfig config = new PopUpConfig();
        config.m_dressingType = PopupDressingType.SOCIAL_REWARD_POPUP;
        if (type == SocialEngagements.FB_CONNECT)
        {
            m_fbConnectReward.SetActive(true);
            config.m_firstButton =
                new PopUpButtonConfig(m_claimButtonText, ClaimFBConnectReward, PopUpButtonColor.GREEN);
        }

        if (type == SocialEngagements.FB_LIKE)
        {
            m_fbLikeReward.SetActive(true);
            config.m_firstButton =
                new PopUpButtonConfig(m_claimButtonText, ClaimFBLikeReward, PopUpButtonColor.GREEN);
        }

        if (type == SocialEngagements.NEWSLETTER)
        {
            m_newsletterReward.SetActive(true);
            config.m_firstButton =
                new PopUpButtonConfig(m_claimButtonText, ClaimNewsletterSignUpReward, PopUpButtonColor.GREEN);
        }

        // Closing only through decision buttons means the player leaves this popup by pressing
        // claim; its config is not stored, so ClosePopup never touches it.
        config.m_closingOptions = PopUpClosingOption.TAP_DECISION_BUTTONS;
        config.m_priority = PopUpPriority.LOW;

        config.SetTitleText(m_claimTitleText);
        config.SetBodyText(m_claimBodyText);
        PopUpManager.Instance.OpenPopUp(config, null);
    }

    /// <summary>
    /// Expects the engagement type at a_data[0] and an Origin at a_data[1]. All options are hidden
    /// first, so an option left over from an earlier prompt does not stay visible next to the new
    /// one.
    /// </summary>
    private void OpenSocialPromptPopup(params object[] a_data)
    {
        SocialEngagements type = (SocialEngagements) a_data[0];
        m_origin = (Origin) a_data[1];

        DeactivateAllOptions();
        ToggleButtons(true);

        PopUpConfig config = new PopUpConfig();
        config.m_dressingType = PopupDressingType.SOCIAL_ENGAGEMENT_POPUP;
        if (type == SocialEngagements.FB_CONNECT)
        {
            m_facebookConnect.SetActive(true);
            config.SetTitleText(m_fbConnectTitleText);
            config.SetBodyText(m_fbConnectBodyText);
        }

        if (type == SocialEngagements.FB_LIKE)
        {
            m_facebookLike.SetActive(true);
            config.SetTitleText(m_fbLikeTitleText);
            config.SetBodyText(m_fbLikeBodyText);
        }

        if (type == SocialEngagements.NEWSLETTER)
        {
            m_newsletterSignUp.SetActive(true);
            config.SetTitleText(m_newsletterTitleText);
            config.SetBodyText(m_newsletterBodyText);
        }

        config.m_closingOptions = PopUpClosingOption.TAP_CLOSE_BUTTON | PopUpClosingOption.BACK_OR_ESCAPE_KEY;
        config.m_priority = PopUpPriority.LOW;

        // Stored so the press handlers can close exactly this prompt.
        m_config = config;
        PopUpManager.Instance.OpenPopUp(config, null);
    }

    private void DeactivateAllOptions()
    {
        m_facebookConnect.SetActive(false);
        m_facebookLike.SetActive(false);
        m_newsletterSignUp.SetActive(false);
    }

    private void ToggleButtons(bool a_toggle)
    {
        for (int i = 0; i < m_buttons.Length; i++)
        {
            m_buttons[i].SetActive(a_toggle);
        }
    }

    private void ClosePopup()
    {
        PopUpManager.Instance.ClosePopUp(m_config);
        m_config = null;
    }

    /// <summary>
    /// The prompt closes before the reachability check, so when offline the generic offline popup
    /// takes its place; otherwise the login message carries the stored origin.
    /// </summary>
    public void FacebookConnectPressed()
    {
        ClosePopup();
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            m_genericPopupHandlerInstance.TriggerGenericOfflinePopUp();
            return;
        }
        m_messageService.Send("ON_FACEBOOK_LOGINOUT_PRESSED", m_origin);
    }

    public void FacebookLikePressed()
    {
        ClosePopup();
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            m_genericPopupHandlerInstance.TriggerGenericOfflinePopUp();
            return;
        }
        m_messageService.Send("ON_FACEBOOK_LIKE_BEAN", m_origin);
    }

    public void NewsletterPressed()
    {
        ClosePopup();
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            m_genericPopupHandlerInstance.TriggerGenericOfflinePopUp();
            return;
        }
        m_messageService.Send("ON_NEWSLETTER_SIGNUP", m_origin);
    }
}
