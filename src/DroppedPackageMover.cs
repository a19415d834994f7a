/*
 * Flies pooled objects from a lost package that a vehicle hit toward a HUD element along an arc,
 * then sends "SHOW_DROPPED_PACKAGE". A collision starts a group: it asks for the HUD target,
 * stores the package transform, the pooled objects and their start times in three parallel lists
 * that share one index per group, and hides the package. Update moves nothing until a
 * "SEND_HUD_PACKAGE_TARGET" reply has set the target and UI camera. When every object of a group
 * has run out its travel time, that group's entries are removed from all three lists at the same
 * index.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(SimpleObjectPool))]
public class DroppedPackageMover : MonoBehaviour
{
    #region Member Variables

    [SerializeField] SimpleObjectPool m_pool;
    [SerializeField] Vector3 m_startOffset;
    [SerializeField] float m_startInterval = 0.1f;
    [SerializeField] float m_travelTime = 1.5f;
    [SerializeField] Vector3 m_bending = Vector3.up;
    [SerializeField] Camera m_gameCamera;

    /// This may be changed depending on amount/size of particles
    int m_amountObjects = 1;
    /// <summary>
    /// Pair the returned GameObjects together with the actual spawned object.<br/>
    /// This helps finding the right index to remove from the lists
    /// </summary>
    List<List<GameObject>> m_activeObjectsList;
    List<Transform> m_startPositions;
    List<List<float>> m_startTimesList;
    const float c_cameraDepthOffset = 5;

    MessageService m_messageService;
    GameObject m_target;
    Camera m_uiCamera;
    #endregion

    #region Public Methods

    #endregion

    #region Private Methods

    void Awake()
    {
        m_messageService = ServiceLocator.GetService<MessageService>();
        m_messageService.Subscribe("SEND_HUD_PACKAGE_TARGET", SendHUDPackageTarget);
    }

    void OnDestroy()
    {
        m_messageService.Unsubscribe("SEND_HUD_PACKAGE_TARGET", SendHUDPackageTarget);
    }

	void OnEnable () 
    {
        // The lists are rebuilt on each enable, so groups still in flight when the component was
        // disabled are discarded.
        m_activeObjectsList = new List<List<GameObject>>();
        m_startTimesList = new List<List<float>>();
        m_startPositions = new List<Transform>();
        LostPackage.OnVehicleCollision += OnPackagePop;
	}
	
	void OnDisable ()
    {
        LostPackage.OnVehicleCollision -= OnPackagePop;
	}
	void OnPackagePop(LostPackage a_package)
    {
        /// Get the image final position;
        m_messageService.Send("REQUEST_HUD_PACKAGE_TARGET");

        List<GameObject> newGOList = new List<GameObject>();
        m_activeObjectsList.Add(newGOList);

        List<float> newTimelist = new List<float>();
        m_startTimesList.Add(newTimelist);

        m_startPositions.Add(a_package.gameObject.transform);

        float time = Time.time;
        // Object i starts i * m_startInterval seconds after the hit. With m_startInterval 0.1 and
        // three objects, they would start at +0, +0.1 and +0.2 s.
        for (int i = 0; i < m_amountObjects; i++)
        {
            newTimelist.Add(time + i * m_startInterval);
            newGOList.Add(m_pool.GetObject());
        }

        // Only the package's own GameObject is deactivated, and its stored transform still
        // provides the start position each frame.
        a_package.gameObject.SetActive(false);
    }

    void Update ()
    {
        if (m_target == null)
        {
            return;
        }

        for (int i = 0; i < m_activeObjectsList.Count; i++)
        {
            bool isComplete = true;
            for (int j = 0; j < m_activeObjectsList[i].Count; j++)
            {
                float startTime = m_startTimesList[i][j];

                GameObject currentGO = m_activeObjectsList[i][j];

                // A finished object is deactivated but does not clear isComplete, so a group
                // counts as done only when all its objects are past their travel time.
                if (Time.time >= (startTime + m_travelTime))
                {
                    currentGO.SetActive(false);
                    continue;
                }
                // <IMPORTANT> Adding 5 (half of the camera depth) because the UI is in overlay
                float timeX = (Time.time - startTime) / m_travelTime;

                // The target is recomputed every frame. The HUD element is projected to the screen
                // through the UI camera, then back into the world through the game camera, so the
                // objects follow the HUD even while the game camera moves.
                Vector3 screenPosition = RectTransformUtility.WorldToScreenPoint(m_uiCamera, m_target.transform.position);
                Vector3 targetPosition = m_gameCamera.ScreenToWorldPoint(screenPosition) + m_gameCamera.transform.forward * c_cameraDepthOffset;

                MoveToPosition(currentGO, (m_startPositions[i].position + m_startOffset), targetPosition, timeX);

                //Also used as a job done marker
                isComplete = false;
            }


            if (isComplete)
            {
                m_startTimesList.Remove(m_startTimesList[i]);
                m_activeObjectsList.Remove(m_activeObjectsList[i]);
                m_startPositions.RemoveAt(i);

                m_messageService.Send("SHOW_DROPPED_PACKAGE");
            }
        }
    }

    void MoveToPosition(GameObject a_gameObject, Vector3 startPosition, Vector3 endPosition, float time)
    {
        // Lerp gives the straight-line point. The added sin(time * PI) is 0 at both ends and 1 at
        // time 0.5, so with m_bending (0,1,0) the path bulges one unit upward at its middle.
        Vector3 resultPosition = Vector3.Lerp(startPosition, endPosition, time);

        resultPosition.x += m_bending.x * Mathf.Sin(time * Mathf.PI);
        resultPosition.y += m_bending.y * Mathf.Sin(time * Mathf.PI);
        resultPosition.z += m_bending.z * Mathf.Sin(time * Mathf.PI);

        a_gameObject.transform.position = resultPosition;
    }

    void SendHUDPackageTarget(params object[] a_data)
    {
        // The payload must hold a GameObject first and a Camera second. Other types make the casts
        // throw, and fewer items throw an index exception.
        m_target = (GameObject)a_data[0];
        m_uiCamera = (Camera)a_data[1];
    }

    #endregion
}
