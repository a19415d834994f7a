using UnityEngine;

/// <summary>
/// A scene object that opens the popups of one part of the game through the popup manager; it is
/// set up (Init) at its start.
/// </summary>
public abstract class AbstractPopUpHandlerInstance : MonoBehaviour
{
    /// <summary>
    /// Runs at start rather than Awake, so the services registered on Awake are there.
    /// </summary>
    public abstract void Init();

    private void Start()
    {
        Init();
    }
}
