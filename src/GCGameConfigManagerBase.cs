using UnityEngine;

/// <summary>
/// The game's config asset: holds the item config and the missions config, and sets them up for
/// play in InitBase.
/// </summary>
public class GCGameConfigManagerBase : ScriptableObject
{
    [SerializeField]
    private GameItemsConfig m_gameItemConfig;

    [SerializeField]
    private MissionsConfig m_missionsConfig;

    public GameItemsConfig GameItemConfig { get { return m_gameItemConfig; } }
    public MissionsConfig MissionsConfig { get { return m_missionsConfig; } }

    /// <summary>
    /// Builds the item lookups and loads the player's items.
    /// </summary>
    public void InitBase()
    {
        m_gameItemConfig.Init();
    }
}
