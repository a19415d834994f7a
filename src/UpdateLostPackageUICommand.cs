/*
 * Reads the lost-package lock state and widget text from the lost package manager and sends both
 * in UPDATE_DROPPED_PACKAGE_AMOUNT.
 */
using PriraRen.Skeleton;

public class UpdateLostPackageUICommand : AbstractCommand
{
	private LostPackageManager m_lostPackageManager;
	/// <summary>
	/// Both fields are overwritten on each Execute and keep the last values sent between calls.
	/// </summary>
	LockState m_lockState;
	string m_lostPackageText;
	
	public UpdateLostPackageUICommand(string a_targetMessage, DependencyContainer a_dependancyContainer)
		:base(a_targetMessage, a_dependancyContainer )
    {
		m_lostPackageManager = m_dependancyContainer.Get<LostPackageManager>();
	}

    protected override void Execute(object[] a_data)
    {
		m_lockState = m_lostPackageManager.GetLockState();
		m_lostPackageText = m_lostPackageManager.GetLostPackageWidgetText();
		m_messageService.Send("UPDATE_DROPPED_PACKAGE_AMOUNT", m_lockState, m_lostPackageText );
	}
}
