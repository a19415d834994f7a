using System;

namespace IxvoVia.Adverts.AdvertRequests
{
    /// <summary>
    /// One advert asked for by one zone. AdvertManager loads it and tells the request how it went
    /// through the On* functions, which move its state and raise its events.
    /// </summary>
    public abstract class AbstractAdvertRequest
    {
        public enum AdvertRequestState
        {
            INIT,
            REQUESTING,
            REQUESTED_AD_READY,
            REQUESTED_AD_FAILED,
            AD_NOT_AVAILABLE,
            SHOWING_AD,
            AD_COMPLETED,
            AD_FAILED_TO_COMPLETE
        }

        public string CurrentAdvertZone { get; protected set; }

        public AdvertRequestState CurrentAdvertRequestState { get; protected set; }

        public AdvertZoneConfig CurrentAdvertZoneConfig { get; protected set; }

        /// <summary>
        /// True shows the advert as soon as it has loaded.
        /// </summary>
        public bool ShowOnSuccess { get; protected set; }

        /// <summary>
        /// False keeps AdvertManager from asking for the advert.
        /// </summary>
        public bool ShouldRequestAd { get; protected set; }

        public event Action OnAdLoadSuccess;
        public event Action OnAdLoadFailure;
        public event Action OnShowAd;
        public event Action OnAdCompleted;
        public event Action OnAdFailedToComplete;

        /// <summary>
        /// Only a loaded advert shows, once.
        /// </summary>
        public virtual void ShowAd()
        {
            if (CurrentAdvertRequestState == AdvertRequestState.REQUESTED_AD_READY)
            {
                CurrentAdvertRequestState = AdvertRequestState.SHOWING_AD;
                AdvertManager.Instance.ShowAd(this);
                OnAdShown();
            }
        }

        public void OnAdRequested()
        {
            CurrentAdvertRequestState = AdvertRequestState.REQUESTING;
        }

        /// <summary>
        /// Heard only while the advert is being asked for; later news of another advert is not this
        /// request's.
        /// </summary>
        public void OnAdLoaded()
        {
            if (CurrentAdvertRequestState == AdvertRequestState.REQUESTING)
            {
                CurrentAdvertRequestState = AdvertRequestState.REQUESTED_AD_READY;
                Raise(OnAdLoadSuccess);
                if (ShowOnSuccess)
                {
                    ShowAd();
                }
            }
        }

        /// <summary>
        /// a_state is REQUESTED_AD_FAILED or AD_NOT_AVAILABLE.
        /// </summary>
        public void OnAdLoadFailed(AdvertRequestState a_state)
        {
            if (CurrentAdvertRequestState == AdvertRequestState.REQUESTING)
            {
                CurrentAdvertRequestState = a_state;
                Raise(OnAdLoadFailure);
            }
        }

        /// <summary>
        /// Heard only while the advert shows; a_completed is true when it was watched to the end.
        /// </summary>
        public void OnAdFinished(bool a_completed)
        {
            if (CurrentAdvertRequestState == AdvertRequestState.SHOWING_AD)
            {
                CurrentAdvertRequestState = a_completed ? AdvertRequestState.AD_COMPLETED : AdvertRequestState.AD_FAILED_TO_COMPLETE;
                Raise(a_completed ? OnAdCompleted : OnAdFailedToComplete);
            }
        }

        protected void OnAdShown()
        {
            Raise(OnShowAd);
        }

        private static void Raise(Action a_event)
        {
            if (a_event != null)
            {
                a_event();
            }
        }
    }
}
