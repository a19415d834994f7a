/*
 * MonoBehaviour whose per-frame Update has an empty body, so it changes nothing.
 */
using UnityEngine;

public class ForegroundOffset : MonoBehaviour
{
    private void Update()
    {
    }
}
