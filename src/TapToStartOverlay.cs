/*
 * Raises TapToStart when tapped; with no subscriber the tap is ignored.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class TapToStartOverlay : MonoBehaviour
{
    public event System.Action TapToStart;
    
    public void OnTapToStart()
    {
        if (TapToStart != null)
        {
            TapToStart();
        }
    }
}
