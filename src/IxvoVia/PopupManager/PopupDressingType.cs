namespace IxvoVia.PopupManager
{
    /// <summary>
    /// The look a popup is shown in; the popup view shows the dressing object of the same index.
    /// </summary>
    public enum PopupDressingType
    {
        GENERIC_SMALL_POPUP,
        GENERIC_LARGE_POPUP,
        POSITIVE_LARGE_POPUP,
        ADVERT_LOADING_POPUP,
        APP_UPDATE_POPUP,
        BOOSTER_TOKEN_POPUP,
        UNREADY_LOST_BOXES_POPUP,
        SOCIAL_ENGAGEMENT_POPUP,
        SOCIAL_REWARD_POPUP,
        VIP_PASS_PURCHASE_POPUP,
        PRIVACY_POLICY_POPUP,
        WITHDRAW_GDPR_CONSENT_POPUP,
        DO_YOU_LOVE_BEAN,
        LOVE_BEAN_YES,
        LOVE_BEAN_NO
    }
}
