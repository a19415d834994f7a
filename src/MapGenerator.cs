/*
 * Builds and edits a terrain run from environment data and map data. Load stores the data, clears
 * the old prefabs and children, sets the terrain materials, sky colour and snow, and then, if all
 * three data objects are present, builds the spline, one mesh chunk per curve, the prefab clones,
 * the start and end markers, bridges, backgrounds and the renderer, and ends with Save. Curve i
 * uses control points 3i to 3i+3, so indices divisible by 3 are anchors shared by neighbouring
 * curves. Each spline or chunk edit re-samples the affected curves into their chunks and shifts
 * the clones that follow. Every editing method uses the spline, chunkPool and prefabPool that Load
 * creates, so Load must run first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using I2.Loc;
using UnityEngine;
using Object = UnityEngine.Object;

public class MapGenerator : MonoBehaviour
{
    public int environment = 0;
    public int map = 0;

    // Fixed Start and End positions.
    public EnvironmentRepository m_gameEnvironmentData;

    public GameObject m_startPointPrefab;
    public GameObject m_endPointPrefab;

    [SerializeField] private ScrollingBackgroundGenerator m_scrollingBackgroundGenerator;
    [SerializeField] private BridgeGenerator m_bridgeGenerator;
    [SerializeField] private GameObject m_snowParticles;
    [SerializeField] private VipRewardUIItemBuilder m_vipRewardUIItemBuilder;

    private GameObject m_startPoint;
    private GameObject m_endPoint;
    private Camera[] m_endPointScreenshotCameras;

    /// <summary>
    /// These three properties only read and write the backing fields and rebuild nothing. Load
    /// overwrites them from the data it receives.
    /// </summary>
    public TerrainData TerrainData
    {
        get { return m_terrainData; }
        set { m_terrainData = value; }
    }

    public SplineData SplineData
    {
        get { return m_splineData; }
        set { m_splineData = value; }
    }

    public PrefabPoolData PrefabPoolData
    {
        get { return m_prefabPoolData; }
        set { m_prefabPoolData = value; }
    }

    private TerrainData m_terrainData;
    private SplineData m_splineData;
    private PrefabPoolData m_prefabPoolData;

    private EnvironmentData m_environmentData;
    private MapData m_mapData;
    private CharacterSpriteData m_characterSpriteData;

    private Spline spline;
    private ChunkPool chunkPool;
    private PrefabPool prefabPool;
    private TerrainRenderer terrainRenderer;
    /// <summary>
    /// A float is passed by value, so CreateTerrainRenderer hands the renderer the value this field
    /// has at that moment.
    /// </summary>
    public float offset;

    public bool autoSave = false;
    public bool autoLoad = false;

    /// <summary>
    /// Uses chunkPool, prefabPool and m_terrainData, so it needs an earlier Load. It leaves a
    /// single standard curve at index 0 and hides the snow.
    /// </summary>
    public void Reset()
    {
        spline = new Spline(null, null);
        DeleteAllPrefabClones();
        DeleteAllChunks();
        InsertChunk(0);
        m_snowParticles.SetActive(false);
    }

    /// <summary>
    /// Builds one bridge from the given data, with the same save callback that Load gives its
    /// bridges.
    /// </summary>
    public Bridge GetBridge(BridgeData a_bridgeData)
        => m_bridgeGenerator.CreateBridge(a_bridgeData, OnBridgeSaveClicked);

    public bool IsSetup()
    {
        // True only after CreateRun and CreateTerrainRenderer have both run. Save does nothing
        // until then.
        return spline != null && chunkPool != null && prefabPool != null && terrainRenderer != null;
    }


    public bool IsData()
    {
        // Load builds the run only when all three data objects are non-null.
        return m_terrainData != null && m_splineData != null && m_prefabPoolData != null;
    }

    public void Load(EnvironmentData a_environmentData, MapData a_mapData, CharacterSpriteData a_characterSpriteData = null)
    {
        // Save the data.
        m_environmentData = a_environmentData;
        m_mapData = a_mapData;
        m_characterSpriteData = a_characterSpriteData;

        // Remove the previous data.
        if (prefabPool != null)
        {
            prefabPool.DeleteAllPrefabs();
        }

        // Destory all the children; NOTICE that this should only be the chunks. We should not have any other children.
        ChildrenUtils.DestroyChildren(gameObject);

        // Reassign the curve data with the new terrain.
        m_terrainData = a_environmentData.TerrainData;
        // The materials are written onto the terrain data before CreateRun, so the chunk pool
        // built from it uses this environment's front and top materials.
        m_terrainData.front.material = a_environmentData.FrontMaterial;
        m_terrainData.top.material = a_environmentData.TopMaterial;

        // Reassign the spline and pool data.
        m_splineData = a_mapData.SplineData;
        m_prefabPoolData = a_mapData.PrefabPoolData;

        // Background Color
        Camera.main.backgroundColor = a_environmentData.SkyColor;

        // Environment Type
        SetEnivironmentParticles(a_environmentData.EnvironmentType);

        // If any data object is null, nothing new is built and the spline, pools and renderer from
        // the previous Load stay assigned.
        if (IsData())
        {
            // Create the new run.
            CreateRun();
            CreateStartEnd();

            // Create the bridages.
            m_bridgeGenerator.CreateBridges(a_mapData.BridgesData, OnBridgeSaveClicked);

            // Add Scrolling backgrounds
            SetScrollingTextures(a_environmentData.ScrollingBackgroundsData);

            // Create the new terrain renderer.
            CreateTerrainRenderer();

            // Writes the built state back into the data. For example, a map saved with a single
            // control point comes back with the four points of the standard curve that CreateRun
            // inserts.
            Save();
        }
    }

    private void SetEnivironmentParticles(EnvironmentType a_environmentType)
    {
        // Snow particles are active only for the MOUNTAINS environment and are turned off for
        // every other type.
        m_snowParticles.SetActive(a_environmentType == EnvironmentType.MOUNTAINS);
    }

    private void SetScrollingTextures(List<BackgroundData> a_scrollingBackgrounds)
    {
        m_scrollingBackgroundGenerator.SetScrollingBackgrounds(a_scrollingBackgrounds);
    }

    /// <summary>
    /// Scans the points in order and stops at the first one whose x is greater than a_value. For xs
    /// 0, 10, 20 and a value of 12, it stops at index 2 and returns the point at x 10. For a value
    /// of -5, it returns the first point. If no point lies to the right, or the list is empty, the
    /// result is Vector3.zero.
    /// </summary>
    public Vector3 GetNearestControlPointToX(float a_value)
    {
        Vector3 controlPoint = Vector3.zero;
        for (int i = 0; i < m_splineData.controlPoints.Count; i++)
        {
            if (m_splineData.controlPoints[i].x > a_value)
            {
                // At index 0 the two remaining branches both pick the first point.
                if (i > 0)
                {
                    controlPoint = m_splineData.controlPoints[i - 1];
                }
                else if (i == m_splineData.controlPoints.Count - 1)
                {
                    controlPoint = m_splineData.controlPoints[m_splineData.controlPoints.Count - 1];
                }
                else
                {
                    controlPoint = m_splineData.controlPoints[i];
                }

                break;
            }
        }

        return controlPoint;
    }

    public Vector3 GetLastControlPoint()
    {
        return m_splineData.controlPoints[m_splineData.controlPoints.Count - 1];
    }

    public Vector3 GetRunEndPosition()
    {
        // m_endPoint is assigned in CreateStartEnd, so this needs a Load that built the run.
        return m_endPoint.transform.position;
    }

    public void Pause()
    {
        // With no bridge list, pausing or unpausing does nothing. Otherwise every active bridge is
        // forwarded the call.
        if (m_bridgeGenerator.ActiveBridges == null)
            return;

        for (int i = 0; i < m_bridgeGenerator.ActiveBridges.Count; i++)
        {
            m_bridgeGenerator.ActiveBridges[i].Pause();
        }
    }

    public void UnPause()
    {
        if (m_bridgeGenerator.ActiveBridges == null)
            return;

        for (int i = 0; i < m_bridgeGenerator.ActiveBridges.Count; i++)
        {
            m_bridgeGenerator.ActiveBridges[i].UnPause();
        }
    }

    /// <summary>
    /// Rebuilds the runtime objects from the saved data in a fixed order. The spline comes first
    /// because the chunks are sampled from it, and the chunk pool comes before the prefab pool
    /// because each Prefab and Clone is built against it.
    /// </summary>
    private void CreateRun()
    {
        // Create the spline and chunk pool.
        spline = new Spline(m_splineData.controlPoints, m_splineData.controlPointModes);

        // A single point forms no curve, so a standard curve is inserted to give the run at least
        // one chunk.
        if (spline.controlPoints.Count == 1)
        {
            spline.InsertCurve(0, spline.StandarCurve(0));
        }

        chunkPool = new ChunkPool(m_terrainData, transform);
        for (int i = 0; i < spline.GetCurveCount(); i++)
        {
            // Each curve is sampled at the terrain's segmentsLength and becomes the chunk with the
            // same index. The total curve count is passed along with it.
            List<Vector3> curvePoints = SplineSegmenter.GetCurvePoints(spline, i, m_terrainData.segmentsLength);
            chunkPool.InsertChunk(curvePoints, i, spline.GetCurveCount());
        }

        // Create the prefab pool.
        prefabPool = new PrefabPool(m_terrainData, chunkPool);
        for (int i = 0; i < m_prefabPoolData.prefabsData.Count; i++)
        {
            Prefab prefab = new Prefab(m_terrainData, chunkPool, m_prefabPoolData.prefabsData[i].prefabToClone);
            for (int j = 0; j < m_prefabPoolData.prefabsData[i].clonesData.Count; j++)
            {
                Vector3 position = m_prefabPoolData.prefabsData[i].clonesData[j].position;
                Quaternion rotation = m_prefabPoolData.prefabsData[i].clonesData[j].rotation;
                // This local holds the clone's own offset and hides the offset field that
                // CreateTerrainRenderer uses.
                float offset = m_prefabPoolData.prefabsData[i].clonesData[j].offset;

                Clone clone = new Clone(m_terrainData, chunkPool, prefab.prefabToClone, position, rotation, offset);
                // Scale is not a Clone argument; set here so Load's Save keeps the saved scale.
                clone.gameObject.transform.localScale = m_prefabPoolData.prefabsData[i].clonesData[j].scale;
                prefab.clones.Add(clone);
            }

            prefabPool.prefabs.Add(prefab);
        }
    }

    private void CreateTerrainRenderer()
    {
        terrainRenderer = new TerrainRenderer(chunkPool, Camera.main, offset);
        // The renderer is started at once, and Update drives it on every frame after that.
        terrainRenderer.Start();
    }

    private void CreateStartEnd()
    {
        // Both markers are parented to this object, so they move with it when MoveGameObject
        // shifts the transform.
        m_startPoint = Instantiate(m_startPointPrefab, gameObject.transform);
        m_endPoint = Instantiate(m_endPointPrefab, gameObject.transform);

        UpdateStartEndPointPositions();
        UpdateStartEndPointMaterials();
        UpdateStartEndPointSprites();
    }

    private void UpdateStartEndPointPositions()
    {
        // The start marker sits on the first control point and the end marker on the last. Save
        // and every chunk insertion or deletion call this again.
        m_startPoint.transform.position = spline.controlPoints[0];
        m_endPoint.transform.position = spline.controlPoints[spline.controlPoints.Count - 1];
    }

    private void UpdateStartEndPointMaterials()
    {
        // Both marker prefabs need a StartEndMaterialUpdater. On the start marker, both top
        // renderers get StartMaterial and the front gets FrontStartMaterial.
        m_startPoint.GetComponent<StartEndMaterialUpdater>().TopMeshRenderer.sharedMaterial =
            m_environmentData.StartMaterial;
        m_startPoint.GetComponent<StartEndMaterialUpdater>().FrontMeshRenderer.sharedMaterial =
            m_environmentData.FrontStartMaterial;
        m_startPoint.GetComponent<StartEndMaterialUpdater>().TopStartEndMeshRenderer.sharedMaterial =
            m_environmentData.StartMaterial;

        // The end marker differs only on its start/end top renderer, which gets FinishMaterial.
        m_endPoint.GetComponent<StartEndMaterialUpdater>().TopStartEndMeshRenderer.sharedMaterial =
            m_environmentData.FinishMaterial;
        m_endPoint.GetComponent<StartEndMaterialUpdater>().FrontMeshRenderer.sharedMaterial =
            m_environmentData.FrontStartMaterial;
        m_endPoint.GetComponent<StartEndMaterialUpdater>().TopMeshRenderer.sharedMaterial =
            m_environmentData.StartMaterial;
    }

    private void UpdateStartEndPointSprites()
    {
        CharacterHouseSpriteUpdater houseSpriteUpdater = m_endPoint.GetComponent<CharacterHouseSpriteUpdater>();

        // The house sprites change only when the end marker has the updater and character data was
        // passed to Load. That data defaults to null.
        if (houseSpriteUpdater != null && m_characterSpriteData != null)
        {
            houseSpriteUpdater.UpdateSprites(m_characterSpriteData.HouseSprite, m_characterSpriteData.CharacterSprite);
        }
        
        // The depot updater is searched for on the start marker and its children. It is skipped
        // when either it or the VIP builder is missing.
        DepotSpriteUpdater depotSpriteUpdater = m_startPoint.GetComponentInChildren<DepotSpriteUpdater>();
        
        if (depotSpriteUpdater != null && m_vipRewardUIItemBuilder != null)
        {
            depotSpriteUpdater.UpdateSpriteName(m_vipRewardUIItemBuilder.GetCurrentDepotImageName());
        }
    }

    private void OnBridgeSaveClicked(Bridge a_bridge)
    {
    }
    
      public void Save()
    {
        // Runs only after the run has been built from data.
        if (IsSetup() && IsData())
        {
            // Save the control points and modes.
            m_splineData.controlPoints = new List<Vector3>();
            for (int i = 0; i < spline.controlPoints.Count; i++)
            {
                m_splineData.controlPoints.Add(spline.controlPoints[i]);
            }

            m_splineData.controlPointModes = new List<ControlPointMode>();
            for (int i = 0; i < spline.controlPointModes.Count; i++)
            {
                m_splineData.controlPointModes.Add(spline.controlPointModes[i]);
            }

            // Save the prefab clone data.
            m_prefabPoolData.prefabsData.Clear();
            for (int i = 0; i < prefabPool.prefabs.Count; i++)
            {
                PrefabData prefabData = new PrefabData();
                prefabData.prefabToClone = prefabPool.prefabs[i].prefabToClone;
                for (int j = 0; j < prefabPool.prefabs[i].clones.Count; j++)
                {
                    CloneData cloneData = new CloneData();
                    // Local transform values are stored, and CreateRun passes them back to Clone
                    // when the run is rebuilt.
                    cloneData.position = prefabPool.prefabs[i].clones[j].gameObject.transform.localPosition;
                    cloneData.rotation = prefabPool.prefabs[i].clones[j].gameObject.transform.localRotation;
                    cloneData.scale = prefabPool.prefabs[i].clones[j].gameObject.transform.localScale;
                    cloneData.offset = prefabPool.prefabs[i].clones[j].offset;

                    prefabData.clonesData.Add(cloneData);
                }

                m_prefabPoolData.prefabsData.Add(prefabData);
            }

            UpdateStartEndPointPositions();
        }
    }


    /// <summary>
    /// Moving control point 0 moves the whole object, so the rest of the run keeps its world
    /// position. The world positions of the points and clones are recorded first, and then restored
    /// in the new local space.
    /// </summary>
    private void MoveGameObject(Vector3 point)
    {
        // Save the old control points (as screen space) and prefab clone positions.
        List<Vector2> oldControlPoints = new List<Vector2>();
        for (int i = 0; i < spline.controlPoints.Count; i++)
        {
            // Stored as Vector2, so each world point loses its z before it is mapped back.
            oldControlPoints.Add(transform.TransformPoint(spline.controlPoints[i]));
        }

        List<List<Vector3>> oldPrefabClonesPositions = new List<List<Vector3>>();
        for (int i = 0; i < prefabPool.prefabs.Count; i++)
        {
            List<Vector3> positions = new List<Vector3>();
            for (int j = 0; j < prefabPool.prefabs[i].clones.Count; j++)
            {
                positions.Add(prefabPool.prefabs[i].clones[j].gameObject.transform.position);
            }

            oldPrefabClonesPositions.Add(positions);
        }

        // Move the curve leaving the control points in screen space.
        spline.SetControlPoint(0, point);
        // The transform moves to the world position of the requested first point. For an
        // unrotated, unscaled transform at (0,0) and a point (2,1), it moves to (2,1).
        transform.position = transform.TransformPoint(point);
        // Control point 0 then returns to the local origin, which keeps the run starting at the
        // transform.
        spline.SetControlPoint(0, Vector2.zero);
        // Restoring starts at index 2, so index 1 is not taken from the recorded positions and
        // keeps its local offset from the moved start. In the example above, a point at world
        // (10,0) becomes local (8,-1).
        for (int i = 2; i < spline.controlPoints.Count; i++)
        {
            spline.controlPoints[i] = transform.InverseTransformPoint(oldControlPoints[i]);
        }

        // Update all chunks.
        UpdateAllChunks();

        // Update the prefabs using the old coordinates and the parent's new transform.
        for (int i = 0; i < prefabPool.prefabs.Count; i++)
        {
            for (int j = 0; j < prefabPool.prefabs[i].clones.Count; j++)
            {
                // The world position each clone had before the move is put back.
                prefabPool.prefabs[i].clones[j].gameObject.transform.position = oldPrefabClonesPositions[i][j];

                // Readjust positions only of clones in the first chunk.
                if (chunkPool.GetChunkIndex(prefabPool.prefabs[i].clones[j].gameObject.transform.localPosition.x) == 0)
                {
                    prefabPool.prefabs[i].clones[j].Adjust();
                }
            }
        }

        UpdateStartEndPointPositions();
    }


    /// Spline API
    public int GetCurveCount()
    {
        return spline.GetCurveCount();
    }

    /// <summary>
    /// Samples one curve at the same segment length that the chunks use.
    /// </summary>
    public List<Vector3> GetCurvePoints(int curveIndex)
    {
        return SplineSegmenter.GetCurvePoints(spline, curveIndex, m_terrainData.segmentsLength);
    }

    public int GetControlPointCount()
    {
        return spline.controlPoints.Count;
    }

    public int GetControlPointModeCount()
    {
        return spline.controlPointModes.Count;
    }

    public int GetMiddleControlPointIndex(int controlPointIndex)
    {
        return spline.GetMiddleControlPointIndex(controlPointIndex);
    }

    public Vector3 GetControlPoint(int controlPointIndex)
    {
        return spline.GetControlPoint(controlPointIndex);
    }

    public ControlPointMode GetControlPointMode(int controlPointIndex)
    {
        return spline.GetControlPointMode(controlPointIndex);
    }

    /// <summary>
    /// Limits only the x of a point before SetControlPoint stores it, and y passes through
    /// unchanged. Anchors (index divisible by 3) and handles use separate rules.
    /// </summary>
    private Vector2 FixControlPoint(int controlPointIndex, Vector2 point)
    {
        Vector2 fixedPoint = point;

        if (controlPointIndex % 3 == 0)
        {
            // The previous limit is the previous anchor's x plus the larger of two spans: this
            // anchor to its incoming handle, and the previous anchor to its outgoing handle. With
            // xs 0, 4, 20, 30, 35, 50, 60, moving index 3 gives spans of 10 and 4, so the limit is
            // 0 + 10 = 10. Index 0 has no lower limit.
            float previousEndDistance = controlPointIndex - 1 > 0
                ? spline.controlPoints[controlPointIndex].x - spline.controlPoints[controlPointIndex - 1].x
                : 0f;
            float previousLastDistance = controlPointIndex - 1 > 0
                ? spline.controlPoints[controlPointIndex - 2].x - spline.controlPoints[controlPointIndex - 3].x
                : 0f;
            float previousMaxDistance =
                previousEndDistance > previousLastDistance ? previousEndDistance : previousLastDistance;
            float previousLimit = controlPointIndex - 1 > 0
                ? spline.controlPoints[controlPointIndex - 3].x + previousMaxDistance
                : float.NegativeInfinity;

            // The next limit mirrors this. In the same example the spans are 5 and 10, so the
            // limit is 60 - 10 = 50 and index 3 is clamped to [10, 50]. The last anchor has no
            // upper limit.
            float nextEndDistance = controlPointIndex + 1 < spline.controlPoints.Count - 1
                ? spline.controlPoints[controlPointIndex + 1].x - spline.controlPoints[controlPointIndex].x
                : 0;
            float nextLastDistance = controlPointIndex + 1 < spline.controlPoints.Count - 1
                ? spline.controlPoints[controlPointIndex + 3].x - spline.controlPoints[controlPointIndex + 2].x
                : 0;
            float nextMaxDistance = nextEndDistance > nextLastDistance ? nextEndDistance : nextLastDistance;
            float nextLimit = controlPointIndex + 1 < spline.controlPoints.Count - 1
                ? spline.controlPoints[controlPointIndex + 3].x - nextMaxDistance
                : float.PositiveInfinity;

            fixedPoint = new Vector2(Mathf.Clamp(fixedPoint.x, previousLimit, nextLimit), fixedPoint.y);
        }
        else
        {
            // Handles are bounded by the points around middleIndex, which comes from the spline.
            float min = 0f;
            float max = 0f;
            int middleIndex = GetMiddleControlPointIndex(controlPointIndex);
            Vector3 middlePoint = spline.controlPoints[middleIndex];
            // This branch covers handles other than the first handle (index 1) and the last handle
            // (index Count-2).
            if (controlPointIndex - 1 != 0 && controlPointIndex + 1 != spline.controlPoints.Count - 1)
            {
                // The handle just after middleIndex cannot go left of middle's x. Its right bound
                // is middle's x plus the span from index-4 to middle when the point before middle
                // lies at or left of index-4, and otherwise the x three places after middle.
                if (controlPointIndex == middleIndex + 1)
                {
                    max = middlePoint.x;
                    float previousDistance = spline.controlPoints[controlPointIndex - 1].x -
                                             spline.controlPoints[controlPointIndex - 4].x;
                    min = spline.controlPoints[middleIndex - 1].x <= spline.controlPoints[controlPointIndex - 4].x
                        ? middlePoint.x + previousDistance
                        : spline.controlPoints[middleIndex + 3].x;
                }

                // The handle just before middleIndex cannot go right of middle's x. Its left bound
                // is middle's x minus the span from middle to index+4 when the point after middle
                // lies at or right of that point, and otherwise the x three places before middle.
                if (controlPointIndex == middleIndex - 1)
                {
                    min = middlePoint.x;
                    float nextDistance = spline.controlPoints[controlPointIndex + 4].x -
                                         spline.controlPoints[controlPointIndex + 1].x;
                    max = spline.controlPoints[middleIndex + 1].x >= spline.controlPoints[controlPointIndex + 4].x
                        ? middlePoint.x - nextDistance
                        : spline.controlPoints[middleIndex - 3].x;
                }
            }
            else
            {
                // The first and last handles stay between the anchors of their own curve. With 7
                // points, index 1 stays between the xs of points 0 and 3, and index 5 between the
                // xs of points 3 and 6.
                max = spline.controlPoints[controlPointIndex / 3 * 3].x;
                min = spline.controlPoints[(controlPointIndex + 1 + 1) / 3 * 3].x;
            }


            // max is passed as Clamp's lower bound and min as its upper bound.
            fixedPoint = new Vector2(Mathf.Clamp(point.x, max, min), point.y);
        }

        return fixedPoint;
    }

    public void SetControlPoint(int controlPointIndex, Vector2 point)
    {
        // This runs before any control point changes, for both the move path and the clamp path.
        prefabPool.AdjustAllPrefabClonesOutside();

        if (controlPointIndex == 0)
        {
            // Index 0 is not clamped. It moves the whole object through MoveGameObject.
            MoveGameObject(point);
        }
        else
        {
            Vector2 fixedPoint = FixControlPoint(controlPointIndex, point);
            spline.SetControlPoint(controlPointIndex, fixedPoint);

            int curveIndex = spline.GetCurveIndex(controlPointIndex);
            // The curve that owns the index is re-sampled into its chunk.
            UpdateChunk(curveIndex);

            // In non-Free modes the spline also changes the mirrored handle. The curve owning that
            // handle needs its mesh rebuilt too.
            if (spline.GetControlPointMode(controlPointIndex) != ControlPointMode.Free)
            {
                int enforcedControlPointIndex = spline.GetEnforcedControlPointIndex(controlPointIndex);
                int enforcedCurveIndex = spline.GetCurveIndex(enforcedControlPointIndex);
                UpdateChunk(enforcedCurveIndex);
            }

            // An anchor is shared by two curves, so the curve at the spline's fixed index for it
            // is rebuilt as well.
            if (controlPointIndex % 3 == 0)
            {
                int fixedControlPointIndex = spline.GetFixedControlPointIndex(controlPointIndex);
                int fixedCurveIndex = spline.GetCurveIndex(fixedControlPointIndex);
                UpdateChunk(fixedCurveIndex);
            }
        }
    }

    public void SetControlPointMode(int controlPointModeIndex, ControlPointMode controlPointMode)
    {
        // A mode change can move the enforced handle, so the curve that holds that handle is
        // rebuilt.
        spline.SetControlPointMode(controlPointModeIndex, controlPointMode);
        int enforcedCurveIndex = spline.GetCurveIndex(spline.GetEnforcedControlPointIndex(controlPointModeIndex));
        UpdateChunk(enforcedCurveIndex);
    }


    /// ChunkPool API
    public int GetChunksCount()
    {
        return chunkPool.chunks.Count;
    }

    public GameObject GetChunkGameObject(int chunkIndex)
    {
        return chunkPool.chunks[chunkIndex].chunkObject;
    }

    public MeshFilter GetChunkMeshFilter(int chunkIndex)
    {
        return chunkPool.chunks[chunkIndex].meshFilter;
    }

    public MeshRenderer GetChunkMeshRenderer(int chunkIndex)
    {
        return chunkPool.chunks[chunkIndex].meshRenderer;
    }

    /// <summary>
    /// Pastes a copied curve at chunkIndex. The copy's first point is dropped and the other three
    /// are moved by the offset from that point to the anchor at chunkIndex*3. For a copy (0,0),
    /// (2,1), (5,1), (8,0) and an anchor at (20,3), the result is (22,4), (25,4), (28,3). z is left
    /// as copied.
    /// </summary>
    public void InsertCopiedChunk(int chunkIndex, Vector3[] controlPoints)
    {
        Vector3[] newControlPoints = new Vector3[3]{controlPoints[1], controlPoints[2], controlPoints[3]};
        Vector3 firstPointToReplaceOldChunk = controlPoints[0];

        Vector3 firstControlPointFollowingOldChunk = spline.controlPoints[chunkIndex * 3];
        float distanceX = firstControlPointFollowingOldChunk.x - firstPointToReplaceOldChunk.x;
        float distanceY = firstControlPointFollowingOldChunk.y - firstPointToReplaceOldChunk.y;

        for (int i = 0; i < newControlPoints.Length; i++)
        {
            newControlPoints[i].x = newControlPoints[i].x + distanceX;
            newControlPoints[i].y = newControlPoints[i].y + distanceY;
        }

        InsertChunk(chunkIndex, newControlPoints);
    }

    /// <summary>
    /// With no points given, the spline's standard curve for that index is used. Three points are
    /// expected, because the start is the existing anchor.
    /// </summary>
    public void InsertChunk(int chunkIndex, Vector3[] controlPoints = null)
    {
        if (controlPoints == null)
        {
            controlPoints = spline.StandarCurve(chunkIndex);
        }

        spline.InsertCurve(chunkIndex, controlPoints);

        List<Vector3> curvePoints = SplineSegmenter.GetCurvePoints(spline, chunkIndex, m_terrainData.segmentsLength);
        // Clones after the insertion point move right by the new curve's width, as the spline's
        // later points do.
        float distancePrefabClonesToNewChunk =
            spline.controlPoints[chunkIndex * 3 + 3].x - spline.controlPoints[chunkIndex * 3].x;
        chunkPool.InsertChunk(curvePoints, chunkIndex, GetCurveCount());
        // Chunks from chunkIndex on now hold shifted curves, so each of them is re-sampled.
        for (int i = 0; i < GetCurveCount(); i++)
        {
            if (i >= chunkIndex)
            {
                UpdateChunk(i);
            }
        }

        // Update x-coordinate for prefab clones behind new chunk.
        List<Clone> clonesToReposition =
            prefabPool.GetAllPrefabClonesBetween(chunkPool.chunks[chunkIndex].points[0].x, chunkPool.GetEndPoint().x);
        foreach (Clone clone in clonesToReposition)
        {
            Vector3 newPosition = new Vector3(clone.gameObject.transform.localPosition.x + distancePrefabClonesToNewChunk,
                clone.gameObject.transform.localPosition.y,
                clone.gameObject.transform.localPosition.z);
            clone.Update(newPosition, clone.gameObject.transform.localRotation, clone.gameObject.transform.localScale,
                clone.offset);
        }

        UpdateStartEndPointPositions();
    }

    /// <summary>
    /// Returns a curve's four points, 3i to 3i+3, or null if the curve does not exist. With 7
    /// points, chunk 1 returns points 3 to 6 and chunk 2 returns null.
    /// </summary>
    public Vector3[] GetChunkControlPoints(int chunkIndex)
    {
        int startIndex = chunkIndex * 3;
        if (spline.controlPoints.Count <= startIndex + 3)
        {
            return null;
        }

        Vector3[] returnArray = new Vector3[4]
        {
            spline.GetControlPoint(startIndex),
            spline.GetControlPoint(startIndex + 1),
            spline.GetControlPoint(startIndex + 2),
            spline.GetControlPoint(startIndex + 3)
        };
        return returnArray;
    }

    /// <summary>
    /// Position all following chunks plus all prefab clones accordingly.
    /// </summary>
    /// <param name="chunkIndex">Chunk index.</param>
    /// <param name="movementOffset">Movement offset in x and y direction.</param>
    public void PositionFollowingChunks(int chunkIndex, Vector2 movementOffset)
    {
        // Update control points.
        spline.UpdateFollowingCurves(chunkIndex, movementOffset);

        // Update all chunks.
        UpdateAllChunks();

        // Update x-coordinate for prefab clones behind moved chunk.
        List<Clone> clonesToReposition =
            prefabPool.GetAllPrefabClonesBetween(chunkPool.chunks[chunkIndex].points[0].x, chunkPool.GetEndPoint().x);
        // Clones from the moved chunk's start to the end shift only in x. movementOffset.y is not
        // applied to them.
        foreach (Clone clone in clonesToReposition)
        {
            Vector3 newPosition = new Vector3(clone.gameObject.transform.localPosition.x + movementOffset.x,
                clone.gameObject.transform.localPosition.y, clone.gameObject.transform.localPosition.z);
            clone.Update(newPosition, clone.gameObject.transform.localRotation, clone.gameObject.transform.localScale,
                clone.offset);
        }
    }

    /// <summary>
    /// The order matters here. The chunk's clones are deleted first, then the width is read while
    /// the curve's anchors still exist, and the clones after the chunk are selected while its start
    /// x is still known. Only after that are the curve and chunk removed.
    /// </summary>
    public void DeleteChunk(int chunkIndex)
    {
        // Delete all prefab clones at chunk to delete.
        prefabPool.DeleteAllPrefabClonesInChunk(chunkIndex);

        // Update x-coordinate for prefab clones behind deleted chunk.
        float distance = spline.controlPoints[chunkIndex * 3 + 3].x - spline.controlPoints[chunkIndex * 3].x;
        // The clones after the deleted chunk move left by the deleted curve's width, closing the
        // gap.
        List<Clone> clonesToReposition =
            prefabPool.GetAllPrefabClonesBetween(chunkPool.chunks[chunkIndex].points[0].x, chunkPool.GetEndPoint().x);
        foreach (Clone clone in clonesToReposition)
        {
            Vector3 newPosition = new Vector3(clone.gameObject.transform.localPosition.x - distance,
                clone.gameObject.transform.localPosition.y, clone.gameObject.transform.localPosition.z);
            clone.Update(newPosition, clone.gameObject.transform.localRotation, clone.gameObject.transform.localScale,
                clone.offset);
        }

        // Delete selected chunk.
        spline.DeleteCurve(chunkIndex);
        chunkPool.DeleteChunk(chunkIndex);

        // Update all chunks
        for (int i = 0; i < GetCurveCount(); i++)
        {
            // Chunks from chunkIndex on now hold the curves that followed, so each of them is
            // re-sampled.
            if (i >= chunkIndex)
            {
                UpdateChunk(i);
            }
        }

        UpdateStartEndPointPositions();
    }

    /// <summary>
    /// Re-samples one curve and passes its index and the current curve count to the chunk with that
    /// index.
    /// </summary>
    public void UpdateChunk(int chunkIndex)
    {
        List<Vector3> curvePoints = SplineSegmenter.GetCurvePoints(spline, chunkIndex, m_terrainData.segmentsLength);
        chunkPool.chunks[chunkIndex].Update(curvePoints, chunkIndex, GetCurveCount());
    }

    public void UpdateAllChunks()
    {
        // Iterates over the chunk pool's count and passes the spline's curve count to each chunk,
        // so the two counts must agree.
        for (int i = 0; i < chunkPool.chunks.Count; i++)
        {
            List<Vector3> curvePoints = SplineSegmenter.GetCurvePoints(spline, i, m_terrainData.segmentsLength);
            chunkPool.chunks[i].Update(curvePoints, i, GetCurveCount());
        }
    }

    public void DeleteAllChunks()
    {
        chunkPool.DeleteAllChunks();
    }


    /// PrefabPool API
    public int GetPrefabsCount()
    {
        return prefabPool.prefabs.Count;
    }

    public void InsertPrefab(GameObject prefabToClone)
    {
        prefabPool.InsertPrefab(prefabToClone);
    }

    public void DeletePrefab(int prefabIndex)
    {
        prefabPool.DeletePrefab(prefabIndex);
    }

    public GameObject GetPrefabToClone(int prefabIndex)
    {
        return prefabPool.prefabs[prefabIndex].prefabToClone;
    }

    public void SetPrefabToClone(int prefabIndex, GameObject gameObject)
    {
        // Only the reference is replaced, and Save writes it back into the prefab data.
        prefabPool.prefabs[prefabIndex].prefabToClone = gameObject;
    }

    public int GetPrefabClonesCount(int prefabIndex)
    {
        return prefabPool.prefabs[prefabIndex].clones.Count;
    }

    /// PrefabClone API
    public void InsertPrefabClone(int prefabIndex, Vector3 position, Quaternion rotation, float offset)
    {
        // Delegates to that prefab's InsertClone with the given position, rotation and offset.
        prefabPool.prefabs[prefabIndex].InsertClone(position, rotation, offset);
    }

    public void DeletePrefabClone(int prefabIndex, int cloneIndex)
    {
        prefabPool.prefabs[prefabIndex].DeleteClone(cloneIndex);
    }

    public Vector3 GetPrefabCloneGlobalPosition(int prefabIndex, int cloneIndex)
    {
        // A destroyed GameObject compares equal to null in Unity, so this catches clones whose
        // object is gone.
        if (prefabPool.prefabs[prefabIndex].clones[cloneIndex].gameObject == null)
        {
            // we need to remove currupted clone from list in order to prevent 
            // MissingReferenceException: The object of type 'GameObject' has been destroyed but you are still trying to access it.
            prefabPool.prefabs[prefabIndex].clones.RemoveAt(cloneIndex);
            return Vector3.zero;
        }

        return prefabPool.prefabs[prefabIndex].clones[cloneIndex].gameObject.transform.position;
    }

    public Quaternion GetPrefabCloneGlobalRotation(int prefabIndex, int cloneIndex)
    {
        return prefabPool.prefabs[prefabIndex].clones[cloneIndex].gameObject.transform.rotation;
    }

    public Vector3 GetPrefabCloneGlobalScale(int prefabIndex, int cloneIndex)
    {
        // lossyScale is the world scale, which includes the scale of every parent.
        return prefabPool.prefabs[prefabIndex].clones[cloneIndex].gameObject.transform.lossyScale;
    }

    public Vector3 GetPrefabCloneLocalPosition(int prefabIndex, int cloneIndex)
    {
        return prefabPool.prefabs[prefabIndex].clones[cloneIndex].gameObject.transform.localPosition;
    }

    public Quaternion GetPrefabCloneLocalRotation(int prefabIndex, int cloneIndex)
    {
        return prefabPool.prefabs[prefabIndex].clones[cloneIndex].gameObject.transform.localRotation;
    }

    public Vector3 GetPrefabCloneLocalScale(int prefabIndex, int cloneIndex)
    {
        return prefabPool.prefabs[prefabIndex].clones[cloneIndex].gameObject.transform.localScale;
    }

    public float GetPrefabCloneOffset(int prefabIndex, int cloneIndex)
    {
        return prefabPool.prefabs[prefabIndex].clones[cloneIndex].offset;
    }

    public void SetPrefabCloneLocalPosition(int prefabIndex, int cloneIndex, Vector3 position)
    {
        // Each setter reads the other three current values and passes all four to Clone.Update, so
        // only the named property changes.
        Quaternion rotation = GetPrefabCloneLocalRotation(prefabIndex, cloneIndex);
        Vector3 scale = GetPrefabCloneLocalScale(prefabIndex, cloneIndex);
        float offset = GetPrefabCloneOffset(prefabIndex, cloneIndex);
        prefabPool.prefabs[prefabIndex].clones[cloneIndex].Update(position, rotation, scale, offset);
    }

    public void SetPrefabCloneLocalRotation(int prefabIndex, int cloneIndex, Quaternion rotation)
    {
        Vector3 position = GetPrefabCloneLocalPosition(prefabIndex, cloneIndex);
        Vector3 scale = GetPrefabCloneLocalScale(prefabIndex, cloneIndex);
        float offset = GetPrefabCloneOffset(prefabIndex, cloneIndex);
        prefabPool.prefabs[prefabIndex].clones[cloneIndex].Update(position, rotation, scale, offset);
    }

    public void SetPrefabCloneLocalScale(int prefabIndex, int cloneIndex, Vector3 scale)
    {
        Vector3 position = GetPrefabCloneLocalPosition(prefabIndex, cloneIndex);
        Quaternion rotation = GetPrefabCloneLocalRotation(prefabIndex, cloneIndex);
        float offset = GetPrefabCloneOffset(prefabIndex, cloneIndex);
        prefabPool.prefabs[prefabIndex].clones[cloneIndex].Update(position, rotation, scale, offset);
    }

    public void SetPrefabCloneOffset(int prefabIndex, int cloneIndex, float offset)
    {
        Vector3 position = GetPrefabCloneLocalPosition(prefabIndex, cloneIndex);
        Quaternion rotation = GetPrefabCloneLocalRotation(prefabIndex, cloneIndex);
        Vector3 scale = GetPrefabCloneLocalScale(prefabIndex, cloneIndex);
        prefabPool.prefabs[prefabIndex].clones[cloneIndex].Update(position, rotation, scale, offset);
    }

    public void DuplicatePrefabClone(int prefabIndex, int cloneIndex)
    {
        prefabPool.prefabs[prefabIndex].DuplicateClone(cloneIndex);
    }

    public void DeletePrefabClonesBetween(int prefabIndex, float min, float max)
    {
        prefabPool.prefabs[prefabIndex].DeleteClonesBetween(min, max);
    }

    public void DeleteAllPrefabClonesBetween(float min, float max)
    {
        prefabPool.DeleteAllPrefabClonesBetween(min, max);
    }

    public void DeletePrefabClones(int prefabIndex)
    {
        prefabPool.prefabs[prefabIndex].DeleteAllClones();
    }

    public void DeleteAllPrefabClones()
    {
        prefabPool.DeleteAllPrefabClones();
    }

    // MonoBehaviour API.

    public void Start()
    {
    }

    public void Update()
    {
        // The renderer is ticked only after CreateTerrainRenderer has run, so this does nothing
        // before a successful Load.
        if (terrainRenderer != null)
        {
            terrainRenderer.Update();
        }
    }
}
