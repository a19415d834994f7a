using System;
using UnityEngine;

/// <summary>
/// Thresholds a device must meet to run HD graphics; all three checks must pass.
/// </summary>
[Serializable]
public class PlatformRequirementConfig
{
    public enum SupportedTextureSize
    {
        Large_4k = 4096,
        Medium_2k = 2048,
        Small_1k = 1024,
    }
    
    [SerializeField]
    [Range (256,4000)]
    [Tooltip ("The minimum amount of system memory needed to run HD graphics - in megabytes")]    
    int m_systemMemory;
    
    [Tooltip("The minimum resolution allowed for running HD graphics")]
    [SerializeField]
    private Vector2 m_minimumResolution = new Vector2(1280, 720);

    //Tolerance cap (divisor) for systemMemory
    private int m_systemMemoryThreshold = 10;

    [Tooltip("The minimum size of texture size that needs to be supported - in 1k, 2k, 4k format")]
    [SerializeField]
    private SupportedTextureSize m_minimumTextureSize = SupportedTextureSize.Large_4k;

    public bool IsHDSupported()
    {
        // Device has less system memory than required
        if((SystemInfo.systemMemorySize) <  (m_systemMemory - (m_systemMemory / m_systemMemoryThreshold)))
        {
            return false;
        }

        //Debug this CPU does not meeting the minimum texture size requirement
        if(((int)SystemInfo.maxTextureSize) < ((int)m_minimumTextureSize))
        {
            return false;
        }


        // Debug Screen does not meeting minimum resolution requirement
        if(((int)Screen.currentResolution.width < m_minimumResolution.x) ||
            ((int)Screen.currentResolution.height < m_minimumResolution.y))
        {
            return false;
        }

        return true;
    }
}
