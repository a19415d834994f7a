using System;
using IxvoVia.PopupManager;
using UnityEngine;

/// <summary>
/// Opens the game's alert popups through the popup manager. An alert closes only by one of its
/// buttons or the back key; a button's action runs after the popup has closed.
/// </summary>
public class PopupConfiguration : MonoBehaviour
{
    public void AlertPopup(string a_title, string a_body, string a_okayButton, Action a_onOkay)
    {
        OpenAlert(a_title, a_body, new PopUpButtonConfig(a_okayButton, a_onOkay, PopUpButtonColor.GREEN), null);
    }

    public void AlertPopup(string a_title, string a_body, string a_firstButton, string a_secondButton, Action a_onFirst, Action a_onSecond)
    {
        OpenAlert(a_title, a_body, new PopUpButtonConfig(a_firstButton, a_onFirst, PopUpButtonColor.RED), new PopUpButtonConfig(a_secondButton, a_onSecond, PopUpButtonColor.GREEN));
    }

    private void OpenAlert(string a_title, string a_body, PopUpButtonConfig a_firstButton, PopUpButtonConfig a_secondButton)
    {
        PopUpConfig temp_config = new PopUpConfig();
        temp_config.m_closingOptions = PopUpClosingOption.TAP_DECISION_BUTTONS | PopUpClosingOption.BACK_OR_ESCAPE_KEY;
        temp_config.m_firstButton = a_firstButton;
        temp_config.m_secondButton = a_secondButton;
        temp_config.SetTitleText(a_title);
        temp_config.SetBodyText(a_body);
        PopUpManager.Instance.OpenPopUp(temp_config);
    }
}
