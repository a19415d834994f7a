using UnityEngine;

/// <summary>
/// A vehicle preview dressed in a CosmeticConfig: the part sprites and a copy of the trail prefab,
/// all drawn on one render layer.
/// </summary>
public class VehicleSkinDisplay : MonoBehaviour
{
    [SerializeField] private SpriteRenderer m_skinSpriteRenderer;
    [SerializeField] private SpriteRenderer m_topperSpriteRenderer;
    [SerializeField] private SpriteRenderer m_aerialSpriteRenderer;
    [SerializeField] private SpriteRenderer m_cabinSpriteRenderer;
    [SerializeField] private SpriteRenderer m_beanHeadSpriteRenderer;
    [SerializeField] private SpriteRenderer m_frontWheelSpriteRenderer;
    [SerializeField] private SpriteRenderer m_backWheelSpriteRenderer;
    [SerializeField] private Transform m_trailParent;

    private GameObject m_trail;
    private bool m_isTrailActive = true;

    /// <summary>
    /// Keeps the preview on its own layer.
    /// </summary>
    public void ReskinVehicle(CosmeticConfig a_cosmeticConfig)
    {
        ReskinVehicle(a_cosmeticConfig, gameObject.layer);
    }

    /// <summary>
    /// The new trail takes the last trail state set, and every part of the preview, the trail
    /// included, is moved to a_layer.
    /// </summary>
    public void ReskinVehicle(CosmeticConfig a_cosmeticConfig, int a_layer)
    {
        m_skinSpriteRenderer.sprite = a_cosmeticConfig.Skin;
        m_topperSpriteRenderer.sprite = a_cosmeticConfig.Topper;
        m_aerialSpriteRenderer.sprite = a_cosmeticConfig.Arial;
        m_cabinSpriteRenderer.sprite = a_cosmeticConfig.Cabin;
        m_beanHeadSpriteRenderer.sprite = a_cosmeticConfig.BeanHead;
        m_frontWheelSpriteRenderer.sprite = a_cosmeticConfig.Wheel;
        m_backWheelSpriteRenderer.sprite = a_cosmeticConfig.Wheel;

        if (m_trail != null)
        {
            Destroy(m_trail);
        }

        m_trail = Instantiate(a_cosmeticConfig.Trail, m_trailParent);
        m_trail.SetActive(m_isTrailActive);

        foreach (Transform temp_child in GetComponentsInChildren<Transform>(true))
        {
            temp_child.gameObject.layer = a_layer;
        }
    }

    public void SetTrailState(bool a_isActive)
    {
        m_isTrailActive = a_isActive;

        if (m_trail != null)
        {
            m_trail.SetActive(a_isActive);
        }
    }

    public void ShowTrail()
    {
        SetTrailState(true);
    }
}
