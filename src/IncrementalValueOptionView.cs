/*
 * One option row with plus and minus buttons, a title and a value label. ChangeSetting only
 * forwards the direction to SettingChanged listeners; the listening group keeps and shows the
 * value.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class IncrementalValueOptionView : MonoBehaviour
{
  public enum OptionType
  {
    ENGINE = 0,
    SUSPENSION,
    GRIP,
    HANDLING
  }

  public OptionType Type;

  public Button PlusButton;
  public Button MinusButton;
  public Text Title;
  public Text Value;

  public event Action<IncrementalValueOptionView, bool> SettingChanged;

  /// <summary>
  /// a_isPositive true asks for an increase of one and false for a decrease; nothing happens if no
  /// listener is attached.
  /// </summary>
  public void ChangeSetting(bool a_isPositive)
  {
    if (SettingChanged != null)
    {
      SettingChanged(this, a_isPositive);
    }
  }
}
