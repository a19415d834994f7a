/*
 * Shows, pauses and hides the tutorial intro and outro animation panels in response to messages,
 * and reports back when either animation ends. When a panel raises its finished event, the hide is
 * deferred to the end of the frame. A completion message is then sent and both panels are
 * deactivated. Both panels start hidden from Start.
 */
using System.Collections;
using UnityEngine;

public class TutorialAnimationMediator : MonoBehaviour
{
    [SerializeField] private IntroAnimationPanel m_introAnimationPanel;
    [SerializeField] private OutroAnimationPanel m_outroAnimationPanel;

    private MessageService m_messageService;

    private void Awake()
    {
        m_messageService = ServiceLocator.GetService<MessageService>();
        m_messageService.Subscribe(MessageKey.SHOW_TUTORIAL_INTRO, ShowPanelHandler);
        m_messageService.Subscribe(MessageKey.SHOW_TUTORIAL_OUTRO, ShowPanelHandler);
        m_messageService.Subscribe(MessageKey.PAUSE_TUTORIAL_ANIMATION, PauseResumeTutorialAnimation);
        m_messageService.Subscribe(MessageKey.RESUME_TUTORIAL_ANIMATION, PauseResumeTutorialAnimation);
    }

    private void OnDestroy()
    {
        m_messageService.Unsubscribe(MessageKey.SHOW_TUTORIAL_INTRO, ShowPanelHandler);
        m_messageService.Unsubscribe(MessageKey.SHOW_TUTORIAL_OUTRO, ShowPanelHandler);
        m_messageService.Unsubscribe(MessageKey.PAUSE_TUTORIAL_ANIMATION, PauseResumeTutorialAnimation);
        m_messageService.Unsubscribe(MessageKey.RESUME_TUTORIAL_ANIMATION, PauseResumeTutorialAnimation);
    }

    private void Start()
    {
        // Start runs after Awake, so a show message handled before Start would be undone here.
        HidePanel();
    }

    private void OnEnable()
    {
        m_introAnimationPanel.OnIntroAnimationFinished += OnIntroAnimationFinished;
        m_outroAnimationPanel.OnOutroAnimationFinished += OnOutroAnimationFinished;
    }
    
    private void OnDisable()
    {
        m_introAnimationPanel.OnIntroAnimationFinished -= OnIntroAnimationFinished;
        m_outroAnimationPanel.OnOutroAnimationFinished -= OnOutroAnimationFinished;
    }

    private void OnIntroAnimationFinished()
    {
        // The hide waits for the end of the frame instead of running inside the panel's own
        // finished event.
        StartCoroutine(WaitTillEndOfFrame(() => HideIntroAnimationPanel()));
    }

    private void OnOutroAnimationFinished()
    {
        StartCoroutine(WaitTillEndOfFrame(() => HideOutroAnimationPanel()));
    }

    private IEnumerator WaitTillEndOfFrame(System.Action a_callback)
    {
        yield return new WaitForEndOfFrame();
        
        // Because of the null-conditional call, a null callback just ends the coroutine after the
        // wait.
        a_callback?.Invoke();
    }

    private void HideIntroAnimationPanel()
    {
        m_messageService.Send(MessageKey.ON_INTRO_ANIMATION_FINISHED);
        // HidePanel deactivates both panels, not only the one that finished.
        HidePanel();
    }

    private void HideOutroAnimationPanel()
    {
        m_messageService.Send(MessageKey.TUTORIAL_ANIMATION_COMPLETE);
        HidePanel();
    }
    
    private void ShowPanelHandler(params object[] a_data)
    {
        // Both show keys share this handler; the TutorialAnimationType in the first payload
        // element, not the key, decides which panel opens, and any other type opens neither.
        var type = (TutorialAnimationType) a_data[0];

        if (type == TutorialAnimationType.INTRO)
        {
            m_introAnimationPanel.gameObject.SetActive(true);
        }
        if (type == TutorialAnimationType.OUTRO)
        {
            m_outroAnimationPanel.gameObject.SetActive(true);
        }
    }
    
    private void PauseResumeTutorialAnimation(params object[] a_data)
    {
        // Pause and resume keys both land here and make the same PauseResumeAnimation call, so the
        // key itself does not select pausing versus resuming.
        var type = (TutorialAnimationType) a_data[0];

        if (type == TutorialAnimationType.INTRO)
        {
            m_introAnimationPanel.PauseResumeAnimation();
        }
        if (type == TutorialAnimationType.OUTRO)
        {
            m_outroAnimationPanel.PauseResumeAnimation();
        }
    }

    private void HidePanel()
    {
        m_outroAnimationPanel.gameObject.SetActive( false);
        m_introAnimationPanel.gameObject.SetActive( false);
    }
}
