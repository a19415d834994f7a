/*
 * Offers a rewarded advert in the DOUBLE_LOOT zone to unlock a loot item. The item is stored in
 * LootBoxManager before the advert is requested, and the completion callback unlocks it and
 * notifies the loot box UI. Advert audio is turned off for the advert and back on when it
 * completes or fails.
 */
using UnityEngine;
using IxvoVia.Adverts.AdvertRequests;
using IxvoVia.Adverts;

public class PressedLootBoxWatchAdCommand : AbstractCommand
{
    private LootBoxManager m_lootBoxManager;
    private LocalisationData m_localisationData;

    public PressedLootBoxWatchAdCommand(string a_targetMessage, DependencyContainer a_dependancyContainer)
        : base(a_targetMessage, a_dependancyContainer)
    {
        m_lootBoxManager = a_dependancyContainer.Get<LootBoxManager>();
        m_localisationData = a_dependancyContainer.Get<LocalisationData>();
    }

    protected override void Execute(object[] a_data)
    {
        GCGameItemBase gameItem = (GCGameItemBase)a_data[0];
        // Must happen before the request, because OnLootBoxAdComplete calls UnlockItem with no
        // argument and relies on this stored item.
        m_lootBoxManager.SetItemToUnlock(gameItem);
        m_messageService.Send("AD_AUDIO_ACTIVE", new object[] { false });
        // OnAdFail is passed in two argument positions and OnLootBoxAdComplete in one. Both fail
        // positions therefore restore audio.
        BeanRewardedAdvertRequest playAdvertRequest = new BeanRewardedAdvertRequest(
                            AdvertZones.DOUBLE_LOOT,
                            m_localisationData.AdvertLoading,
                            m_localisationData.NoAdvertSorry,
                            m_localisationData.AdvertNotAvailable,
                            false,
                            null,
                            OnAdFail,
                            null,
                            OnLootBoxAdComplete,
                            OnAdFail,
                            null,
                            true);
        AdvertManager.Instance.RequestAdvert(playAdvertRequest);
        AnalyticsHelper.Instance.LogRewardedAdTapped(AdvertZones.DOUBLE_LOOT);
    }

    private void OnAdFail()
    {
        m_messageService.Send("AD_AUDIO_ACTIVE", new object[] { true });
    }

    private void OnLootBoxAdComplete()
    {
        m_lootBoxManager.UnlockItem();
        m_messageService.Send("ON_LOOT_BOX_REWARDED_AD_COMPLETE");
        m_messageService.Send("AD_AUDIO_ACTIVE", new object[] { true });
        AnalyticsHelper.Instance.LogRewardedAdComplete(AdvertZones.DOUBLE_LOOT);
    }
}
