using AssetBundleManagement.ConfigData;

using UnityEngine;

/// <summary>
/// The SpriteRenderer twin of ImageSpriteResolver: shows the sprite of its target name from the
/// sprite repositories.
/// </summary>
[ExecuteInEditMode]
public class SpriteResolver : MonoBehaviour
{
    #region Member Variables
    [SerializeField] private string m_targetSpriteName;
    [SerializeField] private AssetBundleGroup m_assetBundleGroup;
    [SerializeField] private SpriteRenderer m_spriteRenderer;
    #endregion

    #region Public Methods
    /// <summary>
    /// Setting a new name clears the sprite and looks up the new one at once.
    /// </summary>
    public string TargetSpriteName
    {
        get { return m_targetSpriteName; }
        set
        {
            m_spriteRenderer.sprite = null;
            m_targetSpriteName = value;
            ResolveSprite();
        }
    }
    #endregion

    #region Private Methods
    private void OnEnable()
    {
        ResolveSprite();
    }

    /// <summary>
    /// Loads the sprite only in play mode, and only when no sprite is already assigned. If the
    /// repository returns null, the renderer is left empty.
    /// </summary>
    private void ResolveSprite()
    {
        if (m_spriteRenderer != null && m_spriteRenderer.sprite == null && Application.isPlaying)
        {
            m_spriteRenderer.sprite = SpriteRepositoryController.Instance.GetSprite(m_assetBundleGroup.Name, m_targetSpriteName);
        }
    }
    #endregion
}
