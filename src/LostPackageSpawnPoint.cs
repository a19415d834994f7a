using UnityEngine;

/// <summary>
/// Placed in the map dressing: tells listeners (LostPackageManager) where a lost package may
/// spawn.
/// </summary>
public class LostPackageSpawnPoint : MonoBehaviour
{
    public delegate void SpawnPointPlacedEventHandler(LostPackageSpawnPoint a_spawnPoint);

    /// <summary>
    /// Static, so listeners hear every spawn point and must unsubscribe themselves.
    /// </summary>
    public static event SpawnPointPlacedEventHandler OnSpawnPointPlaced;

    private void Start()
    {
        if (OnSpawnPointPlaced != null)
        {
            OnSpawnPointPlaced(this);
        }
    }
}
