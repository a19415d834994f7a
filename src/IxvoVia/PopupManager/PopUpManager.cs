using System.Collections.Generic;
using UnityEngine;

namespace IxvoVia.PopupManager
{
    /// <summary>
    /// Shows the game's popups one at a time on its view; a popup opened while another shows waits
    /// in a queue, higher priorities first and in opening order within a priority. A popup closes
    /// only in the ways its PopUpClosingOption allows, or when its opener closes it.
    /// </summary>
    public class PopUpManager : MonoBehaviour
    {
        #region Variables

        [SerializeField]
        private PopUpView m_view;

        [SerializeField]
        private AbstractPopupAudioHandler m_audioHandler;

        private PopUpConfig m_shownPopUp;

        private readonly List<PopUpConfig> m_queue = new List<PopUpConfig>();

        public static PopUpManager Instance { get; private set; }

        #endregion

        #region Public Functions

        /// <summary>
        /// a_popUpToClose (the popup this one replaces, or null) is closed after the new one is
        /// queued, so the new one takes its turn.
        /// </summary>
        public void OpenPopUp(PopUpConfig a_popUp, PopUpConfig a_popUpToClose = null)
        {
            int temp_index = m_queue.FindIndex(temp_queued => temp_queued.m_priority < a_popUp.m_priority);
            m_queue.Insert(temp_index < 0 ? m_queue.Count : temp_index, a_popUp);
            if (a_popUpToClose != null)
            {
                ClosePopUp(a_popUpToClose);
            }
            ShowNext();
        }

        /// <summary>
        /// Closes the popup if it shows, or takes it out of the queue; a popup that is neither is
        /// left alone.
        /// </summary>
        public void ClosePopUp(PopUpConfig a_popUp)
        {
            m_queue.Remove(a_popUp);
            if (a_popUp == m_shownPopUp)
            {
                m_shownPopUp = null;
                ShowNext();
            }
        }

        #endregion

        #region View Taps

        internal void OnFirstButtonPressed()
        {
            PressButton(m_shownPopUp.m_firstButton);
        }

        internal void OnSecondButtonPressed()
        {
            PressButton(m_shownPopUp.m_secondButton);
        }

        internal void OnCloseButtonPressed()
        {
            PlayClickSound();
            CloseShownPopUp(PopUpClosingOption.TAP_CLOSE_BUTTON);
        }

        internal void OnOutsidePressed()
        {
            CloseShownPopUp(PopUpClosingOption.TAP_OUTSIDE_POPUP);
        }

        #endregion

        #region Private Functions

        private void Awake()
        {
            Instance = this;
            m_view.Init(this);
            m_view.Hide();
        }

        private void OnEnable()
        {
            GCBackButtonMessenger.RegisterListener(OnBackPressed);
        }

        private void OnDisable()
        {
            GCBackButtonMessenger.DeRegisterListener(OnBackPressed);
        }

        private void OnBackPressed()
        {
            CloseShownPopUp(PopUpClosingOption.BACK_OR_ESCAPE_KEY);
        }

        /// <summary>
        /// The popup closes before the button's action runs, so a popup the action opens can show
        /// at once.
        /// </summary>
        private void PressButton(PopUpButtonConfig a_button)
        {
            PlayClickSound();
            CloseShownPopUp(PopUpClosingOption.TAP_DECISION_BUTTONS);
            if (a_button.m_onPressed != null)
            {
                a_button.m_onPressed();
            }
        }

        private void CloseShownPopUp(PopUpClosingOption a_option)
        {
            if (m_shownPopUp != null && (m_shownPopUp.m_closingOptions & a_option) != 0)
            {
                ClosePopUp(m_shownPopUp);
            }
        }

        private void ShowNext()
        {
            if (m_shownPopUp != null)
            {
                return;
            }
            if (m_queue.Count == 0)
            {
                m_view.Hide();
                return;
            }
            m_shownPopUp = m_queue[0];
            m_queue.RemoveAt(0);
            m_view.Show(m_shownPopUp);
        }

        private void PlayClickSound()
        {
            if (m_audioHandler != null)
            {
                m_audioHandler.PlayClickSound();
            }
        }

        #endregion
    }
}
