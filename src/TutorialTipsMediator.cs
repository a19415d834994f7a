/*
 * Shows and hides the tutorial tip panel on request: a show message activates the panel and hands
 * it a TutorialTip, a hide message deactivates it, and the panel starts hidden from Start.
 */
using UnityEngine;

public class TutorialTipsMediator : MonoBehaviour
{
    [SerializeField] private TutorialTipsPanel m_tutorialTipsPanel;
    
    private MessageService m_messageService;
    
    private ShopItemDisplay m_lootBoxShopDisplayItem;
    private LootBoxTimer m_lootBoxTimer;

    private void Awake()
    {
        m_messageService = ServiceLocator.GetService<MessageService>();
        m_messageService.Subscribe(MessageKey.SHOW_TUTORIAL_TIP, ShowPanelHandler);
        m_messageService.Subscribe(MessageKey.HIDE_TUTORIAL_TIP, HidePanelHandler);
    }

    private void OnDestroy()
    {
        m_messageService.Unsubscribe(MessageKey.SHOW_TUTORIAL_TIP, ShowPanelHandler);
        m_messageService.Unsubscribe(MessageKey.HIDE_TUTORIAL_TIP, HidePanelHandler);
    }

    private void Start()
    {
        HidePanel();
    }

    private void ShowPanelHandler(params object[] a_data)
    {
        // The first payload element must be the TutorialTip to display.
        TutorialTip tip = (TutorialTip)a_data[0];
        
        // Activated before ShowPanel, so the panel's GameObject is already active when it receives
        // the tip.
        m_tutorialTipsPanel.gameObject.SetActive(true);
        m_tutorialTipsPanel.ShowPanel(tip);
    }

    private void HidePanelHandler(params object[] a_data)
    {
        HidePanel();
    }

    private void HidePanel()
    {
        m_tutorialTipsPanel.gameObject.SetActive(false);
    }
}
