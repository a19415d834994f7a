using System.Linq;

/// <summary>
/// Takes the menus back to the previous screen of the ScreensManager's stack of visited screens.
/// Made with the game's state machine once the services are registered (AppMain).
/// </summary>
public class BackButtonLogic
{
    private readonly GameStateMachine m_gameStateMachine;
    private readonly ScreensManager m_screensManager = new ScreensManager();

    /// <summary>
    /// The vehicle state last entered: the stack keeps the vehicle screen as MENU_VEHICLE_UPGRADE
    /// whichever of its pages shows, and it is gone back to on that page.
    /// </summary>
    private GameState m_vehicleState = GameState.MENU_VEHICLE_UPGRADE;

    public BackButtonLogic(GameStateMachine a_gameStateMachine)
    {
        m_gameStateMachine = a_gameStateMachine;
        m_gameStateMachine.StateChange += StateChangeHandler;
    }

    /// <summary>
    /// From a screen on top of the stack back goes to the one under it; from a screen the stack
    /// does not keep (VIP) it goes to the top one.
    /// </summary>
    public void ActionBack()
    {
        ScreensManager.Screen temp_screen = m_screensManager.GetLatestScreenFromStack().m_gameState == StackedState(m_gameStateMachine.CurrentState)
            ? m_screensManager.GetPreviousScreenFromStack()
            : m_screensManager.GetLatestScreenFromStack();
        m_screensManager.m_messageService.Send("HIDE_OPEN_MENU_PANELS");
        m_gameStateMachine.ChangeState(temp_screen.m_gameState == GameState.MENU_VEHICLE_UPGRADE ? m_vehicleState : temp_screen.m_gameState, false);
    }

    /// <summary>
    /// Entering a screen already on the stack, by any way, drops the screens above it, so the stack
    /// stays the path that leads to the current screen.
    /// </summary>
    private void StateChangeHandler(GameState a_newState)
    {
        if (StackedState(a_newState) == GameState.MENU_VEHICLE_UPGRADE)
        {
            m_vehicleState = a_newState;
        }
        while (m_screensManager.StackOfVisitedScreens.Any(temp_screen => temp_screen.m_gameState == StackedState(a_newState))
            && m_screensManager.GetLatestScreenFromStack().m_gameState != StackedState(a_newState))
        {
            m_screensManager.RemoveScreenFromStack();
        }
    }

    private static GameState StackedState(GameState a_state)
    {
        return a_state == GameState.MENU_VEHICLE_COSMETICS ? GameState.MENU_VEHICLE_UPGRADE : a_state;
    }
}
