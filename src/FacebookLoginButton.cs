/*
 * Keeps a UI button in line with the login state that FacebookManager reports. On Start and on
 * every OnEnable it hides the button when already logged in and shows it as a login button
 * otherwise. The manager's login success, logout success and login failure events then switch it
 * between hidden and login mode. Each switch removes and then re-adds the three event handlers, so
 * each stays subscribed once.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class FacebookLoginButton : MonoBehaviour
{
    Button m_button;
    [SerializeField] TMPro.TextMeshProUGUI m_ButtonText;
    [SerializeField] I2.Loc.LocalizedString m_LoginTerm;
    [SerializeField] I2.Loc.LocalizedString m_LogoutTerm;

    private void Awake()
    {
        m_button = GetComponent<Button>();
    }

    void Start()
    {
        Setup();
    }

    private void OnEnable()
    {
        Setup();
    }

    private void OnDisable()
    {
        RemoveListeners();
    }
    private void OnDestroy()
    {
        RemoveListeners();
    }

    /// <summary>
    /// Runs from both Start and OnEnable, so the button re-reads the manager state each time it is
    /// shown; with no manager instance it stays hidden and an error is logged.
    /// </summary>
    void Setup()
    {
        if(FacebookManager.Instance != null)
        {
            if (FacebookManager.Instance.IsLoggedIn)
                DisableButton();
            else
                SetToLoginButton();
        }
        else
        {
            DisableButton();
            Debug.LogError("Facebook Manager was not initalized prior to button Start");
        }
    }

    void SetToLoginButton()
    {
        m_ButtonText.text = m_LoginTerm;
        // EnableButton clears onClick first, so this login action replaces any earlier logout
        // action rather than running alongside it.
        EnableButton(() => FacebookLogin());
    }
    void SetToLogoutButton()
    {
        m_ButtonText.text = m_LogoutTerm;
        EnableButton(() => FacebookLogout());
    }

    void OnLogoutSuccess(string a_response)
    {
        SetToLoginButton();
    }
    void OnLoginFail(string a_response)
    {
        SetToLoginButton();
    }
    void OnLoginSuccess(string a_response)
    {
        DisableButton();
    }

    /// <summary>
    /// Deactivating the object triggers OnDisable, which removes the manager listeners; they are
    /// added again so a logout while hidden shows the login button. OnDestroy releases them.
    /// </summary>
    void DisableButton()
    {
        gameObject.SetActive(false);
        m_button.interactable = false;
        m_button.onClick.RemoveAllListeners();
        RemoveListeners();
        AddListeners();
    }
    void EnableButton(UnityEngine.Events.UnityAction a_listener)
    {
        gameObject.SetActive(true);
        m_button.interactable = true;
        m_button.onClick.RemoveAllListeners();
        m_button.onClick.AddListener(a_listener);
        // Removing before adding keeps a manager event from holding the same handler twice, which
        // would run it twice per event.
        RemoveListeners();
        AddListeners();
    }

    void FacebookLogin()
    {
        FacebookManager.Instance.Login();
    }
    void FacebookLogout()
    {
        FacebookManager.Instance.LogOut();
    }

    void AddListeners()
    {
        FacebookManager.OnLoginSuccess += OnLoginSuccess;
        FacebookManager.OnLogoutSuccess += OnLogoutSuccess;
        FacebookManager.OnLoginFail += OnLoginFail;
    }
    void RemoveListeners()
    {
        FacebookManager.OnLoginSuccess -= OnLoginSuccess;
        FacebookManager.OnLogoutSuccess -= OnLogoutSuccess;
        FacebookManager.OnLoginFail -= OnLoginFail;
    }
}
