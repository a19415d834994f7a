/*
 * Quits the application on the back button message, listening only while this component is
 * enabled.
 */
using IxvoVia;
using UnityEngine;


public class SingleSceneBackButtonQuit : MonoBehaviour
{
    private void OnEnable()
    {
        GCBackButtonMessenger.RegisterListener(Quit);
    }

    private void OnDisable()
    {
        GCBackButtonMessenger.DeRegisterListener(Quit);
    }

    private void Quit()
    {
        Debug.Log("BACK BUTTON PRESSED");
        Application.Quit();
    }
}
