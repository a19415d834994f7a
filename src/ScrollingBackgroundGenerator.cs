/*
 * Scrolls a background and a midground texture layer each frame from the camera's displacement,
 * skipping updates while paused, and loads both layers' material, speed and position from
 * background data.
 */
using System.Collections.Generic;
using UnityEngine;

public class ScrollingBackgroundGenerator : MonoBehaviour
{
    [SerializeField] private VehicleManager m_vehicleManager;
    [SerializeField] private CameraManager m_cameraManager;

    [SerializeField] private ScrollingTexture m_backgroundRepeatTexture;
    [SerializeField] private ScrollingTexture m_midgroundRepeatTexture;


    private bool m_gamePaused;

    /// <summary>
    /// Passed as the second scrolling argument for the midground only; the background layer passes
    /// 0.
    /// </summary>
    private float midOffsetY = 0.51f;

    private void Update()
    {
        // While paused neither layer is updated; UnPause resumes scrolling on the next frame.
        if (m_gamePaused)
        {
            return;
        }

        m_backgroundRepeatTexture.UpdateBackgroundScrolling(m_cameraManager.CameraDisplacement, 0);
        m_midgroundRepeatTexture.UpdateBackgroundScrolling(m_cameraManager.CameraDisplacement, midOffsetY);
    }

    public void Pause()
    {
        m_gamePaused = true;
    }

    public void UnPause()
    {
        m_gamePaused = false;
    }

    public void SetScrollingBackgrounds(List<BackgroundData> a_scrollingBackgroundsData)
    {
        int backgroundIndex = 0;
        int midgroundIndex = 1;

        // Null or empty input leaves both layers unchanged; a one-entry list passes this check and
        // then throws on index 1, and entries after the second are ignored.
        if (a_scrollingBackgroundsData == null || a_scrollingBackgroundsData.Count == 0)
        {
            return;
        }

        m_backgroundRepeatTexture.SetMaterial(a_scrollingBackgroundsData[backgroundIndex].Material);
        m_backgroundRepeatTexture.SetSpeed(a_scrollingBackgroundsData[backgroundIndex].Speed);
        m_backgroundRepeatTexture.SetLocalPosition(a_scrollingBackgroundsData[backgroundIndex].Position);

        m_midgroundRepeatTexture.SetMaterial(a_scrollingBackgroundsData[midgroundIndex].Material);
        m_midgroundRepeatTexture.SetSpeed(a_scrollingBackgroundsData[midgroundIndex].Speed);
        m_midgroundRepeatTexture.SetLocalPosition(a_scrollingBackgroundsData[midgroundIndex].Position);
    }
}
