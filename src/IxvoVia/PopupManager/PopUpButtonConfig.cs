using System;

namespace IxvoVia.PopupManager
{
    /// <summary>
    /// One decision button of a popup: its label, what pressing it does (null only closes the
    /// popup) and its colour.
    /// </summary>
    public class PopUpButtonConfig
    {
        public string m_text;
        public Action m_onPressed;
        public PopUpButtonColor m_color;

        public PopUpButtonConfig(string a_text, Action a_onPressed, PopUpButtonColor a_color)
        {
            m_text = a_text;
            m_onPressed = a_onPressed;
            m_color = a_color;
        }
    }
}
