using System.Linq;

/// <summary>
/// Takes the menus back to the previous screen of the ScreensManager's stack of visited screens.
/// Made with the game's state machine once the services are registered (AppMain).
/// </summary>
public class BackButtonLogic
{
    private readonly GameStateMachine m_gameStateMachine;
    private readonly ScreensManager m_screensManager = new ScreensManager();

    public BackButtonLogic(GameStateMachine a_gameStateMachine)
    {
        m_gameStateMachine = a_gameStateMachine;
        m_gameStateMachine.StateChange += StateChangeHandler;
    }

    /// <summary>
    /// From a screen on top of the stack back goes to the one under it; from a screen the stack
    /// does not keep (VIP, cosmetics) it goes to the top one.
    /// </summary>
    public void ActionBack()
    {
        ScreensManager.Screen temp_screen = m_screensManager.GetLatestScreenFromStack().m_gameState == m_gameStateMachine.CurrentState
            ? m_screensManager.GetPreviousScreenFromStack()
            : m_screensManager.GetLatestScreenFromStack();
        m_screensManager.m_messageService.Send("HIDE_OPEN_MENU_PANELS");
        m_gameStateMachine.ChangeState(temp_screen.m_gameState, false);
    }

    /// <summary>
    /// Entering a screen already on the stack, by any way, drops the screens above it, so the stack
    /// stays the path that leads to the current screen.
    /// </summary>
    private void StateChangeHandler(GameState a_newState)
    {
        while (m_screensManager.StackOfVisitedScreens.Any(temp_screen => temp_screen.m_gameState == a_newState)
            && m_screensManager.GetLatestScreenFromStack().m_gameState != a_newState)
        {
            m_screensManager.RemoveScreenFromStack();
        }
    }
}
