/*
 * Each frame during gameplay, samples the vehicle position and sends how far it still is from
 * TargetPosition along the x axis as an "UPDATE_DISTANCE" message with a whole number. Outside
 * gameplay no message is sent and the last sampled position is kept.
 */
using UnityEngine;

public class DistanceCounter : MonoBehaviour
{
    #region Member Variables
    [SerializeField] private GameStateMachine m_gameStateMachine;
    [SerializeField] private VehicleManager m_vehicleManager;

    public Vector3 TargetPosition;

    private Vector3 m_currentPosition;
    private MessageService m_messageService;

    private const float c_carRadius = 2.0f;
    #endregion

    #region Public Methods
    public int GetDistance()
    {
        // Example: target x 100 and vehicle x 90.5 give 100 - 90.5 - 2 = 7.5, floored to 7. A
        // vehicle at or past the target clamps to 0.
        float distance = Mathf.Max(0.0f, TargetPosition.x - m_currentPosition.x - c_carRadius);
        return Mathf.FloorToInt(distance);
    }
    #endregion

    #region Private Methods
    private void Awake()
    {
        m_messageService = ServiceLocator.GetService<MessageService>();
    }

    private void Update()
    {
        if (m_gameStateMachine.CurrentState != GameState.GAME_PLAY)
        {
            return;
        }

        m_currentPosition = m_vehicleManager.GetPosition();
        m_messageService.Send("UPDATE_DISTANCE", GetDistance());
    }

    #endregion
}
