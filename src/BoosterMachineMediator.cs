/*
 * Connects the booster machine panel to the message bus. Incoming bus messages show, hide, block
 * or animate the panel, and panel events are turned into outgoing bus messages. Bus subscriptions
 * live from Awake to OnDestroy. Panel and consumable handlers are attached only between OnEnable
 * and OnDisable, so panel events are forwarded only while this component is enabled. Start hides
 * the panel, and ShowPanelHandler fills it from a three-element payload before activating it.
 */
using System.Collections.Generic;
using UnityEngine;

public class BoosterMachineMediator : MonoBehaviour
{  
  [SerializeField]
  private BoosterMachinePanel m_boosterMachinePanel;

  private MessageService m_messageService;
  private GameConfigService m_gameConfigService;

  /// <summary>
  /// Services are fetched here, before OnEnable uses them; bus subscriptions last for the object's
  /// life and are removed at destroy.
  /// </summary>
  private void Awake()
  {
    m_messageService = ServiceLocator.GetService<MessageService>();
    m_gameConfigService = ServiceLocator.GetService<GameConfigService>();

    m_messageService.Subscribe("SHOW_BOOSTER_MACHINE_PANEL", ShowPanelHandler);
    m_messageService.Subscribe("HIDE_BOOSTER_MACHINE_PANEL", HidePanelHandler);
    m_messageService.Subscribe("BLOCK_UI_INTERACTION", BlockBoosterMachineUIInteraction);
    m_messageService.Subscribe("ON_GET_BOOSTER_ICON_ANIMATION_TRIGGER", StartAnimatingBoosterIcons);
    // Both the icon and the button animation triggers go to the same handler, so each message must
    // carry an int index as its first payload item.
    m_messageService.Subscribe("ON_GET_BOOSTER_BUTTON_ANIMATION_TRIGGER", StartAnimatingBoosterIcons);
    m_messageService.Subscribe("TURN_BOOSTER_SCREEN_BUTTONS_ON", TurnOnBoosterButtons);
  }

  /// <summary>
  /// Each Unsubscribe pairs with a Subscribe in Awake that uses the same message name and handler.
  /// </summary>
  private void OnDestroy()
  {
    m_messageService.Unsubscribe("SHOW_BOOSTER_MACHINE_PANEL", ShowPanelHandler);
    m_messageService.Unsubscribe("HIDE_BOOSTER_MACHINE_PANEL", HidePanelHandler);
    m_messageService.Unsubscribe("BLOCK_UI_INTERACTION", BlockBoosterMachineUIInteraction);
    m_messageService.Unsubscribe("ON_GET_BOOSTER_ICON_ANIMATION_TRIGGER", StartAnimatingBoosterIcons);
    m_messageService.Unsubscribe("ON_GET_BOOSTER_BUTTON_ANIMATION_TRIGGER", StartAnimatingBoosterIcons);
    m_messageService.Unsubscribe("TURN_BOOSTER_SCREEN_BUTTONS_ON", TurnOnBoosterButtons);
  }

  /// <summary>
  /// Start runs after Awake and OnEnable, so the panel begins hidden until a
  /// SHOW_BOOSTER_MACHINE_PANEL message arrives.
  /// </summary>
  private void Start()
  {
   HidePanel();   
  }

  /// <summary>
  /// This relies on m_gameConfigService being set in Awake, which Unity runs before OnEnable on the
  /// same component.
  /// </summary>
  private void OnEnable()
  {    
    m_boosterMachinePanel.GoPressed += GoPressedHandler;
    m_boosterMachinePanel.BoosterUnlockFinished += BoosterUnlockFinished;
    m_boosterMachinePanel.PurchaseButtonPressed += PurchaseButtonPressedHandler;
    m_boosterMachinePanel.BoosterDeliveryStarted += BoosterStartedDelivering;
    m_boosterMachinePanel.IdleAnimationStarted += IdleAnimationStarted;
    m_gameConfigService.GameItemConfig.OnConsumableGameItemActioned += OnConsumableActioned;
  }
  
  private void OnDisable()
  {
    m_boosterMachinePanel.GoPressed -= GoPressedHandler;
    m_boosterMachinePanel.BoosterUnlockFinished -= BoosterUnlockFinished;
    m_boosterMachinePanel.PurchaseButtonPressed -= PurchaseButtonPressedHandler;
    m_boosterMachinePanel.BoosterDeliveryStarted -= BoosterStartedDelivering;
    m_boosterMachinePanel.IdleAnimationStarted -= IdleAnimationStarted;
    m_gameConfigService.GameItemConfig.OnConsumableGameItemActioned -= OnConsumableActioned;
  }

