/*
 * Settings screen with a language picker. SettingsPanel forwards button presses and toggle changes
 * as events and switches between the main settings view and the language list, so only one shows.
 * Awake keeps only the enabled languages and maps each to a flag sprite by name. PopulateLanguages
 * then builds one LanguageDisplay row per language, once. Each row keeps its language data and a
 * reference back to the panel. Clicking a row calls OnLanguageSelect, which moves the tick,
 * switches the current language, updates the selected flag and logs an analytics event.
 */
using I2.Loc;
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One row in the language list. It can only report a click after Populate has given it the panel.
/// </summary>
public class LanguageDisplay : MonoBehaviour
{
    [SerializeField]
    private TextMeshProUGUI m_languageText;

    [SerializeField]
    private Image m_flagImage;

    [SerializeField]
    private GameObject m_selectedTickObject;

    /// <summary>
    /// Read by the panel when the row is clicked, to get the language name to switch to.
    /// </summary>
    public LanguageData m_languageData;

    private SettingsPanel m_settingsPanel;

    /// <summary>
    /// Exposed so the panel can copy this row's flag into its selected-flag image.
    /// </summary>
    public Image FlagImage
    {
        get
        {
            return m_flagImage;
        }
    }

    public void Populate(LanguageUIDataItem a_languageItem, SettingsPanel a_settingsPanel)
    {
        m_languageText.text = a_languageItem.m_languageName;
        m_flagImage.sprite = a_languageItem.m_languageFlag;
        m_languageData = a_languageItem.m_languageData;
        m_settingsPanel = a_settingsPanel;
    }

    public void Select()
    {
        m_selectedTickObject.SetActive(true);
    }

    public void Deselect()
    {
        m_selectedTickObject.SetActive(false);
    }

    public void OnClick()
    {
        // Throws if Populate has not run, since the panel reference is still null.
        m_settingsPanel.OnLanguageSelect(this);
    }
}

public class SettingsPanel : MonoBehaviour
{
    [SerializeField]
    private GameObject m_settingsContainerStateObject;

    [SerializeField]
    private CustomToggle m_sfxToggle;

    [SerializeField]
    private CustomToggle m_musicToggle;

    [SerializeField]
    private GameObject m_restorePurchaseButton;

    [SerializeField]
    private GameObject m_androidLogInOutButton;

    [SerializeField]
    private TextMeshProUGUI m_facebookButtonText;

    [SerializeField]
    private GameObject m_facebookButton;

    [SerializeField]
    private TextMeshProUGUI m_androidButtonText;

    [Header("Language References")]
    [SerializeField]
    private GameObject m_languageContainerStateObject;

    [SerializeField]
    private LanguageDisplay m_languageDisplayPrefab;

    [SerializeField]
    private Transform m_languageContent;

    [SerializeField]
    private LanguageSource m_languageSource;

    [SerializeField]
    private Image m_selectedFlag;

    /// <summary>
    /// Set only by PopulateLanguages, for the row matching the current language, and by
    /// OnLanguageSelect, which assumes it is already set.
    /// </summary>
    private LanguageDisplay m_selectedLanguageDisplay;

    [SerializeField]
    private List<FlagData> m_flags;

    /// <summary>
    /// Enabled languages only, filled in Awake, in the language source's order.
    /// </summary>
    private List<LanguageData> m_languageData;

    /// <summary>
    /// Flag for each enabled language, or null where no FlagData name matches.
    /// </summary>
    private Dictionary<LanguageData, Sprite> m_languageSourceFlag = new Dictionary<LanguageData, Sprite>();

    /// <summary>
    /// Non-empty once PopulateLanguages has run, which makes later calls return early.
    /// </summary>
    private List<LanguageDisplay> m_languageDisplays = new List<LanguageDisplay>();

    public event Action FAQPressed;

    public event Action EmailSupportPressed;

    public event Action PrivacyPolicyPressed;

    public event Action RestorePurchasesPressed;

    public event Action MoreGamesPressed;

    public event Action<bool> MusicTogglePressed;

    public event Action<bool> SFXTogglePressed;

    public event Action FacebookLoginPressed;

