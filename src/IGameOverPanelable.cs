/*
 * Game over panel contract exposing its GameObject, home, retry and ad press events, and an ad
 * panel toggle.
 */
using UnityEngine;

public interface IGameOverPanelable
{
    GameObject GameObject
    {
        get;
    }

    //Action get events
    event System.Action HomePressed;
    event System.Action RetryPressed;
    event System.Action AdPressed;
    void ToggleAdPanel(bool isAdButtonActive);
}
