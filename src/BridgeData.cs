/*
 * Asset holding one bridge's layout: Bridge.Save writes its tuning values and positions, and
 * BridgeGenerator.CreateBridges reads them back to build and place a bridge instance.
 */
using StretchedBandits;
using UnityEngine;

[CreateAssetMenu(menuName = "StretchedBandits/BridgeData")]
public class BridgeData : ScriptableObject
{
    #region Public Fields
    [Range(3, 50)]
    public float SegmentTension = 30;

    [Range(0, 0.1f)]
    public float SegmentSpacing = 0.1f;

    [Range(5, 10)]
    public float m_mass = 7.5f;

    public uint SegementsToMake = 10;

    #region Details
    public string Name;
    public int MinStars;
    #endregion Details

    #region Positions
    /// <summary>
    /// Defaults only; Save overwrites start and end with z set to 0.
    /// </summary>
    public Vector3 m_start = new Vector3(0, 0.5f, 0);
    public Vector3 m_end = new Vector3(0, 0.5f, 0);
    public Vector3 m_segmentParent = new Vector3(0, 0.5f, 0);
    public Vector3 m_frontRope = new Vector3(0, 0, 0);
    public Vector3 m_backRope = new Vector3(0, 0, 0);
    public Vector3 m_bridge = new Vector3(0, 0, 0);
    public Vector3 m_characterPos = new Vector3(0, 0, 0);
    public Vector3 m_freeSlot = new Vector3(0, 0, 0);
    public Vector3 m_finishLineTrigger = new Vector3(0, 0, 0);
    #endregion Positions

    /// <summary>
    /// Assigned by BridgeGenerator.CreateBridge to the spawned prefab instance.
    /// </summary>
    public GameObject CurrentGameObjectInstance;

    public BridgeState m_currentState = BridgeState.Active;
    public bool m_isStartingBridge = false;

    #endregion public Fields

    #region Asset Ref
    public Bridge m_currentBridge;
    #endregion Asset Ref
}
