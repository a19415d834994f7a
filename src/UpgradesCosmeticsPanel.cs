/*
 * Drives the vehicle screen's views from calls made by other code. Open swaps the upgrades and
 * cosmetics pages and tells ToggleTip listeners which one is up, SwitchToCorrectCarSide shows one
 * half of the preview, and the Set methods put chosen sprites or a trail on that preview. The
 * button handlers only raise events, so nothing opens or shares unless a listener has subscribed.
 * The one piece of state is the trail instance, which each SetTrail replaces.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The vehicle screen: its upgrades or cosmetics page, the vehicle preview seen from the front or
/// the rear, and the toolbox, paintbox and share buttons.
/// </summary>
public class UpgradesCosmeticsPanel : MonoBehaviour
{
    [SerializeField] private GameObject m_upgradesPage;
    [SerializeField] private GameObject m_cosmeticsPage;
    [SerializeField] private GameObject m_frontOfCar;
    [SerializeField] private GameObject m_rearOfCar;
    [SerializeField] private Image m_skinImage;
    [SerializeField] private Image m_topperImage;
    [SerializeField] private Image m_frontWheelImage;
    [SerializeField] private Image m_backWheelImage;
    [SerializeField] private Image m_topperBaseImage;
    [SerializeField] private Image m_interiorImage;
    [SerializeField] private Transform m_trailParent;
    [SerializeField] private Image m_toolboxButtonImage;
    [SerializeField] private Image m_paintboxButtonImage;
    [SerializeField] private Animator m_vehicleAnimator;
    [SerializeField] private GameObject m_particleSystems;

    /// <summary>
    /// The trigger name is hashed once here and reused by every ShakeOnUpgrade call.
    /// </summary>
    private readonly int m_shakeTrigger = Animator.StringToHash("Shake");
    /// <summary>
    /// The trail instance made by the last SetTrail, null until the first call; it is kept so the
    /// next call can destroy it.
    /// </summary>
    private GameObject m_trail;

    public event Action OpenMechanicToolbox;
    public event Action OpenDecoratorsToolbox;
    public event Action NativeShareAction;
    public event Action<bool> ToggleTip;

    /// <summary>
    /// The level-up tip is asked for on the upgrades page and put away on the cosmetics page.
    /// </summary>
    public void Open(UpgradeCosmeticsScreen a_screen)
    {
        // Any screen other than VEHICLEUPGRADE counts as the cosmetics page.
        bool temp_isUpgrades = a_screen == UpgradeCosmeticsScreen.VEHICLEUPGRADE;
        m_upgradesPage.SetActive(temp_isUpgrades);
        m_cosmeticsPage.SetActive(!temp_isUpgrades);

        // ToggleTip gets true on the upgrades page and false otherwise, so its listener can show
        // or hide the level-up tip.
        if (ToggleTip != null)
        {
            ToggleTip(temp_isUpgrades);
        }
    }

    public void SwitchToCorrectCarSide(SideOfCar a_sideOfCar)
    {
        // For FRONT or REAR exactly one of the two halves is active; the other is switched off.
        m_frontOfCar.SetActive(a_sideOfCar == SideOfCar.FRONT);
        m_rearOfCar.SetActive(a_sideOfCar == SideOfCar.REAR);
    }

    public void SetSkin(Sprite a_sprite)
    {
        m_skinImage.sprite = a_sprite;
    }

    public void SetTopper(Sprite a_sprite)
    {
        m_topperImage.sprite = a_sprite;
    }

    public void SetWheel(Sprite a_sprite)
    {
        // One wheel sprite serves both wheels of the preview.
        m_frontWheelImage.sprite = a_sprite;
        m_backWheelImage.sprite = a_sprite;
    }

    public void SetTopperBase(Sprite a_sprite)
    {
        m_topperBaseImage.sprite = a_sprite;
    }

    public void SetInterior(Sprite a_sprite)
    {
        m_interiorImage.sprite = a_sprite;
    }

    public void SetToolboxButton(Sprite a_sprite)
    {
        m_toolboxButtonImage.sprite = a_sprite;
    }

    public void SetPaintboxButton(Sprite a_sprite)
    {
        m_paintboxButtonImage.sprite = a_sprite;
    }

    /// <summary>
    /// Replaces the previous trail with a copy of the prefab.
    /// </summary>
    public void SetTrail(GameObject a_trailPrefab)
    {
        if (m_trail != null)
        {
            Destroy(m_trail);
        }

        // The copy is parented under the trail parent so it sits with the preview.
        m_trail = Instantiate(a_trailPrefab, m_trailParent);
    }

    public void ShakeOnUpgrade()
    {
        // The trigger plays the animator's Shake transition once per call.
        m_vehicleAnimator.SetTrigger(m_shakeTrigger);
    }

    public void ShowParticleSystems(bool a_isShown)
    {
        m_particleSystems.SetActive(a_isShown);
    }

    /// <summary>
    /// Raises OpenMechanicToolbox; with no subscriber the press does nothing.
    /// </summary>
    public void OnMechanicToolboxPressed()
    {
        if (OpenMechanicToolbox != null)
        {
            OpenMechanicToolbox();
        }
    }

    public void OnDecoratorsToolboxPressed()
    {
        if (OpenDecoratorsToolbox != null)
        {
            OpenDecoratorsToolbox();
        }
    }

    public void OnNativeSharePressed()
    {
        if (NativeShareAction != null)
        {
            NativeShareAction();
        }
    }
}
