/*
 * Spawns one bridge prefab per BridgeData entry under this object, hooks up the save callback,
 * copies the asset's tuning and positions onto the new Bridge and builds its segments. Each
 * CreateBridges call replaces ActiveBridges with a new list; CreateBridge only instantiates and
 * links, leaving configuration to the caller.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class BridgeGenerator : MonoBehaviour
{
    #region Serialized Fields
    [SerializeField]
    private GameObject m_bridgePrefab;
    #endregion Serialized Fields

    #region Private Fields
    private List<Bridge> m_activeBridges;
    #endregion Private Fields

    public List<Bridge> ActiveBridges
    {
        get { return m_activeBridges; }
        set { m_activeBridges = value; }
    }

    #region Public Methods
    public void CreateBridges(List<BridgeData> a_bridgeData, Bridge.SaveBridgeDataEventHandler a_bridgeSavedCallback)
    {
        m_activeBridges = new List<Bridge>();

        for (int i = 0; i < a_bridgeData.Count; i++)
        {
            // When playing in the editor, instantiation already builds segments from the prefab's
            // values; the SetActive(false) that follows runs OnDisable, which destroys them before
            // the asset values are copied in.
            var l_bridge = CreateBridge(a_bridgeData[i], a_bridgeSavedCallback);
            //Prepare the bridge segments based on the information of the asset
            l_bridge.gameObject.SetActive(false);
            l_bridge.SegmentTension = a_bridgeData[i].SegmentTension;
            l_bridge.SegmentSpacing = a_bridgeData[i].SegmentSpacing;
            l_bridge.m_mass = a_bridgeData[i].m_mass;
            l_bridge.SegementsToMake = a_bridgeData[i].SegementsToMake;

            //Position of the bridge
            Vector3 l_position = a_bridgeData[i].m_bridge;
            l_bridge.transform.position = new Vector3(l_position.x, l_position.y, l_position.z);

            // Position of the start
            l_position = a_bridgeData[i].m_start;
            // The anchors must be placed before Generate, because ropes and segments are laid out
            // from their local positions.
            l_bridge.m_start.localPosition = new Vector3(l_position.x, l_position.y, l_position.z);

            // Position of the end
            l_position = a_bridgeData[i].m_end;
            l_bridge.m_end.localPosition = new Vector3(l_position.x, l_position.y, l_position.z);

            //Necessary activation for execution of booting stage
            l_bridge.gameObject.SetActive(true);
            // Reactivating runs OnEnable, which already generates in editor play mode; this
            // explicit call rebuilds from the same values and is the only build outside the
            // editor.
            l_bridge.Generate();

            m_activeBridges.Add(l_bridge);
        }
    }

    public Bridge CreateBridge(BridgeData a_bridgeData, Bridge.SaveBridgeDataEventHandler a_bridgeSavedCallback)
    {
        GameObject l_bridgeInstance = Instantiate(m_bridgePrefab, this.gameObject.transform);
        Bridge l_bridge = l_bridgeInstance.GetComponent<Bridge>();
        // The callback stays subscribed until the bridge is destroyed, when Bridge removes all its
        // handlers.
        l_bridge.OnBridgeSaveClicked += a_bridgeSavedCallback;

        // The link goes both ways: the asset records the instance, and the bridge keeps the asset
        // for Save.
        a_bridgeData.CurrentGameObjectInstance = l_bridgeInstance;
        l_bridge.BridgeData = a_bridgeData;

        return l_bridge;
    }
    #endregion Public Methods
}