  /// <summary>
  /// The payload is ignored; this takes the same path as the panel reporting that its idle
  /// animation started.
  /// </summary>
  private void TurnOnBoosterButtons(params object[] a_data)
  {
    IdleAnimationStarted();
  }

  private void IdleAnimationStarted()
  {
    // Receivers read the buttons by position, so this argument order must stay token, ad, gem, go.
    m_messageService.Send("ENABLE_BOOSTER_INTERACTION",
                          m_boosterMachinePanel.TokenButton, //Index 0
                          m_boosterMachinePanel.AdButton, //Index 1
                          m_boosterMachinePanel.GemButton, // Index 2
                          m_boosterMachinePanel.GoButton); // Index 3  

    // Blocking is lifted only after the enable message has gone out.
    m_boosterMachinePanel.SetBlockingState(false);
  }

  /// <summary>
  /// Packs the pressed button type and its animation triggers together with the panel's buttons and
  /// images into one item, passing null as the final argument.
  /// </summary>
  private void PurchaseButtonPressedHandler(BoosterMachineButtonType a_buttonType, int[] a_animationTriggers)
  {
    var craftableBoosterDataItem = new CraftableBoosterDataItem(a_buttonType,
                                                                m_boosterMachinePanel.TokenButton,
                                                                m_boosterMachinePanel.AdButton,
                                                                m_boosterMachinePanel.GemButton,
                                                                m_boosterMachinePanel.unlockedPowerUpIcon, m_boosterMachinePanel.BoostersImage, a_animationTriggers, null);
    m_messageService.Send("START_BOOSTER_MACHINE", craftableBoosterDataItem);    
  }
  
  private void StartAnimatingBoosterIcons(params object[] a_data)
  {
    // a_data[0] must be a boxed int; any other type makes the unboxing cast throw
    // InvalidCastException.
    int index = (int)a_data[0];
    m_boosterMachinePanel.StartAnimatingBoosterIcons(index);
  }

  private void StartAnimatingBoosterMachine(params object[] a_data)
  {    
    int index = (int)a_data[0];
    m_boosterMachinePanel.StartAnimatingBoosterIcons(index);
  }

  private void BlockBoosterMachineUIInteraction(params object[] a_data)
  {
    // a_data[0] must be a bool: true blocks the panel, false unblocks it, which is what
    // IdleAnimationStarted passes.
    bool blockSetting = (bool)a_data[0];
    m_boosterMachinePanel.SetBlockingState(blockSetting);
  }

  private void BoosterUnlockFinished(int[] a_boosterIconTriggers)
  {
    m_messageService.Send("UPDATE_BOOSTER_ICONS", a_boosterIconTriggers);
  }

  private void BoosterStartedDelivering(int a_boosterIndex)
  {
    // Receivers get the panel's whole BoosterIcons collection; a_boosterIndex is not part of the
    // message.
    m_messageService.Send("TURN_ON_DELIVERED_BOOSTER", m_boosterMachinePanel.BoosterIcons);
  }

  private void GoPressedHandler()
  {   
    m_messageService.Send("ON_BOOSTER_MACHINE_GO"); 
  }

  private void HidePanel()
  {
    m_boosterMachinePanel.gameObject.SetActive(false);
  }

  private void ShowPanelHandler(params object[] a_data)
  {
    // Payload order is fixed: [0] the booster list, [1] the button list, [2] the loading flag. A
    // shorter array throws IndexOutOfRangeException, and wrong types fail the casts.
    List<BoosterUIDataItem> boosterList = (List<BoosterUIDataItem>)a_data[0];
    List<BoosterButtonUIDataItem> boosterButtonList = (List<BoosterButtonUIDataItem>)a_data[1];
    bool loadingState = (bool)a_data[2];
    m_boosterMachinePanel.Populate(boosterList, boosterButtonList, loadingState);   

    // Populate runs before activation, so the panel appears with its data already set.
    m_boosterMachinePanel.gameObject.SetActive(true);
  }

  private void HidePanelHandler(params object[] a_data)
  {
    HidePanel();
  }
  
  private void OnConsumableActioned(GCConsumableGameItem a_item, int a_amount, GCGameItemBase a_origin)
  {
      // This handler fires for every actioned consumable, but only booster tokens change the
      // button state.
      if (a_item is BoosterTokenConsumable)
      {
          bool canGetTokenBoost = m_gameConfigService.GameItemConfig.GetNumConsumableOwned<BoosterTokenConsumable>() > 0;
          // The token button is interactable only when the ad button is interactable and at least
          // one token is owned. For example, ad button off with 3 tokens owned leaves the token
          // button off.
          m_boosterMachinePanel.TokenButton.interactable = m_boosterMachinePanel.AdButton.interactable && canGetTokenBoost;
      }
  }
}
