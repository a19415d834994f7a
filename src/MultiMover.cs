/*
 * Animates a burst of pooled, spinning objects from a package position to a fixed target along a
 * bent path. Each burst keeps its objects, start times and start transform in three parallel lists
 * that share one index. OnPackagePop starts ParticleCount objects staggered in time. Update moves
 * each object until m_animationTime has passed and then deactivates it, and once all objects in a
 * burst are done it removes that burst's entries.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(SimpleObjectPool))]
public class MultiMover : MonoBehaviour
{
    #region Member Variables

    [SerializeField] SimpleObjectPool m_pool;
    [SerializeField] GameObject m_target;
    [SerializeField] Vector3 m_startOffset;

    int m_particleCount;
    List<List<GameObject>> m_activeObjectsList;
    List<Transform> m_startPositions;
    List<List<float>> m_startTimesList;

    // This may be changed depending on amount/size of particles
    int maxParticles = 30;

    [SerializeField] float m_framesToMoveAll = 90;
    [SerializeField] float m_animationTime = 1.5f;

    float m_rotationSpeed = 10;

    [SerializeField]
    Vector3 m_bending = Vector3.up;
    #endregion

    #region Properties

    public int ParticleCount
    {
        get { return m_particleCount; }
        // Caps the count at maxParticles, so 50 becomes 30. Values at or below the cap, including
        // negatives, pass through unchanged.
        set { m_particleCount = value > maxParticles ? maxParticles : value; }
    }

    public int IconGroups
    {
        get;
        set;
    }

    #endregion

    #region Private Methods

    void OnEnable()
    {
        m_activeObjectsList = new List<List<GameObject>>();
        m_startTimesList = new List<List<float>>();
        m_startPositions = new List<Transform>();
    }

    void OnDisable()
    {
    }

    void OnPackagePop(Package a_package)
    {
        List<GameObject> newGOList = new List<GameObject>();
        m_activeObjectsList.Add(newGOList);

        List<float> newTimelist = new List<float>();
        m_startTimesList.Add(newTimelist);

        m_startPositions.Add(a_package.gameObject.transform);

        float time = Time.time;

        //Move all particles in around 90 frames, animation speed independent
        float offsetTime = (m_framesToMoveAll / IconGroups) / ParticleCount / 100f;

        // Example: 90 frames, IconGroups 3 and ParticleCount 10 give 90 / 3 / 10 / 100 = 0.03 s
        // between starts, so the last object starts 0.27 s after the first.
        for (int i = 0; i < ParticleCount; i++)
        {
            newTimelist.Add(time + (i * offsetTime));

            GameObject newObject = m_pool.GetObject();
            // With only the z and w parts set, each object gets a random starting rotation about
            // the z axis.
            newObject.transform.rotation = new Quaternion(0, 0, Random.value, Random.value);

            newGOList.Add(newObject);
        }
    }

    void Update()
    {
        for (int i = 0; i < m_activeObjectsList.Count; i++)
        {
            bool isComplete = true;
            for (int j = 0; j < m_activeObjectsList[i].Count; j++)
            {
                float startTime = m_startTimesList[i][j];

                GameObject currentGO= m_activeObjectsList[i][j];

                // An object whose start time is still ahead gets a negative timeX. Vector3.Lerp
                // clamps it to 0, so the object sits at the start point and spins until its turn
                // comes.
                if (Time.time < startTime + m_animationTime)
                {
                    //Also used as a job done marker
                    isComplete = false;

                    float timeX = (Time.time - startTime) / m_animationTime;

                    MoveToPosition(currentGO, m_startPositions[i].position + m_startOffset, m_target.transform.position, timeX);
                }
                else
                {
                    currentGO.SetActive(false);
                }
            }

            if (isComplete)
            {
                // All three lists drop the same index, so they stay aligned and later bursts shift
                // down by one.
                m_startTimesList.Remove(m_startTimesList[i]);
                m_activeObjectsList.Remove(m_activeObjectsList[i]);
                m_startPositions.RemoveAt(i);
            }
        }
    }

    void MoveToPosition(GameObject a_gameObject, Vector3 startPosition, Vector3 endPosition, float time)
    {
        Vector3 resultPosition = Vector3.Lerp(startPosition, endPosition, time);

        resultPosition.x += m_bending.x * Mathf.Sin(Mathf.Clamp01(time * Mathf.PI));
        resultPosition.y += m_bending.y * Mathf.Sin(Mathf.Clamp01(time * Mathf.PI));
        resultPosition.z += m_bending.z * Mathf.Sin(Mathf.Clamp01(time * Mathf.PI));

        // Rotates by m_rotationSpeed degrees per frame, so the spin depends on frame rate: 10
        // degrees per frame at 60 fps is 600 degrees per second.
        a_gameObject.transform.Rotate(Vector3.forward, m_rotationSpeed);

        a_gameObject.transform.position = resultPosition;
    }
    #endregion
}
