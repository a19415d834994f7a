/*
 * Plain data for one language choice: a display name, a flag sprite and the localisation library's
 * language data.
 */
using UnityEngine;

public class LanguageUIDataItem
{
  public string m_languageName;
  public Sprite m_languageFlag;
  public I2.Loc.LanguageData m_languageData;
}
