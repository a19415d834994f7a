/*
 * Picks which social reward button to show and grants those rewards. Each engagement maps to a
 * config item ID, and a reward counts as claimed once its item is owned. On
 * DETERMINE_SOCIAL_ENGAGEMENT_BUTTON the class cycles through the unclaimed engagements, one per
 * request, and latches a completed flag once none remain. Granting a reward buys the item, steps
 * the cycle back and asks for the button again. Like and newsletter rewards are offered through a
 * popup when the app regains focus after being prepared.
 */
using System.Collections.Generic;
using UnityEngine;

public class SocialEngagementManager : MonoBehaviour
{
    private MessageService m_messageService = null;
    private GameConfigService m_gameConfigService = null;

    /// <summary>
    /// Filled once in Awake from the game config with three keys; looking up any other engagement
    /// throws.
    /// </summary>
    private Dictionary<SocialEngagements, string> m_socialRewards;

    private bool m_rewardForLikeOnFocus;
    private bool m_rewardForNewsletterOnFocus;
    /// <summary>
    /// Once true, button requests return at once for the rest of this object's life.
    /// </summary>
    private bool m_allSocialEngagementsCompleted = false;

    /// <summary>
    /// Slot in the list of unclaimed rewards for the next button; it is advanced after each send
    /// and wrapped to 0 once past the end.
    /// </summary>
    private int m_currentSocialEngagementIndex = 0;

    private void Awake()
    {
        m_messageService = ServiceLocator.GetService<MessageService>();
        m_gameConfigService = ServiceLocator.GetService<GameConfigService>();

        m_messageService.Subscribe("DETERMINE_SOCIAL_ENGAGEMENT_BUTTON", DetermineWhatButtonToShow);
        m_messageService.Subscribe("CHECK_FB_CONNECT_REWARD", CheckIfFBConnectRewardHasBeenClaimed);
        m_messageService.Subscribe("GIVE_SOCIAL_REWARD", GiveSocialReward);

        InitialiseItems();
    }

    private void OnDestroy()
    {
        m_messageService.Unsubscribe("DETERMINE_SOCIAL_ENGAGEMENT_BUTTON", DetermineWhatButtonToShow);
        m_messageService.Unsubscribe("CHECK_FB_CONNECT_REWARD", CheckIfFBConnectRewardHasBeenClaimed);
        m_messageService.Unsubscribe("GIVE_SOCIAL_REWARD", GiveSocialReward);
    }

    private void DetermineWhatButtonToShow(params object[] a_data)
    {
        if(m_allSocialEngagementsCompleted)
        {
            return;
        }

        // The list is rebuilt each time in the fixed order FB_CONNECT, FB_LIKE, NEWSLETTER, so the
        // index refers to the same slot across calls.
        List<SocialEngagements> allRewards = new List<SocialEngagements>();

        if(!IsRewardClaimed(SocialEngagements.FB_CONNECT))
        {
            allRewards.Add(SocialEngagements.FB_CONNECT);
        }

        if(!IsRewardClaimed(SocialEngagements.FB_LIKE))
        {
            allRewards.Add(SocialEngagements.FB_LIKE);
        }

        if(!IsRewardClaimed(SocialEngagements.NEWSLETTER))
        {
            allRewards.Add(SocialEngagements.NEWSLETTER);
        }

        if(allRewards.Count > 0)
        {
            // Example with all three unclaimed: index 0 shows FB_CONNECT, then 1 shows FB_LIKE,
            // then 2 shows NEWSLETTER, and at 3 it wraps to show FB_CONNECT again.
            if(m_currentSocialEngagementIndex >= allRewards.Count)
            {
                m_currentSocialEngagementIndex = 0;
            }

            m_messageService.Send("UPDATE_SOCIAL_ENGAGEMENT_BUTTON", allRewards[m_currentSocialEngagementIndex++]);
        }

        if(allRewards.Count == 0)
        {
            m_allSocialEngagementsCompleted = true;
            // Sent with no engagement, telling listeners there is nothing left to offer.
            m_messageService.Send("UPDATE_SOCIAL_ENGAGEMENT_BUTTON");
        }
    }

    public bool IsRewardClaimed(SocialEngagements a_reward)
    {
        string itemId = m_socialRewards[a_reward];
        return m_gameConfigService.GameItemConfig.IsItemOwned(itemId);
    }

    private void CheckIfFBConnectRewardHasBeenClaimed(params object[] a_data)
    {
        // The first payload entry must be a bool holding the connected state.
        bool isConnected = (bool)a_data[0];

        if(!IsRewardClaimed(SocialEngagements.FB_CONNECT))
        {
            if(isConnected)
            {
                // Goes through the message bus and so reaches GiveSocialReward in this class.
                m_messageService.Send("GIVE_SOCIAL_REWARD", SocialEngagements.FB_CONNECT);
            }
            else
            {
                m_messageService.Send("OPEN_SOCIAL_REWARD_POPUP", SocialEngagements.FB_CONNECT);
            }
        }
    }

    private void GiveSocialReward(params object[] a_data)
    {
        SocialEngagements reward = (SocialEngagements)a_data[0];
        string itemId = m_socialRewards[reward];

        PurchaseItem(itemId);

        // Undoes the advance from the last button send. Showing FB_CONNECT at index 0 leaves the
        // index at 1; claiming it drops the index back to 0, and the shorter list [FB_LIKE,
        // NEWSLETTER] shows FB_LIKE next.
        m_currentSocialEngagementIndex--;
        m_messageService.Send("DETERMINE_SOCIAL_ENGAGEMENT_BUTTON");
    }

    private void OnApplicationFocus()
    {
        // Each flag is cleared once its popup opens, so one preparation gives at most one popup,
        // and a reward already claimed opens none.
        if(m_rewardForLikeOnFocus && !IsRewardClaimed(SocialEngagements.FB_LIKE))
        {
            m_messageService.Send("OPEN_SOCIAL_REWARD_POPUP", SocialEngagements.FB_LIKE);

            m_rewardForLikeOnFocus = false;
        }

        if(m_rewardForNewsletterOnFocus && !IsRewardClaimed(SocialEngagements.NEWSLETTER))
        {
            m_messageService.Send("OPEN_SOCIAL_REWARD_POPUP", SocialEngagements.NEWSLETTER);

            m_rewardForNewsletterOnFocus = false;
        }
    }

    public void PrepareRewardForFBLike()
    {
        m_rewardForLikeOnFocus = true;
    }

    public void PrepareRewardForNewsletter()
    {
        m_rewardForNewsletterOnFocus = true;
    }

    private void InitialiseItems()
    {
        m_socialRewards = new Dictionary<SocialEngagements, string>();

        SocialItems socialItems = m_gameConfigService.GameConfig.SocialItems;

        m_socialRewards.Add(SocialEngagements.FB_CONNECT, socialItems.FBConnectReward.m_itemID);
        m_socialRewards.Add(SocialEngagements.FB_LIKE, socialItems.FBLikeReward.m_itemID);
        m_socialRewards.Add(SocialEngagements.NEWSLETTER, socialItems.NewsletterSignUpReward.m_itemID);
    }

    private void PurchaseItem(string a_itemID)
    {
        GCNonConsumableGameItem item = m_gameConfigService.GameItemConfig.GetItemData(a_itemID) as GCNonConsumableGameItem;

        m_gameConfigService.GameItemConfig.PurchaseNonConsumableItem(item, autoSaveDataToFile: true, incrementItem: true);
    }
}