    public event Action AndroidLoginPressed;

    public event Action EmailSubscribePressed;

    public event Action FacebookLikeBeanPressed;

    public event Action FacebookLikeDalmeTorPressed;

    public event Action TwitterFollowPressed;

    public event Action NewsletterSignupPressed;

    private void Awake()
    {
        // Trimming must come first because the flag setup walks the trimmed list.
        TrimLanguageList();
        SetUpLanguageFlags();
    }

    private void OnEnable()
    {
        // Each time the panel opens, it shows the main settings view rather than the language
        // list.
        SwitchLangaugeContainerState(ComponentState.OFF);
        m_musicToggle.ValueChanged += OnMusicToggle;
        m_sfxToggle.ValueChanged += OnSFXToggle;
    }

    private void OnDisable()
    {
        m_musicToggle.ValueChanged -= OnMusicToggle;
        m_sfxToggle.ValueChanged -= OnSFXToggle;
    }

    public void OnFAQ()
    {
        if (FAQPressed != null)
        {
            FAQPressed();
        }
    }

    public void OnEmailSupport()
    {
        if (EmailSupportPressed != null)
        {
            EmailSupportPressed();
        }
    }

    public void OnPrivacyPolicy()
    {
        if (PrivacyPolicyPressed != null)
        {
            PrivacyPolicyPressed();
        }
    }

    public void OnRestorePurchases()
    {
        if (RestorePurchasesPressed != null)
        {
            RestorePurchasesPressed();
        }
    }

    public void OnMoreGames()
    {
        if (MoreGamesPressed != null)
        {
            MoreGamesPressed();
        }
    }

    public void OnMusicToggle(bool a_isActive)
    {
        if (MusicTogglePressed != null)
        {
            MusicTogglePressed(a_isActive);
        }
    }

    public void OnSFXToggle(bool a_isActive)
    {
        if (SFXTogglePressed != null)
        {
            SFXTogglePressed(a_isActive);
        }
    }

    public void ToggleMusic(bool a_isActive)
    {
        m_musicToggle.State = a_isActive;
    }

    public void ToggleSfx(bool a_isActive)
    {
        m_sfxToggle.State = a_isActive;
    }

    private void TrimLanguageList()
    {
        // Disabled languages are left out of both the flag map and the list rows.
        m_languageData = m_languageSource.mLanguages.Where(x => x.IsEnabled()).ToList();
    }

    private void SetUpLanguageFlags()
    {
        foreach (var language in m_languageData)
        {
            Sprite flagSprite = null;
            // Linear search by exact name. The first matching entry wins and later duplicates are
            // ignored.
            foreach (var flag in m_flags)
            {
                if (language.Name == flag.Name)
                {
                    flagSprite = flag.Sprite;
                    break;
                }
            }
            // Dictionary.Add throws if the same LanguageData object appears twice in the enabled
            // list.
            m_languageSourceFlag.Add(language, flagSprite);
        }
    }

    public void PopulateLanguages()
    {
        // Rows are built once. Later calls keep the existing rows, including names translated when
        // they were built.
        if (m_languageDisplays.Count > 0)
        {
            return;
        }

        // Remembered so the player's language can be restored after the loop.
        string originalLanguage = LocalizationManager.CurrentLanguage;
        for (int i = 0; i < m_languageData.Count; i++)
        {
            // Each language is made current briefly so its name term is translated into that
            // language itself.
            LocalizationManager.CurrentLanguage = m_languageData[i].Name;
            LanguageDisplay go = Instantiate(m_languageDisplayPrefab, m_languageContent);
            LanguageUIDataItem languageUIDataItem = new LanguageUIDataItem
            {
                m_languageName = ScriptLocalization.Get(m_languageData[i].Name),
                m_languageFlag = m_languageSourceFlag[m_languageData[i]],
                m_languageData = m_languageData[i]
            };

            m_languageDisplays.Add(go);
            go.Populate(languageUIDataItem, this);

            // The row matching the language that was current before the loop gets the tick and
            // becomes the selected row. Every other row is unticked.
            if (originalLanguage == m_languageData[i].Name)
            {
                go.Select();
                m_selectedFlag.sprite = go.FlagImage.sprite;
                m_selectedLanguageDisplay = go;
            }
            else
            {
                go.Deselect();
            }
        }
        // Restores the player's language, so building the list leaves the current language
        // unchanged.
        LocalizationManager.CurrentLanguage = originalLanguage;
    }

