/*
 * Exposes an inspector-assigned GameBalanceData read-only and registers itself with ServiceLocator
 * in Awake.
 */
using UnityEngine;

public class GameBalanceService : MonoBehaviour
{
    public GameBalanceData Data { get { return m_data; } }
    [SerializeField]
    private GameBalanceData m_data;

    #region lifecycle
    private void Awake()
    {
        ServiceLocator.AddService(GetType(),this);
    }
    #endregion
}
