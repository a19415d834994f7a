using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace IxvoVia.PopupManager
{
    /// <summary>
    /// The popup on screen, a child of the PopUpManager: title and body, two decision buttons with
    /// their labels, the close button, the area around the popup that catches taps, and one dressing
    /// object per PopupDressingType in its order (an empty entry has nothing of its own to show).
    /// </summary>
    public class PopUpView : MonoBehaviour
    {
        [SerializeField]
        private TextMeshProUGUI m_titleText;

        [SerializeField]
        private TextMeshProUGUI m_bodyText;

        [SerializeField]
        private Button m_firstButton;

        [SerializeField]
        private TextMeshProUGUI m_firstButtonText;

        [SerializeField]
        private Button m_secondButton;

        [SerializeField]
        private TextMeshProUGUI m_secondButtonText;

        [SerializeField]
        private Button m_closeButton;

        [SerializeField]
        private Button m_outsideButton;

        [SerializeField]
        private GameObject[] m_dressings = new GameObject[0];

        /// <summary>
        /// Sends the taps on the view's buttons to the manager.
        /// </summary>
        public void Init(PopUpManager a_popUpManager)
        {
            m_firstButton.onClick.AddListener(a_popUpManager.OnFirstButtonPressed);
            m_secondButton.onClick.AddListener(a_popUpManager.OnSecondButtonPressed);
            m_closeButton.onClick.AddListener(a_popUpManager.OnCloseButtonPressed);
            m_outsideButton.onClick.AddListener(a_popUpManager.OnOutsidePressed);
        }

        /// <summary>
        /// The close button and the outside area show only when the popup closes by them.
        /// </summary>
        public void Show(PopUpConfig a_popUp)
        {
            m_titleText.text = a_popUp.TitleText;
            m_bodyText.text = a_popUp.BodyText;
            ShowButton(m_firstButton, m_firstButtonText, a_popUp.m_firstButton);
            ShowButton(m_secondButton, m_secondButtonText, a_popUp.m_secondButton);
            m_closeButton.gameObject.SetActive((a_popUp.m_closingOptions & PopUpClosingOption.TAP_CLOSE_BUTTON) != 0);
            m_outsideButton.gameObject.SetActive((a_popUp.m_closingOptions & PopUpClosingOption.TAP_OUTSIDE_POPUP) != 0);
            for (int i = 0; i < m_dressings.Length; i++)
            {
                if (m_dressings[i] != null)
                {
                    m_dressings[i].SetActive(i == (int)a_popUp.m_dressingType);
                }
            }
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        private void ShowButton(Button a_button, TextMeshProUGUI a_label, PopUpButtonConfig a_config)
        {
            a_button.gameObject.SetActive(a_config != null);
            if (a_config != null)
            {
                a_label.text = a_config.m_text;
            }
        }
    }
}
