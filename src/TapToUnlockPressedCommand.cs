/*
 * Handles a tap on a bonus cosmetic: it clears the UI notification the tap came from and stores
 * the tapped cosmetic through the cosmetics manager.
 */
using PriraRen.Skeleton;
using System;

/// <summary>
/// Tap to unlock feature - 1/2 related to feature
/// </summary>
public class TapToUnlockPressedCommand : AbstractCommand
{
    // dependancies

    private CosmeticsManager m_cosmeticManager;

    public TapToUnlockPressedCommand( string a_targetMessage, DependencyContainer a_dependancyContainer )
		:base( a_targetMessage, a_dependancyContainer )
	{
        //dependancies
        m_cosmeticManager = a_dependancyContainer.Get<CosmeticsManager>();
    }

    protected override void Execute(object[] a_data)
    {
        // Argument 0 must be a Tuple of CosmeticType and Rarity, and argument 1 the notification
        // id string, or the casts throw.
        Tuple<CosmeticType, Rarity> l_cosmeticTypeAndRarity = (Tuple<CosmeticType, Rarity>)a_data[0];
        string l_uiNotificationId = (string)a_data[1];
        UINotificationManager.Instance.ClearUINotification(l_uiNotificationId);
        m_cosmeticManager.SaveBonusCosmeticTappedOnData(l_cosmeticTypeAndRarity);
    }
}
