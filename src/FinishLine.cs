/*
 * Raises the static OnRunComplete event, shared by every finish line, whenever a collider tagged
 * Player enters this 2D trigger.
 */
using UnityEngine;

public class FinishLine : MonoBehaviour
{
    public delegate void RunCompleteEventHandler();
    
    public static event RunCompleteEventHandler OnRunComplete;

    private void OnTriggerEnter2D(Collider2D collider)
    {
        if (!collider.CompareTag("Player"))
            return;

        if (OnRunComplete != null)
            OnRunComplete();
    }
}
