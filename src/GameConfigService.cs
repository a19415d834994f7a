/*
 * Registers itself with ServiceLocator in Awake, then calls InitBase on the inspector-assigned
 * config manager in Start. The three config properties read through to that manager on every
 * access instead of keeping their own copy.
 */
using UnityEngine;

public class GameConfigService : MonoBehaviour
{

    [SerializeField]
    private ElveDorGameConfigManager m_gameConfigManager;
    public ElveDorGameConfig GameConfig { get{ return m_gameConfigManager.GameConfigData; } }
    public GameItemsConfig GameItemConfig { get { return m_gameConfigManager.GameItemConfig;} }
    public MissionsConfig MissionsConfig { get { return m_gameConfigManager.MissionsConfig; } }


    private void Awake()
    {
        ServiceLocator.AddService(GetType(), this);
    }

    private void Start()
    {
        m_gameConfigManager.InitBase();
    }
}
