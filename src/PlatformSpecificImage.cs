/*
 * On Awake, uses the Android sprite when running on Android and the iOS sprite on every other
 * platform, including the editor, where ExecuteInEditMode also runs this.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class PlatformSpecificImage : MonoBehaviour
{
    #region Member Variables
    [SerializeField] private Image m_image;
    [SerializeField] private Sprite m_androidSprite;
    [SerializeField] private Sprite m_iOSSprite;
    #endregion

    #region Private Methods
    private void Awake()
    {
        if (Application.platform == RuntimePlatform.Android)
            m_image.sprite = m_androidSprite;
        else
            m_image.sprite = m_iOSSprite;
    }
    #endregion
}
