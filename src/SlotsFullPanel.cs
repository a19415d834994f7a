/// <summary>
/// Popup whose close button hides it and reports SLOTS_FULL to listeners.
/// </summary>
public class SlotsFullPanel : AbstractSpecialPackagePanel 
{
	public void OnCloseButtonPressed()
	{
		Close(SpecialPackagePanel.SLOTS_FULL);
	}
}
