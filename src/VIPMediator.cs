/*
 * Mediates the VIP reward panel: it fills the panel and its map from a reward data container,
 * shows it with its buttons reordered, and hides it. It also reskins the vehicle shown in the
 * panel when cosmetics change. The panel's claim, VIP and home buttons are forwarded as messages.
 * Message subscriptions span Awake to OnDestroy, button events only OnEnable to OnDisable.
 */
using UnityEngine;

public class VIPMediator : MonoBehaviour
{
    [SerializeField] private VipPanelDisplay m_vipPanelDisplay;
    [SerializeField] private MapDisplay m_mapDisplay;
    [SerializeField] private ContainerMover m_containerMover;
    [SerializeField] private VehicleSkinDisplay m_vehicleSkinDisplay;

    private MessageService m_messageService;
    
    private void Awake()
    {
        m_messageService = ServiceLocator.GetService<MessageService>();
        m_messageService.Subscribe(MessageKey.SET_VIP_REWARD_PANEL_DATA, SetVipRewardPanelData);
        m_messageService.Subscribe(MessageKey.SHOW_VIP_PANEL, ShowVipPanel);
        m_messageService.Subscribe(MessageKey.HIDE_VIP_PANEL, HideVipPanel);
        m_messageService.Subscribe(MessageKey.SET_PREVIEW_COSMETICS, ReplaceSkinHandler);
        m_messageService.Subscribe(MessageKey.SET_COSMETICS, ReplaceSkinHandler);
    }

    private void OnDestroy()
    {
        m_messageService.Unsubscribe(MessageKey.SET_VIP_REWARD_PANEL_DATA, SetVipRewardPanelData);
        m_messageService.Unsubscribe(MessageKey.SHOW_VIP_PANEL, ShowVipPanel);
        m_messageService.Unsubscribe(MessageKey.HIDE_VIP_PANEL, HideVipPanel);
        m_messageService.Unsubscribe(MessageKey.SET_PREVIEW_COSMETICS, ReplaceSkinHandler);
        m_messageService.Unsubscribe(MessageKey.SET_COSMETICS, ReplaceSkinHandler);
    }

    private void OnEnable()
    {
        m_vipPanelDisplay.ClaimPressed += ClaimPressed;
        m_vipPanelDisplay.VipPressed += VipPressed;
        m_vipPanelDisplay.HomePressed += HomePressed;
    }

    private void OnDisable()
    {
        m_vipPanelDisplay.ClaimPressed -= ClaimPressed;
        m_vipPanelDisplay.VipPressed -= VipPressed;
        m_vipPanelDisplay.HomePressed -= HomePressed;
    }

    private void ClaimPressed(VipRewardUIDataItem.RewardItem a_rewardItemData)
    {
        m_messageService.Send(MessageKey.REWARD_CLAIMED, a_rewardItemData);
    }

    private void VipPressed()
    {
        // Payload is Origin.POPUP followed by true, and receivers read them in that order.
        m_messageService.Send(MessageKey.VIP_PASS_BUTTON_PRESSED, Origin.POPUP, true);
    }

    private void HomePressed()
    {
        // Home reuses the general back key, tagged with Origin.VIP.
        m_messageService.Send(MessageKey.ON_BACK_PRESSED, Origin.VIP);
    }

    private void ShowVipPanel(params object[] a_data)
    {
        // Payload is [0] whether VIP is owned and [1] whether the panel was opened from a
        // level-up; the buttons are reordered from these before the panel is activated.
        var vipOwned = (bool)a_data[0];
        var originLevelUp = (bool) a_data[1];

        ReorderButtons(vipOwned, originLevelUp);

        m_vipPanelDisplay.gameObject.SetActive(true);
    }
    
    private void ReplaceSkinHandler(params object[] a_data)
    {
        // Only the CosmeticConfig is read; a side-of-car element, if sent, is ignored.
        var cosmeticConfig = (CosmeticConfig) a_data[0];

        m_vehicleSkinDisplay.ReskinVehicle(cosmeticConfig);
        // The trail is switched off after every reskin, for both preview and applied cosmetics.
        m_vehicleSkinDisplay.SetTrailState(false);
    }
    
    private void HideVipPanel(params object[] a_data)
    {
        m_vipPanelDisplay.gameObject.SetActive(false);
    }

    private void SetVipRewardPanelData(params object[] a_data)
    {
        VipRewardUIDataContainer vipRewardUIDataContainer = (VipRewardUIDataContainer)a_data[0];

        // An empty MapSections list marks the first fill: the display is populated first, and the
        // map then receives MapSections as they stand afterwards. Later fills call Repopulate with
        // the existing sections and leave the map untouched.
        if (m_vipPanelDisplay.MapSections.Count == 0)
        {
            // Initial bootup of the popup
            m_vipPanelDisplay.Populate(vipRewardUIDataContainer);
            m_mapDisplay.Populate(vipRewardUIDataContainer, m_vipPanelDisplay.MapSections);
        }
        else
        {
            // Pop up has been opened already
            m_vipPanelDisplay.Repopulate(vipRewardUIDataContainer, m_vipPanelDisplay.MapSections);
        }
        
        // In both branches the map container is then positioned for the container's CurrentLevel.
        m_containerMover.PositionContainer(vipRewardUIDataContainer.CurrentLevel);
    }

    private void ReorderButtons(bool a_vipOwned, bool a_originLevelUp)
    {
        m_vipPanelDisplay.ReorderButtons(a_vipOwned, a_originLevelUp);
    }
}
