/*
 * Exposes a generic StateMachine over GameState as a scene component. Reads and changes go
 * straight to the inner machine, and its StateChange notifications are re-raised to this
 * component's listeners only while it is enabled.
 */
using System;

using UnityEngine;

public class GameStateMachine : MonoBehaviour
{
    #region Member Variables

    private readonly StateMachine<GameState> m_stateMachine = new StateMachine<GameState>();

    #endregion

    #region Event Functions

    public event Action<GameState> StateChange;

    #endregion

    #region Public Methods

    public GameState CurrentState { get { return m_stateMachine.CurrentState; } }

    public void ChangeState(GameState a_newState, bool a_forceStateChange = false)
    {
        // a_forceStateChange is passed through unchanged; StateMachine decides what forcing means.
        m_stateMachine.ChangeState(a_newState, a_forceStateChange);
    }
    #endregion

    #region Private Methods

    private void OnEnable()
    {
        m_stateMachine.StateChange += StateChangeHandler;
    }

    private void OnDisable()
    {
        m_stateMachine.StateChange -= StateChangeHandler;
    }

    private void StateChangeHandler(GameState a_newState)
    {
        if (StateChange != null)
        {
            StateChange(a_newState);
        }
    }
    #endregion
}
