/*
 * Re-skins a vehicle display whenever preview or applied cosmetics are sent, always on the
 * serialized render layer, and exposes ShowTrail for direct callers.
 */
using UnityEngine;

public class VehicleSkinMediator : MonoBehaviour
{
    [SerializeField] private VehicleSkinDisplay m_vehicleSkinDisplay;
    /// <summary>
    /// Passed with every reskin; 18 is used unless the inspector sets another value.
    /// </summary>
    [SerializeField] private int m_renderLayer = 18;
    
    private MessageService m_messageService;

    public void ShowTrail()
    {
        m_vehicleSkinDisplay.ShowTrail();
    }
    
    private void Awake()
    {
        m_messageService = ServiceLocator.GetService<MessageService>();
        m_messageService.Subscribe(MessageKey.SET_PREVIEW_COSMETICS, ReplaceSkinHandler);
        m_messageService.Subscribe(MessageKey.SET_COSMETICS, ReplaceSkinHandler);
    }

    private void OnDestroy()
    {
        // Skips unsubscribing when no service reference was stored in Awake.
        if (m_messageService == null)
        {
            return;
        }

        m_messageService.Unsubscribe(MessageKey.SET_PREVIEW_COSMETICS, ReplaceSkinHandler);
        m_messageService.Unsubscribe(MessageKey.SET_COSMETICS, ReplaceSkinHandler);
    }

    private void ReplaceSkinHandler(params object[] a_data)
    {
        // Only the first payload element, a CosmeticConfig, is read.
        var cosmeticConfig = (CosmeticConfig) a_data[0];

        m_vehicleSkinDisplay.ReskinVehicle(cosmeticConfig, m_renderLayer);
    }
}
