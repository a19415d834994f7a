/*
 * Writes booster sprites into a fixed set of images, pairing each image with the data item at the
 * same position.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class GameOverPowerupContainerPanel : MonoBehaviour
{
    [SerializeField] private List<Image> m_powerupImages;

    //--------------------------------------------------
    public void SetContainersPowerups(List<BoosterUIDataItem> a_powerupData)
    {
        int imageCounter = 0;
        foreach (Image image in m_powerupImages)
        {
            // The list must hold at least as many items as there are images; any extra items are
            // ignored.
            image.sprite = a_powerupData[imageCounter++].Sprite;
        }
    }
}
