namespace IxvoVia.PopupManager
{
    /// <summary>
    /// What one popup shows and how it closes; the same instance is given to PopUpManager to open
    /// and to close it.
    /// </summary>
    public class PopUpConfig
    {
        public PopupDressingType m_dressingType;

        /// <summary>
        /// A popup that does not set its options closes by its close button, a tap outside or the
        /// back key.
        /// </summary>
        public PopUpClosingOption m_closingOptions = PopUpClosingOption.TAP_CLOSE_BUTTON | PopUpClosingOption.TAP_OUTSIDE_POPUP | PopUpClosingOption.BACK_OR_ESCAPE_KEY;

        public PopUpPriority m_priority;

        /// <summary>
        /// A null button is not shown.
        /// </summary>
        public PopUpButtonConfig m_firstButton;
        public PopUpButtonConfig m_secondButton;

        public string TitleText { get; private set; }
        public string BodyText { get; private set; }

        public void SetTitleText(string a_text)
        {
            TitleText = a_text;
        }

        public void SetBodyText(string a_text)
        {
            BodyText = a_text;
        }
    }
}
