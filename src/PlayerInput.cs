/*
 * Forwards gas and brake press and release button events to the assigned VehicleManager, with each
 * press having a matching release call.
 */
using UnityEngine;

public class PlayerInput : MonoBehaviour
{
    [SerializeField]
    private VehicleManager vehicleManager;

    private void Update()
    {
    }

    public void GasDown()
    {
        vehicleManager.Gas();
    }

    public void GasRelease()
    {
        vehicleManager.ReleaseGas();
    }

    public void BrakeDown()
    {
        vehicleManager.Brake();
    }

    public void BrakeRelease()
    {
        vehicleManager.ReleaseBrake();
    }
}
