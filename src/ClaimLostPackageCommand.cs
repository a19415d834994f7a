/*
 * Claims the lost package challenge for the lock state sent with the message. It then asks for a
 * LOST_BOX loot box to be opened with DROPPED_CHALLENGE as the origin.
 */
using PriraRen.Skeleton;

public class ClaimLostPackageCommand : AbstractCommand
{
    private LostPackageManager m_lostPackageManager;
    private GameStateMachine m_gameStateMachine;

    public ClaimLostPackageCommand(string a_targetMessage, DependencyContainer a_dependancyContainer) : base(a_targetMessage, a_dependancyContainer)
    {
        m_lostPackageManager = a_dependancyContainer.Get<LostPackageManager>();
        m_gameStateMachine = a_dependancyContainer.Get<GameStateMachine>();
    }

    protected override void Execute(object[] a_data)
    {
        LockState requiredLockState = (LockState)a_data[0];
        // The claim is recorded before the open message is sent, so the box opens after the
        // challenge is claimed.
        m_lostPackageManager.ClaimChallenge(requiredLockState);
        m_messageService.Send("ON_OPEN_LOOT_BOX_PRESSED", LootBoxType.LOST_BOX, Origin.DROPPED_CHALLENGE);
    }  
}
