/*
 * Twenty-nine analytics event names, numbered implicitly zero to twenty-eight in declaration
 * order, with EventCompletedRegistration last at twenty-eight. Inserting a value shifts every
 * later number, so any integers stored elsewhere would then map to other names.
 */
namespace PriraRen.Skeleton.Analytics
{
    public enum PredefinedEvent
    {
        EventAddPaymentInfo,
        EventAddToCart,
        EventAddToWishlist,
        EventAppOpen,
        EventBeginCheckout,
        EventCampaignDetails,
        EventChangeScreen,
        EventCheckoutProgress,
        EventEarnVirtualCurrency,
        EventEcommercePurchase,
        EventGenerateLead,
        EventJoinGroup,
        EventLevelUp,
        EventPostScore,
        EventPresentOffer,
        EventPurchaseRefund,
        EventRemoveFromCart,
        EventSearch,
        EventSelectContent,
        EventSetCheckoutOption,
        EventShare,
        EventSpendVirtualCurrency,
        EventTutorialBegin,
        EventTutorialComplete,
        EventUnlockAchievement,
        EventViewItem,
        EventViewItemList,
        EventViewSearchResults,
        EventCompletedRegistration,
    }
}
