/*
 * Plays one of its configured SoundBank assets by index through the located AudioService and
 * remembers the ID each play returned, so the same index can later be stopped or re-pitched. Each
 * index slot holds only the most recent ID, and disabling the component stops every remembered
 * sound.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class AudioPlayer : MonoBehaviour {
    [SerializeField]
    private List<SoundBank> m_soundBanks;

    private AudioService m_audioService;

    private List<string> m_ids;

    private void Awake() {
        // In the LevelEditor scene, or when no audio service is found, the service field stays
        // null and every public method and OnDisable do nothing.
        if (SceneManager.GetActiveScene().name == "LevelEditor") {
            return;
        }

        m_audioService = ServiceLocator.GetService<AudioService>();

        if (m_audioService == null) {
            return;
        }

        // One null slot per bank, so m_ids indexes line up with m_soundBanks until a play fills
        // them.
        m_ids = new List<string>(m_soundBanks.Count);
        for (int i = 0; i < m_soundBanks.Count; i++) {
            m_ids.Add(null);
        }
    }

    public void Play(int a_index = 0) {
        if (m_audioService == null) {
            return;
        }

        // Overwrites the slot, so an earlier sound from this index can no longer be stopped
        // through this player.
        m_ids[a_index] = m_audioService.Play(m_soundBanks[a_index]);
    }

    public void Play(bool a_loopAudio, int a_index = 0, float a_pitch = 1.0f) {
        if (m_audioService == null) {
            return;
        }

        m_ids[a_index] = m_audioService.Play(m_soundBanks[a_index], a_loopAudio, a_pitch);
    }

    public void Play(string a_clipName, int a_index = 0) {
        if (m_audioService == null) {
            return;
        }

        m_ids[a_index] = m_audioService.Play(m_soundBanks[a_index], a_clipName);
    }

    public void Play(string a_clipName, bool a_loopAudio, int a_index = 0) {
        if (m_audioService == null) {
            return;
        }

        m_ids[a_index] = m_audioService.Play(m_soundBanks[a_index], a_clipName, a_loopAudio);
    }

    public void Stop(int a_index = 0) {
        if (m_audioService == null) {
            return;
        }

        m_audioService.Stop(m_ids[a_index]);
    }

    public void SetPitch(float a_pitch, int a_index = 0) {
        if (m_audioService == null) {
            return;
        }

        m_audioService.SetPitch(a_pitch, m_ids[a_index]);
    }

    private void OnDisable() {
        for (int i = 0; i < m_soundBanks.Count; i++) {
            Stop(i);
        }
    }
}
