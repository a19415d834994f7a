using System;
using System.Collections.Generic;

/// <summary>
/// Holds one current state and raises StateChange when it changes. A change to the state it is
/// already in is ignored unless forced; it starts in default(T).
/// </summary>
public class StateMachine<T>
{
    public event Action<T> StateChange;

    public T CurrentState { get; private set; }

    public void ChangeState(T a_newState, bool a_forceStateChange)
    {
        if (!a_forceStateChange && EqualityComparer<T>.Default.Equals(CurrentState, a_newState))
        {
            return;
        }

        CurrentState = a_newState;
        if (StateChange != null)
        {
            StateChange(a_newState);
        }
    }
}
