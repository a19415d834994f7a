/*
 * Collects the localized text entries used by the in-game UI, grouped by screen: tutorial, popups,
 * loading screen, shop, adverts, leaderboards, order board, collection completion, notifications
 * and rarity labels. Each field is an I2 Localization LocalizedString set in the inspector, so the
 * text is picked per language at runtime and the asset itself holds no logic.
 */
using UnityEngine;
using I2.Loc;

using System;


/// <summary>
/// Scriptable Object that contains all localisation data for in game text fields
/// </summary>
[Serializable]
[CreateAssetMenu(fileName = "LocalisationData", menuName = "Data/LocalisationData")]
public class LocalisationData : ScriptableObject
{
    /// <summary>
    /// Space adds 15 pixels of vertical gap above the next field in the inspector, separating each
    /// group; the regions only fold code in the editor and change nothing at runtime.
    /// </summary>
    [Space(15)]

    #region Tutorial
    public LocalizedString TutorialButtonOkay;
    public LocalizedString TutorialPopupFineStoryRun;
    public LocalizedString TutorialPopupDeliverPackages;
    public LocalizedString TutorialPopupEarnCoins;
    public LocalizedString TutorialPopupDeliverTo;
    public LocalizedString TutorialTipLetsDeliver;
    public LocalizedString TutorialTipIrmaSpecialDelivery;
    public LocalizedString TutorialTipYouUpgradeParts;
    public LocalizedString TutorialOverlayMBeanBootOMatic;
    public LocalizedString TutorialOverlayAdd3Boosters;
    public LocalizedString TutorialOverlayBoosterTokens;
    public LocalizedString TutorialOverlayWatchAdvert;
    public LocalizedString TutorialOverlaySpendGems;
    #endregion

    [Space(15)]

    #region Popup
    public LocalizedString PopupNotEnoughCoin;
    public LocalizedString PopupBuyMore;
    public LocalizedString PopupNotEnoughGems;
    public LocalizedString PopupButtonYes;
    public LocalizedString PopupButtonNo;
    public LocalizedString PopupCongratulations;
    public LocalizedString PopupAreYouSure;
    public LocalizedString PopupLooseConsumables;
    public LocalizedString PopupUnlockSlotTitle;
    public LocalizedString PopupUnlockSlotDescription;
    public LocalizedString PopupQuitAppTitle;
    public LocalizedString PopupQuitAppDescription;
    /// <summary>
    /// PopupButtonOkay is separate from TutorialButtonOkay, so the two screens can carry different
    /// wording for the same button.
    /// </summary>
    public LocalizedString PopupButtonOkay;
    #endregion

    [Space(15)]

    #region LoadingScreenLevel
    public LocalizedString CoinsValue;
    public LocalizedString Level;
    public LocalizedString LevelValue;
    public LocalizedString LevelRequired;
    #endregion

    [Space(15)]
    
    #region Shop
    public LocalizedString MostPopular;
    public LocalizedString BestValue;
    public LocalizedString Gems;
    public LocalizedString Items;
    public LocalizedString WatchAd;
    public LocalizedString ShopVehicleTokens;
    public LocalizedString ShopPowerupTokens;
    public LocalizedString DiscountPercent;
    #endregion 

    [Space(15)]

    #region Advert
    public LocalizedString AdvertLoading;
    public LocalizedString AdvertNotAvailable;
    public LocalizedString NoAdvertSorry;
    #endregion

    [Space(15)]

    #region Leaderboards
    public LocalizedString LeaderboardsNotLoadingDescription;
    public LocalizedString LeaderboardsNotLoadingTitle;
    #endregion

    [Space(15)]

    #region OrderBoard
    public LocalizedString FullBoosterToken;
    #endregion

    [Space(15)]

    #region Collection Complete
    public LocalizedString CollectionComplete;
    public LocalizedString CompleteTheSetToGetTheBonus;
    #endregion

    [Space(15)]

    #region Notifications
    public LocalizedString NewDeliveriesNotificationTitle;
    public LocalizedString NewDeliveriesNotificationBody;
    #endregion

    [Space(15)]

    #region Rarity

    public LocalizedString Rarity_0;
    public LocalizedString Rarity_1;
    public LocalizedString Rarity_2;
    public LocalizedString Rarity_3;
    public LocalizedString Rarity_4;
    public LocalizedString Rarity_5;
    public LocalizedString Rarity_6;
    public LocalizedString Rarity_7;
    #endregion
}
