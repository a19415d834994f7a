/*
 * Connects a lost package display to the message bus. A press on the display sends a loot request
 * carrying the display's lock state, and incoming amount and time messages are unpacked and
 * forwarded to the display. Bus subscriptions last from Awake to OnDestroy, while the display's
 * press event is attached only while this component is enabled.
 */
using UnityEngine;

/// <summary>
/// Updates the view display properly
/// </summary>
public class LostPackageMediator
    : MonoBehaviour {
  [SerializeField]
  public LostPackageDisplay m_lostBoxDisplay;
  private MessageService m_messageService;

  void Awake() {
    m_messageService = ServiceLocator.GetService<MessageService>();
    m_messageService.Subscribe("UPDATE_DROPPED_PACKAGE_AMOUNT",
        UpdateLostPackageAmountHandler);
    m_messageService.Subscribe("UPDATE_LOST_BOX_TIME", UpdateLostBoxTimeHandler);
  }

  private void OnDestroy() {
    m_messageService.Unsubscribe("UPDATE_DROPPED_PACKAGE_AMOUNT",
        UpdateLostPackageAmountHandler);
    m_messageService.Unsubscribe("UPDATE_LOST_BOX_TIME", UpdateLostBoxTimeHandler);
  }

  private void OnEnable() {
    m_lostBoxDisplay.LostPackagePressed += OnLostPackagePressedHandler;
  }

  private void OnDisable() {
    m_lostBoxDisplay.LostPackagePressed -= OnLostPackagePressedHandler;
  }

  private void OnLostPackagePressedHandler(LockState a_lockState) {
    // Forwards the lock state reported by the display unchanged, leaving the decision about what
    // to grant to the receiver.
    m_messageService.Send("LOOT_REQUEST", a_lockState);
  }

  private void UpdateLostPackageAmountHandler(params object[] a_data) {
    // Amount messages carry the lock state first and a preformatted amount string second; the
    // state is switched before the text is filled in.
    LockState lockState = (LockState)a_data[0];
    string value = (string)a_data[1];
    UpdateLostPackageState(lockState);
    UpdateLostPackageAmount(value);
  }

  private void UpdateLostBoxTimeHandler(params object[] a_data) {
    // The time arrives already formatted and goes straight to the display.
    var formattedTime=(string)a_data[0];
    m_lostBoxDisplay.UpdateLostPackageTime(formattedTime);
  }

  private void UpdateLostPackageTime(string a_formattedTime) {
    m_lostBoxDisplay.UpdateLostPackageTime(a_formattedTime);
  }

  private void UpdateLostPackageState(LockState a_lockState) {
    m_lostBoxDisplay.SwitchState(a_lockState);
  }

  private void UpdateLostPackageAmount(string a_value) {
    m_lostBoxDisplay.PopulateAmount(a_value);
  }
}
