using UnityEngine;

/// <summary>
/// Dresses the driven vehicle in the equipped cosmetics that CosmeticsManager sends out as
/// SET_COSMETICS: the packed sprites and a copy of the trail prefab.
/// </summary>
public class VehicleCosmeticsApplicator : MonoBehaviour
{
    [SerializeField] private SpriteRenderer m_skinSpriteRenderer;
    [SerializeField] private SpriteRenderer m_topperSpriteRenderer;
    [SerializeField] private SpriteRenderer m_aerialSpriteRenderer;
    [SerializeField] private SpriteRenderer m_cabinSpriteRenderer;
    [SerializeField] private SpriteRenderer m_beanHeadSpriteRenderer;
    [SerializeField] private SpriteRenderer m_frontWheelSpriteRenderer;
    [SerializeField] private SpriteRenderer m_backWheelSpriteRenderer;
    [SerializeField] private Transform m_trailParent;

    private MessageService m_messageService;
    private GameObject m_trail;

    /// <summary>
    /// The equipped wheel sprite, which boosters that change the wheels put back.
    /// </summary>
    public Sprite EquippedWheel { get; private set; }

    public SpriteRenderer FrontWheelSpriteRenderer
    {
        get { return m_frontWheelSpriteRenderer; }
    }

    public SpriteRenderer BackWheelSpriteRenderer
    {
        get { return m_backWheelSpriteRenderer; }
    }

    /// <summary>
    /// A lost run stops the trail; it shows again when the vehicle is next enabled for a run.
    /// </summary>
    public void PlayerHasLost()
    {
        if (m_trail != null)
        {
            m_trail.SetActive(false);
        }
    }

    private void Awake()
    {
        m_messageService = ServiceLocator.GetService<MessageService>();
        m_messageService.Subscribe(MessageKey.SET_COSMETICS, SetCosmeticsHandler);
    }

    private void OnEnable()
    {
        if (m_trail != null)
        {
            m_trail.SetActive(true);
        }
    }

    private void OnDestroy()
    {
        m_messageService.Unsubscribe(MessageKey.SET_COSMETICS, SetCosmeticsHandler);
    }

    private void SetCosmeticsHandler(params object[] a_data)
    {
        CosmeticConfig temp_config = (CosmeticConfig)a_data[0];
        EquippedWheel = temp_config.Wheel;

        m_skinSpriteRenderer.sprite = temp_config.Skin;
        m_topperSpriteRenderer.sprite = temp_config.Topper;
        m_aerialSpriteRenderer.sprite = temp_config.Arial;
        m_cabinSpriteRenderer.sprite = temp_config.Cabin;
        m_beanHeadSpriteRenderer.sprite = temp_config.BeanHead;
        m_frontWheelSpriteRenderer.sprite = temp_config.Wheel;
        m_backWheelSpriteRenderer.sprite = temp_config.Wheel;

        if (m_trail != null)
        {
            Destroy(m_trail);
        }

        m_trail = Instantiate(temp_config.Trail, m_trailParent);
    }
}