    public void OnLanguage()
    {
        SwitchLangaugeContainerState(ComponentState.ON);
    }

    public void OnLanguageClose()
    {
        SwitchLangaugeContainerState(ComponentState.OFF);
    }

    /// <summary>
    /// ON shows only the language list. Any other value shows only the main settings view.
    /// </summary>
    private void SwitchLangaugeContainerState(ComponentState a_languageContianer)
    {
        if (a_languageContianer == ComponentState.ON)
        {
            m_settingsContainerStateObject.SetActive(false);
            m_languageContainerStateObject.SetActive(true);
        }
        else
        {
            m_settingsContainerStateObject.SetActive(true);
            m_languageContainerStateObject.SetActive(false);
        }
    }

    public void OnLanguageSelect(LanguageDisplay a_languageDisplay)
    {
        // Throws if no row was selected during PopulateLanguages, for example when the current
        // language is not among the enabled ones.
        m_selectedLanguageDisplay.Deselect();
        LocalizationManager.CurrentLanguage = a_languageDisplay.m_languageData.Name;
        m_selectedLanguageDisplay = a_languageDisplay;
        m_selectedLanguageDisplay.Select();

        var eventParams = new Dictionary<string, object>();
        // Reads the language back from the localization manager after it was set above, so the
        // logged value is the new one.
        eventParams.Add("language_selection", LocalizationManager.CurrentLanguage);
        // The operating system language reported by Unity is logged beside the chosen one.
        eventParams.Add("device_language", Application.systemLanguage);
        m_selectedFlag.sprite = a_languageDisplay.FlagImage.sprite;
        AnalyticsHelper.Instance.LogEvent(AnalyticsHelper.EventName.LANGUAGE_CHANGE, eventParams);
    }
 
    public void OnFacebookLogin()
    {
        if (FacebookLoginPressed != null)
        {
            FacebookLoginPressed();
        }
    }

    public void OnAndroidLogin()
    {
        if (AndroidLoginPressed != null)
        {
            AndroidLoginPressed();
        }
    }

    public void OnEmailSubscribe()
    {
        if (EmailSubscribePressed != null)
        {
            EmailSubscribePressed();
        }
    }

    public void OnFacebookLikeBean()
    {
        if (FacebookLikeBeanPressed != null)
        {
            FacebookLikeBeanPressed();
        }
    }

    public void OnFacebookLikeDalmeTor()
    {
        if (FacebookLikeDalmeTorPressed != null)
        {
            FacebookLikeDalmeTorPressed();
        }
    }

    public void OnTwitterFollowDalmeTor()
    {
        if (TwitterFollowPressed != null)
        {
            TwitterFollowPressed();
        }
    }

    public void OnNewsletterSignup()
    {
        if (NewsletterSignupPressed != null)
        {
            NewsletterSignupPressed();
        }
    }

    public void PopulateFacebookButtonText(string a_text)
    {
        m_facebookButtonText.text = a_text;
    }

    public void PopulateAndroidButtonText(string a_text)
    {
        m_androidButtonText.text = a_text;
    }

    public void SetFacebookButtonState(bool state)
    {
        m_facebookButton.SetActive(state);
    }

    /// <summary>
    /// Only one button is hidden: Android hides restore purchases, and other platforms hide the
    /// Android sign-in button. Neither is shown again here.
    /// </summary>
    public void ToggleAndroid(bool a_isAndroid)
    {
        if(a_isAndroid)
        {
            m_restorePurchaseButton.SetActive(false);
        }
        else
        {
            m_androidLogInOutButton.SetActive(false);
        }
    }
    /// <summary>
    /// Inspector-edited pair that matches a language name to its flag sprite.
    /// </summary>
    [Serializable]
    public class FlagData
    {
        public string Name;
        public Sprite Sprite;
    }
}
