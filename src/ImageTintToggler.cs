/*
 * Switches this object's Image, and optionally every child Image, between TintColor when enabled
 * and white when disabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class ImageTintToggler : MonoBehaviour
{
    #region Member Variables
    public Color TintColor;
    public bool TintChildren;

    private Image m_mainImage;
    private Image[] m_childImages;
    #endregion

    #region Public Methods
    public void Tint(bool a_isEnabled)
    {
        var color = a_isEnabled ? TintColor : Color.white;

        if (m_mainImage != null)
        {
            m_mainImage.color = color;
        }

        if (TintChildren && m_childImages != null)
        {
            for (int i = 0; i < m_childImages.Length; i++)
            {
                m_childImages[i].color = color;
            }
        }
    }
    #endregion

    #region Unity Methods
    private void Awake()
    {
        m_mainImage = GetComponent<Image>();
        // GetComponentsInChildren also returns the Image on this object itself, so with
        // TintChildren set the main image is assigned the same color twice. Images added after
        // Awake are not included.
        m_childImages = GetComponentsInChildren<Image>();
    }
    #endregion
}
