/*
 * ScriptableObject asset describing a family of clips. Its audio, track and sound types decide
 * routing and crossfade handling elsewhere. It keeps per-asset runtime state for a minimum repeat
 * interval and for avoiding the same random clip twice in a row. GetRandom records its pick, and
 * SetLastPlayTime commits it along with the play time once a play succeeds.
 */
using UnityEngine;
using System.Collections.Generic;

[CreateAssetMenu(fileName = "SoundBank", menuName = "Data/Audio")]
[System.Serializable]
public class SoundBank : ScriptableObject {
    [SerializeField]
    private EAudioType m_audioType;

    [SerializeField]
    private ETrackType m_trackType;

    [SerializeField]
    private ESoundType m_soundType;

    [SerializeField]
    private EPriority m_priority;

    [SerializeField]
    private float m_delay;

    [SerializeField]
    private float m_minRepeat;

    [SerializeField]
    public List<AudioClip> m_clips;

    private int m_currentRandomIndex;
    private int m_lastRandomIndex;

    private float m_lastPlayTime;

    private void OnEnable() {
        m_currentRandomIndex = -1;
        m_lastRandomIndex = -1;
        // float.MinValue makes the first CanRepeat call succeed.
        m_lastPlayTime = float.MinValue;
    }

    public EAudioType AudioType {
        get { return m_audioType; }
    }

    public ETrackType TrackType {
        get { return m_trackType; }
    }

    public ESoundType SoundType {
        get { return m_soundType; }
    }

    public EPriority Priority {
        get { return m_priority; }
    }

    public float Delay {
        get { return m_delay; }
    }

    public bool CanRepeat() {
        // Strictly greater: with m_minRepeat 0.2 and a last play at 10.0, a play is allowed only
        // after 10.2 seconds of real time, unaffected by time scale.
        return Time.realtimeSinceStartup > m_lastPlayTime + m_minRepeat;
    }

    public void SetLastPlayTime() {
        m_lastPlayTime = Time.realtimeSinceStartup;
        m_lastRandomIndex = m_currentRandomIndex;
    }

    public AudioClip GetRandom() {
        // A single clip is returned directly without touching the recorded index.
        if (m_clips.Count == 1) {
            return m_clips[0];
        }

        // Draws from one fewer slot and shifts picks at or above the last index up by one, so the
        // last clip is skipped. For example, with 4 clips and last index 2, Range(0, 3) gives 0, 1
        // or 2, and 2 becomes 3.
        int randomFactor = m_clips.Count;
        if (m_lastRandomIndex >= 0) {
            randomFactor--;
        }

        int randomIndex = Random.Range(0, randomFactor);
        if (m_lastRandomIndex >= 0 && randomIndex >= m_lastRandomIndex) {
            randomIndex++;
        }

        AudioClip currentRandomAudioClip = m_clips[randomIndex];
        m_currentRandomIndex = randomIndex;

        return currentRandomAudioClip;
    }

    public AudioClip GetClip(string a_clip) {
        // Returns the first clip whose asset name matches exactly, or null when none does.
        for (int i = 0; i < m_clips.Count; i++) {
            if (m_clips[i].name == a_clip) {
                return m_clips[i];
            }
        }

        return null;
    }
}
