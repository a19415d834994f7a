using UnityEngine;

/// <summary>
/// Base for a scene component that hands out sprites by name from the atlases of its loaded
/// asset bundles and writes them into the data assets that show them.
/// </summary>
public abstract class AbstractSpriteRepository : MonoBehaviour
{
    protected bool m_isInitialised;

    /// <summary>
    /// Takes the atlases from the loaded bundles; called on first use.
    /// </summary>
    protected abstract void Init();

    public abstract Sprite GetSprite(string a_name);

    public abstract void PopulateDataObjects();
}
