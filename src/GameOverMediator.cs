/*
 * Shows one of two game-over panels in reply to a message and turns their button presses into
 * messages. ShowPanelHandler chooses between a plain retry panel and a panel offering to keep
 * powerups for an ad or for gems. The retry, home and don't-continue presses hide both panels
 * before sending their message, while the ad and gem presses leave the panels up. Message
 * subscriptions live from Awake to OnDestroy, and panel events from OnEnable to OnDisable.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GameOverMediator : MonoBehaviour
{
    [SerializeField]
    private GameOverRetryPanel m_gameOverRetryPanel;
    [SerializeField]
    private GameOverSavePowerupsPanel m_gameOverSavePowerupsPanel;

    private MessageService m_messageService;

    private void Awake()
    {
        m_messageService = ServiceLocator.GetService<MessageService>();
        m_messageService.Subscribe("SHOW_GAME_OVER_PANEL", ShowPanelHandler);
        m_messageService.Subscribe("HIDE_GAME_OVER_PANEL", HidePanelHandler);
    }

    private void OnDestroy()
    {
        m_messageService.Unsubscribe("SHOW_GAME_OVER_PANEL", ShowPanelHandler);
        m_messageService.Unsubscribe("HIDE_GAME_OVER_PANEL", HidePanelHandler);
    }

    private void Start()
    {
        HidePanels();
    }

    private void OnEnable()
    {
        m_gameOverRetryPanel.YesPressed += OnYesPressed;
        m_gameOverRetryPanel.NoPressed += OnDontContinuePressed;

        m_gameOverSavePowerupsPanel.AdPressed += OnWatchAdToKeepPowerupsPressed;
        m_gameOverSavePowerupsPanel.GemPressed += OnPayGemsToKeepPowerupsPressed;

        m_gameOverSavePowerupsPanel.NoPressed += OnHomePressed;
    }

    private void OnDisable()
    {
        m_gameOverRetryPanel.YesPressed -= OnYesPressed;
        m_gameOverRetryPanel.NoPressed -= OnDontContinuePressed;

        m_gameOverSavePowerupsPanel.AdPressed -= OnWatchAdToKeepPowerupsPressed;
        m_gameOverSavePowerupsPanel.GemPressed -= OnPayGemsToKeepPowerupsPressed;

        m_gameOverSavePowerupsPanel.NoPressed -= OnHomePressed;
    }

    private void OnHomePressed()
    {
        HidePanels();

        // Leaving from the powerups panel and declining a retry both end in the same work-order
        // selection message.
        m_messageService.Send("ON_CHANGE_WORKORDER_SELECT_STATE");
    }
    
    private void OnDontContinuePressed()
    {
        HidePanels();

        m_messageService.Send("ON_CHANGE_WORKORDER_SELECT_STATE");
    }

    private void OnClosePressed()
    {
        HidePanels();

        m_messageService.Send("ON_CHANGE_WORKORDER_SELECT_STATE");
    }

    private void OnWatchAdToKeepPowerupsPressed()
    {
        m_messageService.Send("ON_WATCH_AD_TO_SAVE_POWERUPS_PRESSED");
    }

    private void OnPayGemsToKeepPowerupsPressed()
    {
        m_messageService.Send("ON_GAMEOVER_PAY_GEMS_TO_SAVE_POWERUPS_PRESSED");
    }

    private void OnYesPressed()
    {
        HidePanels();

        // Sends false as the retry message's single argument.
        bool a_isNewJob = false;
        m_messageService.Send("ON_RETRY_PRESSED", a_isNewJob);
    }

    private void ShowPanelHandler(params object[] a_data)
    {
        // a_data is [List<BoosterUIDataItem>, int gem count, bool gem retry available]. The list
        // is read only when the flag is true, and must not be null in that case. With the flag
        // true and an empty list, the plain retry panel is shown, since there are no powerups to
        // keep.
        List<BoosterUIDataItem> dataItem = (List<BoosterUIDataItem>)a_data[0];
        int currentGemCount = (int)a_data[1];
        bool isGemRetryAvailable = (bool)a_data[2];

        if (!isGemRetryAvailable)
        {
            m_gameOverRetryPanel.gameObject.SetActive(true);
        }
        else
        {
            if (dataItem.Count > 0)
            {
                // The containers are reset before the panel is shown and given this game over's
                // sprites and gem count.
                m_gameOverSavePowerupsPanel.ResetPowerupContainers();
                m_gameOverSavePowerupsPanel.gameObject.SetActive(true);
                m_gameOverSavePowerupsPanel.SetPowerupSprites(dataItem);
                m_gameOverSavePowerupsPanel.SetUpButtonText(currentGemCount);
            }
            else
            {
                m_gameOverRetryPanel.gameObject.SetActive(true);
            }
        }
    }

    private void HidePanelHandler(params object[] a_data)
    {
        HidePanels();
    }

    private void HidePanels()
    {
        m_gameOverRetryPanel.gameObject.SetActive(false);
        m_gameOverSavePowerupsPanel.gameObject.SetActive(false);
    }
}
