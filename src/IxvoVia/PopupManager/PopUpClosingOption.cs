using System;

namespace IxvoVia.PopupManager
{
	/// <summary>
	/// Each option is its own bit; combine with |, e.g. TAP_CLOSE_BUTTON | TIME_OUT = 17.
	/// </summary>
	[Flags]
	public enum PopUpClosingOption
	{
		/// <summary>
		/// HasFlag with this value is always true, since it has no bits.
		/// </summary>
		NO_GENERIC_CLOSE_OPTION 					= 0,
        //Pop-up will be closed if the user select the close button on the pop-up design
		TAP_CLOSE_BUTTON						    = 1,
        //Pop-up will be closed if the user taps the pop-up instance
        TAP_POPUP								    = 2,
        //Pop-up will be closed if the user taps ouside the pop-up instance
        TAP_OUTSIDE_POPUP						    = 4,
		//PopUp will be closed if the user select one of the decision buttons
		TAP_DECISION_BUTTONS					    = 8,
		//PopUp will be closed after the active time of the pop-up instance
		TIME_OUT								    = 16,
		//PopUp will be closed after tapping the back or escape keys
		BACK_OR_ESCAPE_KEY						    = 32
    }
}
