/*
 * Opens the shop. Optional data sets the shop's tab state and origin, then the state machine
 * enters MENU_SHOP with true as the second argument.
 */
using PriraRen.Skeleton;

public class ChangeStateMenuShopCommand : AbstractCommand
{
	private ShopManager m_shopManager;
	private GameStateMachine m_gameStateMachine;

    public ChangeStateMenuShopCommand(string a_targetMessage, DependencyContainer a_dependancyContainer) : base(a_targetMessage, a_dependancyContainer)
	{
        m_shopManager = a_dependancyContainer.Get<ShopManager>();
        m_gameStateMachine = a_dependancyContainer.Get<GameStateMachine>();
    }

	protected override void Execute(object[] a_data)
	{
        // When any data is sent, both a_data[0] (ShopState) and a_data[1] (Origin) are required,
        // and a one-element array throws. With no data, only the origin resets to NONE; ShopState
        // keeps its previous value.
        if (a_data.Length > 0 ) 
        { 
			m_shopManager.ShopState = (ShopState)a_data[0]; 
			m_shopManager.Origin = (Origin)a_data[1]; 
        }
        else
        {
            m_shopManager.Origin = Origin.NONE;
        }
		
        m_gameStateMachine.ChangeState(GameState.MENU_SHOP, true);
	}
}
