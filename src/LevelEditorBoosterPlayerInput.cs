/*
 * Maps three UI buttons to booster activations on a BoosterLauncher, and only while the
 * application is playing. Each button owns one slot in m_boosterButtonType that holds a
 * BoosterType. SetBoosterButton fills these slots in round-robin order and updates the matching
 * button icon. ActivateBooster1, ActivateBooster2 and ActivateBooster3 each read their slot's type
 * and pass it to the launcher.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LevelEditorBoosterPlayerInput : MonoBehaviour
{
    [SerializeField]
    private BoosterLauncher  m_boosterLauncher;

    [SerializeField]
    private List<Sprite>     m_buttonIcons;

    [SerializeField]
    private List<Image>      m_buttonImages;
    int                      buttonIndex;

    /// <summary>
    /// There are three slots, one per button, and a slot that was never set holds the enum's
    /// default value.
    /// </summary>
    BoosterType[]   m_boosterButtonType = new BoosterType[3];

    public void ActivateBooster1()
    {
        ActivateBooster(0);
    }
    public void ActivateBooster2()
    {
        ActivateBooster(1);
    }
    public void ActivateBooster3()
    {
        ActivateBooster(2);
    }

    private void ActivateBooster(int a_boosterButtonIndex)
    {
        if (!Application.isPlaying)  // we can never force a booster activation in editor (because the button press will also start vehicles - only used for booster master editor)
            return;

        BoosterType boosterType = m_boosterButtonType[a_boosterButtonIndex];
        m_boosterLauncher.Activate(boosterType);
    }

    private void SetBoosterButton(BoosterType a_boosterType)
    {
        m_boosterButtonType[buttonIndex ] = a_boosterType;
        SetButtonImage(buttonIndex, a_boosterType);
        // Cycles through 0, 1, 2 and back to 0, so a fourth assignment overwrites slot 0.
        buttonIndex++;
        if (buttonIndex > 2)
            buttonIndex = 0;
    }
    private void SetButtonImage(int buttonIndex, BoosterType a_boosterType)
    {
        // The icon list is indexed by the enum's integer value, so its order must follow
        // BoosterType.
        m_buttonImages[buttonIndex].sprite = m_buttonIcons[(int)a_boosterType];
    }

    void Update()
    {
        
    }
}
