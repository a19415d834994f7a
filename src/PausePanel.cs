/*
 * Pause menu view that turns button presses and toggle changes into events for its owner. The
 * music and sound toggles are listened to only while the panel is enabled. ToggleMusic and
 * ToggleSfx set the toggles' state from outside. ToggleButtons shows or hides the home and retry
 * buttons together.
 */
using System;
using UnityEngine;

public class PausePanel : MonoBehaviour
{
    [SerializeField]
    private GameObject m_homeButton;

    [SerializeField]
    private GameObject m_retryButton;

    [SerializeField]
    private CustomToggle m_sfxToggle;

    [SerializeField]
    private CustomToggle m_musicToggle;

    public event Action ResumePressed;

    public event Action HomePressed;

    public event Action RetryPressed;

    public event Action<bool> MusicTogglePressed;

    public event Action<bool> SFXTogglePressed;

    /// <summary>
    /// Subscribing here and unsubscribing in OnDisable keeps handlers from being added twice when
    /// the panel is shown again.
    /// </summary>
    private void OnEnable()
    {
        m_musicToggle.ValueChanged += OnMusicToggle;
        m_sfxToggle.ValueChanged += OnSFXToggle;
    }

    private void OnDisable()
    {
        m_musicToggle.ValueChanged -= OnMusicToggle;
        m_sfxToggle.ValueChanged -= OnSFXToggle;
    }

    /// <summary>
    /// Home and retry always share one visibility.
    /// </summary>
    public void ToggleButtons(bool isActive)
    {
        m_homeButton.SetActive(isActive);
        m_retryButton.SetActive(isActive);
    }

    public void OnResume()
    {
        if (ResumePressed != null)
        {
            ResumePressed();
        }
    }

    public void OnHome()
    {
        if (HomePressed != null)
        {
            HomePressed();
        }
    }

    public void OnRetry()
    {
        if (RetryPressed != null)
        {
            RetryPressed();
        }
    }

    /// <summary>
    /// Forwards the toggle's new value unchanged, so true means the toggle is now on.
    /// </summary>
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
}
