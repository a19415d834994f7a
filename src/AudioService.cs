/*
 * Scene component that forwards every audio call to an AudioManager assigned in the inspector, and
 * registers itself with ServiceLocator in Awake so other code can fetch it by type. Each Play
 * overload returns the id string that AudioManager hands back, and that id is what Stop, SetPitch
 * and IsPlaying take to address one playing sound. The toggles and StopAll pass their arguments
 * through unchanged.
 */
using UnityEngine;

public class AudioService : MonoBehaviour
{
    public AudioManager AudioManager 
    {
        get { return m_audioManager; }
    }

    [SerializeField]
    private AudioManager m_audioManager;

    #region api

    public string Play(SoundBank a_soundBank)
    {
        var temp_id = AudioManager.Play(a_soundBank);
        return temp_id;
    }

    public string Play(SoundBank a_soundBank, bool a_loopAudio, float a_pitch = 1.0f)
    {
        var temp_id = AudioManager.Play(a_soundBank, a_loopAudio, a_pitch);
        return temp_id;
    }

    public string Play(SoundBank a_soundBank, string a_clipName)
    {
        var temp_id = AudioManager.Play(a_soundBank, a_clipName);
        return temp_id;
    }

    public string Play(SoundBank a_soundBank, string a_clipName, bool a_loopAudio)
    {
        var temp_id = AudioManager.Play(a_soundBank, a_clipName, a_loopAudio);
        return temp_id;
    }

    public void Stop(string a_id)
    {
        AudioManager.Stop(a_id);
    }

    public void SetPitch(float a_pitch, string a_id)
    {
        AudioManager.SetPitch(a_pitch, a_id);
    }

    public bool IsPlaying(string a_id)
    {
        return AudioManager.IsPlaying(a_id);
    }

    public void StopAll()
    {
        AudioManager.StopAll();
    }

    public void ToggleMusic(bool a_value)
    {
        AudioManager.ToggleMusic(a_value);
    }

    public void ToggleSoundFX(bool a_value)
    {
        AudioManager.ToggleSoundFX(a_value);
    }

    public void TogglePause(bool a_value)
    {
        AudioManager.TogglePause(a_value);
    }
    public void ToggleAdAudioActive(bool a_isActive)
    {
        AudioManager.ToggleAdAudioActive(a_isActive);
    }

    #endregion

    #region lifecycle

    private void Awake()
    {
        // The key is GetType(), so callers must look it up by this exact class, and a second
        // AudioService reaching Awake makes the dictionary Add in ServiceLocator throw.
        ServiceLocator.AddService(GetType(), this);
    }

    #endregion
}
