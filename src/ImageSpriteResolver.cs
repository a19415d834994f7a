/*
 * On enable in play mode, fills an empty Image sprite by looking up m_targetSpriteName in the
 * sprite repository under the asset bundle group's name. An Image that already has a sprite is
 * left alone. SetTargetSpriteName clears the sprite so that the next enable loads the new name.
 */
using AssetBundleManagement.ConfigData;

using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class ImageSpriteResolver : MonoBehaviour
{
    #region Member Variables
    [SerializeField] private string m_targetSpriteName;
    [SerializeField] private AssetBundleGroup m_assetBundleGroup;
    [SerializeField] private Image m_image;
    #endregion

    #region Public Methods
    public void SetSprite(Sprite a_sprite)
    {
        m_image.sprite = a_sprite;
    }

    public void SetTargetSpriteName(string a_newName)
    {
        m_image.sprite = null;
        m_targetSpriteName = a_newName;
    }
    #endregion

    #region Private Methods
    private void OnEnable()
    {
        if (m_image != null && m_image.sprite == null)
        {
            // ExecuteInEditMode also runs OnEnable in the editor, and this check keeps repository
            // lookups to play mode. A null lookup result leaves the image empty.
            if (Application.isPlaying)
            {
                var s = SpriteRepositoryController.Instance.GetSprite(m_assetBundleGroup.Name, m_targetSpriteName);
                if (s == null)
                {
                    return;
                }

                m_image.sprite = s;
            }
        }
    }

    private void OnDisable() { }
    #endregion
}
