using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// One press of a booster machine purchase button: how it is paid, the machine's images, and the
/// token, advert and gem press trigger hashes in that order.
/// </summary>
public class CraftableBoosterDataItem
{
    public BoosterMachineButtonType ButtonType { get; private set; }
    public Image UnlockedIcon { get; private set; }
    public List<Image> BoosterImages { get; private set; }
    public int[] PressTriggers { get; private set; }

    /// <summary>
    /// Set by BoosterMachineStartCommand before crafting; a token craft starts its timer.
    /// </summary>
    public BoosterTokenManager BoosterTokenManager { get; set; }

    public CraftableBoosterDataItem(BoosterMachineButtonType a_buttonType, Button a_tokenButton, Button a_adButton, Button a_gemButton,
                                    Image a_unlockedIcon, List<Image> a_boosterImages, int[] a_pressTriggers, BoosterTokenManager a_boosterTokenManager)
    {
        ButtonType = a_buttonType;
        UnlockedIcon = a_unlockedIcon;
        BoosterImages = a_boosterImages;
        PressTriggers = a_pressTriggers;
        BoosterTokenManager = a_boosterTokenManager;
    }
}
