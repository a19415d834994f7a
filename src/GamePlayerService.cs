/*
 * Keeps player data in a DataFactory created with a fixed file name, and registers with
 * ServiceLocator before creating that factory in Awake. SetPlayerLevel writes the level and calls
 * Save straight away, so every level change is written out.
 */
using UnityEngine;

public class GamePlayerService : MonoBehaviour
{
    private DataFactory<GamePlayerData> m_dataFactory;

    public GamePlayerData Data
    {
        get { return m_dataFactory.Data; }
        set
        {
            m_dataFactory.Data = value;
        }
    }

    #region lifecycle
    private void Awake()
    {
        ServiceLocator.AddService(GetType(), this);
        Initialize();
    }

    private void Initialize()
    {
        // The null check stops a repeated Initialize call from replacing an existing factory.
        if (m_dataFactory == null)
        {
            m_dataFactory = new DataFactory<GamePlayerData>(GameConstants.GAME_PLAYER_DATA_FILENAME);
        }
    }
    #endregion
    
    #region api
    public void SetPlayerLevel(int a_level)
    {
        Data.PlayerLevel = a_level;
        Save();
    }

    public int GetPlayerLevel()
    {
        return Data.PlayerLevel;
    }
    #endregion
    public void Save()
    {
        m_dataFactory.Save(true);
    }
}
