/*
 * Fills the work order detail panel from the chosen item: character, environment text, background
 * card, gold, delivery time and a row of package icons. The golden card is used when the order has
 * a special package. Each package icon is picked at random from six sprites of its type. The play
 * and destroy buttons raise their events with the last item passed to Populate, which may be null.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Controls the right panel animations and triggers the command to start the level
/// </summary>
public class WorkOrderRightPanelDisplay : MonoBehaviour
{
    [SerializeField]
    private Image m_characterImage;
    [SerializeField]
    private Image m_backgroundImage;
    [SerializeField]
    private TextMeshProUGUI m_timeText;
    [SerializeField]
    private TextMeshProUGUI m_goldAmountText;
    [SerializeField]
    private TextMeshProUGUI m_environmentText;
    /// <summary>
    /// These three lists need at least six sprites each, since SetPackageType indexes them with a
    /// random value from 0 to 5.
    /// </summary>
    [SerializeField]
    private List<Sprite> m_cubeSprites;
    [SerializeField]
    private List<Sprite> m_rectSprites;
    [SerializeField]
    private List<Sprite> m_horzSprites;
    [SerializeField]
    private Sprite m_cubeSpecialSprite;
    [SerializeField]
    private Sprite m_rectSpecialSprite;
    [SerializeField]
    private Sprite m_horzSpecialSprite;
    [SerializeField]
    private List<GameObject> m_packageContainers;

    private ISlotable m_chosenSlotData;
    /// <summary>
    /// Package sizes: cube 40x40, horizontal 80x40, upright rect 40x80.
    /// </summary>
    private float m_cubeWidth = 40.0f;
    private float m_rectWidth = 80.0f;

    public ISlotable ChosenSlotData {  get { return m_chosenSlotData; } }

    #region Events
    public event Action<ISlotable> PlayPressed;
    public event Action<ISlotable> DestroyWorkOrderPressed;
    #endregion

    /// <summary>
    /// Populate the display with relevant data from the item that has been chosen
    /// </summary>
    /// <param name="a_chosenSlotData">The data to use to populate the display</param>
    public void Populate(WorkOrderUIDataItem a_chosenSlotData)
    {
        m_chosenSlotData = a_chosenSlotData;

        // A null item is stored before returning, so the old visuals stay but Play and Destroy
        // will send null.
        if (a_chosenSlotData == null)
        {
            return;
        }

        PopulateCharacter(a_chosenSlotData.CharacterSprite);
        PopulateEnvironmentText(a_chosenSlotData.EnvironmentString);

        // A special package switches the whole card to its golden sprite.
        if (a_chosenSlotData.HasSpecialPackage)
        {
            PopulateBackground(a_chosenSlotData.GoldenRequestCardSprite);
        }
        else
        {
            PopulateBackground(a_chosenSlotData.RequestCardSprite);
        }

        PopulateGoldText(a_chosenSlotData.GoldValue);
        PopulateDeliveryTime(a_chosenSlotData.DeliveryTime);

        PopulateStack(a_chosenSlotData);
    }

    private void PopulateCharacter(Sprite a_characterSprite)
    {
        m_characterImage.sprite = a_characterSprite;
    }

    private void PopulateEnvironmentText(string a_environmentText)
    {
        m_environmentText.text = a_environmentText;
    }

    private void PopulateBackground(Sprite a_backgroundSprite)
    {
        m_backgroundImage.sprite = a_backgroundSprite;
    }

    private void PopulateGoldText(int a_goldAmount)
    {
        m_goldAmountText.text = a_goldAmount.ToString();
    }
    private void PopulateDeliveryTime(int a_deliveryTime)
    {
        m_timeText.text = StringFormatUtil.SecondsToMinutes(a_deliveryTime);
    }

    private void PopulateStack(WorkOrderUIDataItem a_workOrderData)
    {
        // Package types are 0 to 2; the special package is offset by 3
        // Loop through the number of package containers in the list and evaluate if they should be visible
        for (int i = 0; i < m_packageContainers.Count; i++)
        {
            bool shouldDisplay = true;
            
            // Containers past the package count are hidden. Packages past the container count are
            // not shown.
            if (i >= a_workOrderData.Stack.Packages.Count)
            {
                shouldDisplay = false;
            }
            else
            {
                int packageType = a_workOrderData.Stack.Packages[i];

                // Only the package at SpecialPackageIndex gets the offset. For example, packages
                // [0,2,1] with special index 1 become types 0, 5 and 1, so container 1 shows
                // m_rectSpecialSprite at 40x80.
                if (a_workOrderData.HasSpecialPackage && i == a_workOrderData.SpecialPackageIndex)
                {
                    packageType += 3;
                }
                SetPackageType(m_packageContainers[i], packageType);
            }

            // Shown containers are re-enabled on every call, since an earlier call with fewer
            // packages may have hidden them.
            m_packageContainers[i].gameObject.SetActive(shouldDisplay);
        }
    }

    // Set the package type
    private void SetPackageType(GameObject a_packageContainer, int a_type)
    {
        // The integer overload of Range excludes its maximum, giving 0 to 5. Each Populate picks
        // again, so repeat calls can change the sprites.
        int randomIndex = UnityEngine.Random.Range(0, 6);
        // Types outside 0 to 5 fall to default, keeping this sprite and the container's current
        // size.
        Sprite packageSprite = m_cubeSpecialSprite;
        RectTransform packageSizeDelta = a_packageContainer.GetComponent<RectTransform>();

        switch (a_type)
        {
            case 0:
                packageSprite = m_cubeSprites[randomIndex];
                packageSizeDelta.sizeDelta = new Vector2(m_cubeWidth, m_cubeWidth);
                break;

            case 1:
                packageSprite = m_horzSprites[randomIndex];
                packageSizeDelta.sizeDelta = new Vector2(m_rectWidth, m_cubeWidth);
                break;

            case 2:
                packageSprite = m_rectSprites[randomIndex];
                packageSizeDelta.sizeDelta = new Vector2(m_cubeWidth, m_rectWidth);
                break;

            case 3:
                packageSprite = m_cubeSpecialSprite;
                packageSizeDelta.sizeDelta = new Vector2(m_cubeWidth, m_cubeWidth);
                break;

            case 4:
                packageSprite = m_horzSpecialSprite;
                packageSizeDelta.sizeDelta = new Vector2(m_rectWidth, m_cubeWidth);
                break;

            case 5:
                packageSprite = m_rectSpecialSprite;
                packageSizeDelta.sizeDelta = new Vector2(m_cubeWidth, m_rectWidth);
                break;
            default:
                break;
        }

        // The container must carry an Image component; GetComponent returns null otherwise.
        a_packageContainer.GetComponent<Image>().sprite = packageSprite;
    }

    public void OnPlayPressed()
    {
        // Sends whatever item Populate last stored.
        PlayPressed?.Invoke(m_chosenSlotData);
        
    }

    public void OnDestroyWorkOrderPressed()
    {
        DestroyWorkOrderPressed?.Invoke(m_chosenSlotData);
    }
}
