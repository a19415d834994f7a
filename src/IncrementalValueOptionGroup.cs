/*
 * Keeps one integer per option type for a set of option views, each starting at MinValue. When a
 * view reports a plus or minus press, the value steps by one, wrapping between MinValue and
 * MaxValue. The new value is written to the view's label and raised through OptionChanged.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class IncrementalValueOptionGroup : MonoBehaviour
{
  [Header("Settings")]
  public int MinValue;
  public int MaxValue;
  public List<IncrementalValueOptionView> OptionsViews;

  private Dictionary<IncrementalValueOptionView.OptionType, int> m_optionsViewValues;

  public event Action<IncrementalValueOptionView.OptionType, int> OptionChanged;

  private void Awake()
  {
    m_optionsViewValues = new Dictionary<IncrementalValueOptionView.OptionType, int>();
    foreach (var optionView in OptionsViews)
    {
      // Dictionary.Add throws ArgumentException if two views share a Type.
      m_optionsViewValues.Add(optionView.Type, MinValue);
      optionView.Value.text = MinValue.ToString();
      optionView.SettingChanged += OptionChangedHandler;
    }
  }

  private void OptionChangedHandler(IncrementalValueOptionView a_view, bool a_isPositive)
  {
    var val = m_optionsViewValues[a_view.Type];
    val = a_isPositive ? val + 1 : val - 1;

    // The value wraps around. With Min 0 and Max 5, minus at 0 gives −1 and becomes 5; plus at 5
    // gives 6 and becomes 0.
    if (val < MinValue)
    {
      val = MaxValue;
    }

    if (val > MaxValue)
    {
      val = MinValue;
    }

    m_optionsViewValues[a_view.Type] = val;
    a_view.Value.text = val.ToString();
    if (OptionChanged != null)
    {
      OptionChanged(a_view.Type, val);
    }
  }
}
