using UnityEngine;

/// <summary>
/// The sounds of the popup manager; the game's handler says how they are played.
/// </summary>
public abstract class AbstractPopupAudioHandler : MonoBehaviour
{
    public abstract void PlayClickSound();
}
