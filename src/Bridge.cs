/*
 * Builds a physics rope bridge between two anchor transforms. Generate draws two sagging rope
 * lines, destroys old segments, spawns a row of box segments chained with FixedJoint2D, and then
 * gathers their Rigidbody2D components so Pause and UnPause can toggle simulation. Update turns
 * the segments, ropes and anchors on or off depending on whether the span overlaps a band three
 * viewport widths wide around the main camera. Save copies the tuning values and anchor positions
 * into the linked BridgeData asset and then raises OnBridgeSaveClicked. The class runs in edit
 * mode, so objects are removed with DestroyImmediate in the editor and with Destroy otherwise.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
[ExecuteInEditMode()]
public class Bridge : MonoBehaviour
{
    #region Delegates

    /// <summary>
    /// Receives the bridge whose Save call raised the event.
    /// </summary>
    public delegate void SaveBridgeDataEventHandler(Bridge a_bridge);

    #endregion Delegates

    #region Events 
    /// <summary>
    /// Raised at the end of every Save call, whether or not BridgeData is set; every handler is
    /// detached when the bridge is destroyed.
    /// </summary>
    public event SaveBridgeDataEventHandler OnBridgeSaveClicked;
    #endregion Events


    #region Public Fields
    /// <summary>
    /// Used as the FixedJoint2D frequency for each joint that links two segments; the end joints
    /// with no connected body keep frequency 1.
    /// </summary>
    [Range(3f, 50f)]
    public float SegmentTension;

    public Material SegmentMaterial;
    /// <summary>
    /// Left anchor; ropes, segments and saved data all use its local position, and the camera test
    /// in Update treats it as the bridge's left edge.
    /// </summary>
    public Transform m_start;
    public Transform m_end;
    /// <summary>
    /// Segments become its children and are placed at local coordinates interpolated between the
    /// anchors' local positions.
    /// </summary>
    public Transform m_segmentParent;
    public LineRenderer FrontRope;
    public LineRenderer BackRope;
    #endregion Public Fields

    #region Private Fields
    private bool m_isInCameraProximity;
    /// <summary>
    /// Filled by ReferenceRigidBodies and emptied by ResetSegments; Pause and UnPause act only on
    /// the bodies it holds at that moment.
    /// </summary>
    private List<Rigidbody2D> m_rigidBodies;
    #endregion Private Fields

    #region Asset Reference

    public BridgeData BridgeData;

    /// <summary>
    /// Subtracted from each segment's visual cube width only, so gaps show between the cubes while
    /// the colliders still touch.
    /// </summary>
    [Range(0, 0.1f)]
    public float SegmentSpacing = 0.1f;

    [Range(5, 10f)]
    public float m_mass = 7.5f;

    /// <summary>
    /// Segment count; positions and widths divide the span by this count minus one, so the first
    /// and last segments sit on the anchors.
    /// </summary>
    public uint SegementsToMake = 10;
    /// <summary>
    /// Tracks the generated segment objects so ResetSegments can destroy them.
    /// </summary>
    private List<GameObject> m_segmentList = new List<GameObject>();

    #endregion

    #region Public Methods

    private void OnEnable()
    {
        // Segments are built here only when entering play mode inside the editor; outside the
        // editor a separate Generate call is needed.
        if (Application.isPlaying && Application.isEditor)
        {
            Generate();
        }
    }

    private void OnDisable()
    {
        // Disabling destroys all segments, so the bridge needs a new Generate after it is
        // re-enabled.
        ResetSegments();
    }

    private void OnDestroy()
    {
        RemoveEventListener();
    }

    void RemoveEventListener()
    {
        if (OnBridgeSaveClicked != null)
        {
            // GetInvocationList returns a separate array, so each handler can be removed while the
            // loop walks it.
            foreach (SaveBridgeDataEventHandler item in OnBridgeSaveClicked.GetInvocationList())
            {
                OnBridgeSaveClicked -= item;
            }
        }
    }

    public void Save()
    {
        // Start and end keep only x and y, the segment parent is stored as zero, and the bridge
        // keeps its full local position.
        if (BridgeData != null)
        {
            BridgeData.SegmentTension = SegmentTension;
            BridgeData.SegmentSpacing = SegmentSpacing;
            BridgeData.m_mass = m_mass;
            BridgeData.SegementsToMake = SegementsToMake;

            //Start Slot
            BridgeData.m_start =
                new Vector3(m_start.localPosition.x
                , m_start.localPosition.y
                , 0);

            //End Slot
            BridgeData.m_end =
                new Vector3(m_end.localPosition.x
                , m_end.localPosition.y
                , 0);

            //Segment Parent
            BridgeData.m_segmentParent = Vector3.zero;

            // Only each rope's world z is stored; DrawRope gives both ropes identical points.
            BridgeData.m_frontRope = new Vector3(0, 0, FrontRope.transform.position.z);
            BridgeData.m_backRope = new Vector3(0, 0, BackRope.transform.position.z);

            //Bridge Position
            BridgeData.m_bridge =
                new Vector3(this.transform.localPosition.x
                , this.transform.localPosition.y
                , this.transform.localPosition.z);
        }

        if (OnBridgeSaveClicked != null)
        {
            OnBridgeSaveClicked(this);
        }

    }

    public void Generate()
    {
        // Order matters: ResetSegments also clears m_rigidBodies, so ReferenceRigidBodies must run
        // after CreateSegments to pick up the new bodies.
        DrawRope();
        ResetSegments();
        CreateSegments();

        ReferenceRigidBodies();
    }

    private void ReferenceRigidBodies()
    {
        m_rigidBodies = new List<Rigidbody2D>();
        // GetComponentsInChildren skips inactive children by default, so bodies hidden by
        // SetBridgeActive at this moment are not collected.
        Rigidbody2D[] rigidbodies = GetComponentsInChildren<Rigidbody2D>();
        foreach (Rigidbody2D rigidbody in rigidbodies)
        {
            m_rigidBodies.Add(rigidbody);
        }
    }

    public void Pause()
    {
        foreach (Rigidbody2D rigidbody in m_rigidBodies)
        {
            rigidbody.simulated = false;
        }
    }

    public void UnPause()
    {
        foreach (Rigidbody2D rigidbody in m_rigidBodies)
        {
            rigidbody.simulated = true;
        }
    }

    void Update()
    {
        if (Camera.main == null) return;

        // Viewport x of -1 and 2 lie one full screen width beyond each edge. With the camera at z
        // -10 and the bridge at z 0 the depth is 10; if the visible x range is 0 to 20, the
        // margins land at -20 and 40.
        Vector3 leftMargin = Camera.main.ViewportToWorldPoint(
            new Vector3(-1, 0,
            Mathf.Abs(Camera.main.transform.position.z) - transform.position.z)
            );

        Vector3 rightMargin = Camera.main.ViewportToWorldPoint(
            new Vector3(2, 0,
            Mathf.Abs(Camera.main.transform.position.z) - transform.position.z)
            );

        // Overlap test: a bridge from x 30 to 45 stays active because 30 < 40 and 45 > -20, while
        // one starting at x 41 is switched off.
        m_isInCameraProximity = m_start.position.x < rightMargin.x
                                && m_end.position.x > leftMargin.x;

        SetBridgeActive(m_isInCameraProximity);
    }
    #endregion

    #region Private Methods
    /// <summary>
    /// Only child objects are toggled, not this one, so Update keeps running and can switch them
    /// back on.
    /// </summary>
    void SetBridgeActive(bool a_isActive)
    {
        m_segmentParent.gameObject.SetActive(a_isActive);
        FrontRope.gameObject.SetActive(a_isActive);
        BackRope.gameObject.SetActive(a_isActive);

        m_start.gameObject.SetActive(a_isActive);
        m_end.gameObject.SetActive(a_isActive);
    }

    void ResetSegments()
    {
        for (int i = 0; i < m_segmentList.Count; i++)
        {
            if (Application.isEditor)
            {
                DestroyImmediate(m_segmentList[i]);
            }
            else
            {
                Destroy(m_segmentList[i]);
            }

            m_segmentList[i] = null;
        }
        // Fresh lists also drop the old rigidbody references, so Pause and UnPause do nothing
        // until ReferenceRigidBodies runs again.
        m_segmentList = new List<GameObject>();
        m_rigidBodies = new List<Rigidbody2D>();
    }

    /// <summary>
    /// Both ropes get the same 11 points: an outer point one unit beyond each anchor and nine arc
    /// points between the anchors.
    /// </summary>
    private void DrawRope()
    {
        // Use the two points to define the bounds of the bridge

        // These start and end points represent the bounds of the bridge
        Vector3 start = m_start.localPosition + Vector3.left * 1;
        Vector3 end = m_end.localPosition + Vector3.right * 1;

        // These are used to define the position of a double rope to either side of this bridge
        Vector3 leftRopeStartPos = m_start.localPosition + Vector3.up * 0.4f;
        Vector3 rightRopeStartPos = m_end.localPosition + Vector3.up * 0.4f;

        // Setup the rope arrays
        FrontRope.positionCount = BackRope.positionCount = 11;

        // Set the first point of the rope to the start point
        FrontRope.SetPosition(0, start);
        BackRope.SetPosition(0, start);

        // Iterate over the 9 intermediate points
        for (int i = 0; i < 9; ++i)
        {
            // i runs from 0 to 8, so pos01 steps by 0.125 from 0 to 1. At both ends sine is 0 and
            // the point sits 1.4 above the anchor line; at i = 4 sine is 1 and it sits 1.0 above,
            // a 0.4 sag in the middle.
            float pos01 = (i / 8.0f);
            // This sine is used to adjust the height of the rope points so they form an arc
            float sine = Mathf.Sin(pos01 * (Mathf.PI));

            // Interpolate the left and right points for each rope
            Vector3 pos = Vector3.Lerp(leftRopeStartPos, rightRopeStartPos, pos01);

            // lower the point toward the sine peak
            pos.y = pos.y + 1 - Mathf.Lerp(0, 0.4f, sine);

            // Set each rope array
            FrontRope.SetPosition(i + 1, pos);
            BackRope.SetPosition(i + 1, pos);
        }

        // Final set points for each rope
        FrontRope.SetPosition(10, end);
        BackRope.SetPosition(10, end);
    }

    /// <summary>
    /// Lays the segments evenly from m_start to m_end, all at one angle, then joins them.
    /// Vector3.Angle is unsigned, so the angle is negated when the start is higher: start (0,1) to
    /// end (4,0) gives about -14 degrees.
    /// </summary>
    private void CreateSegments()
    {
        //Distance between start and end
        float l_distance = Vector3.Distance(m_start.localPosition, m_end.localPosition);

        //Direction to of Bridge from the Start and End
        Vector3 l_direction = (m_end.position - m_start.position).normalized;

        //Rotation of the bridge at this moment
        float l_angle = (m_start.position.y > m_end.position.y)
            ? -(Vector3.Angle(Vector3.right, l_direction))
            : Vector3.Angle(Vector3.right, l_direction);

        //CREATE the SEGMENTS
        for (int segmentCount = 0; segmentCount < SegementsToMake; segmentCount++)
        {
            // Each segment is an empty parent carrying the BoxCollider2D, and later the joint and
            // Rigidbody2D, with a cube child that supplies the visuals.
            GameObject parent = new GameObject();
            parent.layer = 13;
            parent.tag = GameConstants.GROUND;

            //Lerp position
            float l_interpolate = segmentCount / (float)(SegementsToMake - 1);

            //Change is that the segment will rotate
            Quaternion l_rotation = Quaternion.Euler(0, 0, l_angle);

            GameObject boxColliderSource = GameObject.CreatePrimitive(PrimitiveType.Cube);
            BoxCollider2D parentLayerMask = parent.AddComponent<BoxCollider2D>();
            Renderer boxColliderRender = boxColliderSource.GetComponent<Renderer>();

            // The cube's 3D BoxCollider is removed so the parent's BoxCollider2D is the segment's
            // only collider.
            var oldCollider = boxColliderSource.GetComponent<BoxCollider>();
            if (oldCollider)
            {
                if (Application.isEditor)
                {
                    DestroyImmediate(oldCollider);
                }
                else
                {
                    Destroy(oldCollider);
                }
            }

            // Collider width is the span divided by count minus one, so neighbours meet exactly: a
            // span of 9 with 10 segments gives width 1 at centres 1 apart.
            parentLayerMask.size = new Vector2(l_distance / (SegementsToMake - 1), 0.2f);

            parent.transform.SetParent(m_segmentParent);
            parent.transform.localPosition = Vector3.Lerp(m_start.localPosition, m_end.localPosition, l_interpolate);
            parent.transform.localRotation = l_rotation;

            boxColliderSource.transform.SetParent(parent.transform);
            // The cube is that width minus SegmentSpacing, 0.9 in the same example, which leaves
            // 0.1 gaps between cubes.
            boxColliderSource.transform.localScale = new Vector3(l_distance / (SegementsToMake - 1) - SegmentSpacing, 0.2f, 2.4f);
            boxColliderSource.transform.localPosition = new Vector3(0f, 0f, 0.3f);
            boxColliderSource.transform.localRotation = Quaternion.identity;

            boxColliderRender.sharedMaterial = SegmentMaterial;

            m_segmentList.Add(parent);
        }

        CreateJoints();
    }

    /// <summary>
    /// Adding a FixedJoint2D also adds the Rigidbody2D it requires, which the mass lines and
    /// ReferenceRigidBodies depend on. Joints chain inward from both ends: with 10 segments
    /// midPoint is 5, segments 1 to 5 link to their left neighbour and 8 down to 5 link to their
    /// right, so segment 5 gets two joints. Segments 0 and 9 get joints with no connected body,
    /// which pins them to a fixed point in the world.
    /// </summary>
    private void CreateJoints()
    {
        //Connecting Segments part
        int midPoint = m_segmentList.Count / 2;

        //Start from the first half of the segments
        for (int i = 0; i <= midPoint; i++)
        {
            //Adding joint to the current object
            FixedJoint2D currentJoint = m_segmentList[i].AddComponent<FixedJoint2D>();
            // With autoConfigureConnectedAnchor the connected anchor is taken from the current
            // placement, so the joints hold segments where CreateSegments put them.
            currentJoint.autoConfigureConnectedAnchor = true;

            currentJoint.dampingRatio = 0.5f;
            currentJoint.frequency = 1f;
            m_segmentList[i].GetComponent<Rigidbody2D>().mass = m_mass;

            //Since first segment does not have any joint
            if (i > 0)
            {
                Rigidbody2D connectedBody = m_segmentList[i - 1].GetComponent<Rigidbody2D>();
                currentJoint.connectedBody = connectedBody;
                currentJoint.frequency = SegmentTension;
            }
        }

        //This is the second half of the segments
        for (int j = m_segmentList.Count - 1; j >= midPoint; j--)
        {
            //Adding joint to the current object
            FixedJoint2D currentJoint = m_segmentList[j].AddComponent<FixedJoint2D>();
            currentJoint.autoConfigureConnectedAnchor = true;

            currentJoint.dampingRatio = 0.5f;
            currentJoint.frequency = 1f;
            m_segmentList[j].GetComponent<Rigidbody2D>().mass = m_mass;

            if (j < m_segmentList.Count - 1)
            {
                Rigidbody2D connectedBody = m_segmentList[j + 1].GetComponent<Rigidbody2D>();
                currentJoint.connectedBody = connectedBody;
                currentJoint.frequency = SegmentTension;
            }
        }
    }
    #endregion
}
