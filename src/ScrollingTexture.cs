using UnityEngine;

/// <summary>
/// A background layer whose texture scrolls horizontally by the camera's movement times its
/// speed.
/// </summary>
public class ScrollingTexture : MonoBehaviour
{
    [SerializeField] private Renderer m_renderer;

    private float m_speed;
    private float m_offsetX;

    public void SetMaterial(Material a_material)
    {
        m_renderer.sharedMaterial = a_material;
    }

    public void SetSpeed(float a_speed)
    {
        m_speed = a_speed;
    }

    public void SetLocalPosition(Vector3 a_localPosition)
    {
        transform.localPosition = a_localPosition;
    }

    /// <summary>
    /// The texture offset's x follows the camera's x movement (wrapped to 0..1); its y is
    /// a_yOffset.
    /// </summary>
    public void UpdateBackgroundScrolling(Vector2 a_cameraDisplacement, float a_yOffset)
    {
        m_offsetX = Mathf.Repeat(m_offsetX + a_cameraDisplacement.x * m_speed, 1f);
        m_renderer.sharedMaterial.mainTextureOffset = new Vector2(m_offsetX, a_yOffset);
    }
}
