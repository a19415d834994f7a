/*
 * Shows the loading panel and paces its finish against loading. When the panel raises
 * CloseFinishedEvent, the time is recorded and LOADING_CLOSE_FINISHED is sent on the next Update.
 * When loading completes, the panel is told to finish only after at least m_minCloseTime has
 * passed since that close. When it raises OpenFinishedEvent, the panel is hidden and
 * HIDE_LOADING_PANEL is sent.
 */
using System.Collections;
using UnityEngine;

public class LoadingMediator : MonoBehaviour
{
    [SerializeField]
    private LoadingPanel m_loadingPanel;
    [SerializeField]
    private float m_minCloseTime = 0.6f;

    private MessageService m_messageService;
    private bool m_shouldSendCloseMessage;
    private float m_closeTimeStart;

    private void Awake()
    {
        m_messageService = ServiceLocator.GetService<MessageService>();
        m_messageService.Subscribe("SHOW_LOADING_PANEL", ShowPanelHandler);
        m_messageService.Subscribe("LOADING_COMPLETE", OnLoadingComplete);
    }

    private void OnDestroy()
    {
        m_messageService.Unsubscribe("SHOW_LOADING_PANEL", ShowPanelHandler);
        m_messageService.Unsubscribe("LOADING_COMPLETE", OnLoadingComplete);
    }

    private void Start()
    {
        HidePanel();
    }

    private void OnEnable()
    {
        m_loadingPanel.OpenFinishedEvent += OnOpenFinished;
        m_loadingPanel.CloseFinishedEvent += OnCloseFinished;
    }

    private void OnDisable()
    {
        m_loadingPanel.OpenFinishedEvent -= OnOpenFinished;
        m_loadingPanel.CloseFinishedEvent -= OnCloseFinished;
    }

    private void Update()
    {
        // The flag moves the message out of the panel's event and into this component's Update,
        // which only runs while the component is enabled.
        if (m_shouldSendCloseMessage)
        {
            m_shouldSendCloseMessage = false;
            m_messageService.Send("LOADING_CLOSE_FINISHED");
        }
    }

    private void ShowPanelHandler(params object[] a_data)
    {
        bool isQuickLoad = (bool)a_data[0];

        m_loadingPanel.gameObject.SetActive(true);

        if (isQuickLoad)
        {
            // Only quick loads call SetClosed.
            m_loadingPanel.SetClosed();
        }
    }

    private void HidePanel()
    {
        m_loadingPanel.gameObject.SetActive(false);
    }

    private void OnCloseFinished()
    {
        m_shouldSendCloseMessage = true;
        m_closeTimeStart = Time.realtimeSinceStartup;
    }

    private void OnOpenFinished()
    {
        m_messageService.Send("HIDE_LOADING_PANEL");
        HidePanel();
    }

    private void OnLoadingComplete(params object[] a_data)
    {
        float delay = 0;

        // Example: the close finished at 10.0 s and loading completes at 10.2 s, so the delta is
        // 0.2 and, with the default 0.6, the delay is 0.4 s. If no close has finished yet,
        // m_closeTimeStart is 0 and the delta is the time since startup.
        float timeDelta = Time.realtimeSinceStartup - m_closeTimeStart;

        if(timeDelta < m_minCloseTime)
        {
            delay += m_minCloseTime - timeDelta;
        }

        StartCoroutine(TriggerLoadingWithDelay(delay));
    }

    private IEnumerator TriggerLoadingWithDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        m_loadingPanel.TriggerLoadingComplete();
    }
}
