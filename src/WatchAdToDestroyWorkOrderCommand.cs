/*
 * Lets the player watch a rewarded advert to finish an order-board slot's timer. Execute saves the
 * slot index and slot item in fields because the advert callbacks take no arguments. On iPhone and
 * Android it mutes advert audio and requests an advert; elsewhere it runs the success path at
 * once. A later Execute before a callback fires replaces the saved slot.
 */
using PriraRen.Skeleton;
using IxvoVia.Adverts.AdvertRequests;

public class WatchAdToDestroyWorkOrderCommand : AbstractCommand
{
    private LocalisationData m_localisationData;
    private ISlotable m_slot;
    private OrderBoardManager m_orderBoardManager;
    private int m_slotIndex;

    public WatchAdToDestroyWorkOrderCommand(string a_targetMessage, DependencyContainer a_dependancyContainer)
            : base(a_targetMessage, a_dependancyContainer)
    {
        m_localisationData = a_dependancyContainer.Get<LocalisationData>();
		m_orderBoardManager = a_dependancyContainer.Get<OrderBoardManager>();
	}

    protected override void Execute(object[] a_data)
    {
	    m_slotIndex = (int)a_data[0];
		m_slot = m_orderBoardManager.GetSlotItemByIndex( m_slotIndex );

		if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.IPhonePlayer
			|| UnityEngine.Application.platform == UnityEngine.RuntimePlatform.Android)
		{
        m_messageService.Send("AD_AUDIO_ACTIVE", false);

        string l_message = m_localisationData.NoAdvertSorry;

        // OnAdFail fills two callback slots and OnWatchedAdSuccessfully one, so any reported
        // outcome turns audio back on.
        BeanRewardedAdvertRequest l_request = new BeanRewardedAdvertRequest(
            IxvoVia.Adverts.AdvertZones.RUN_REFRESH_REQUEST,
            m_localisationData.AdvertLoading,
            l_message,
            m_localisationData.AdvertNotAvailable,
            false,
            null,
            OnAdFail,
            null,
            OnWatchedAdSuccessfully,
            OnAdFail);

		IxvoVia.Adverts.AdvertManager.Instance.RequestAdvert(l_request);
		}
		else
		{
		OnWatchedAdSuccessfully();
		}

        AnalyticsHelper.Instance.LogRewardedAdTapped(IxvoVia.Adverts.AdvertZones.RUN_REFRESH_REQUEST);
    }

    private void OnAdFail()
    {
        m_messageService.Send("AD_AUDIO_ACTIVE", true);
    }

    private void OnWatchedAdSuccessfully()
	{
		// Audio is unmuted after any ad; only timer slots are finished.
		m_messageService.Send("AD_AUDIO_ACTIVE", true);
		// Any other slot type gets no timer message, though the advert completion is still logged.
		if ( m_slot is TimerSlotUIDataItem )
		{
			m_messageService.Send("FINISH_ORDER_BOARD_SLOT_TIMER", false, m_slotIndex);
		}

		AnalyticsHelper.Instance.LogRewardedAdComplete(IxvoVia.Adverts.AdvertZones.RUN_REFRESH_REQUEST);
	}
}
