/*
 * Wraps an AudioMixer and its snapshots: the mute, pause and default methods each blend to one
 * snapshot over one second, and GetMixerGroup picks the output group for a SoundBank. Sound banks
 * are routed by their SoundType and track banks by their TrackType, each mapped to a group name
 * that is looked up in the master mixer as a subpath.
 */
using UnityEngine;
using UnityEngine.Audio;

public class MixLevels : MonoBehaviour {
    [SerializeField]
    private AudioMixer m_masterMixer;

    [SerializeField]
    private AudioMixerSnapshot m_defaultSnapshot;

    [SerializeField]
    private AudioMixerSnapshot m_muteSfxSnapshot;

    [SerializeField]
    private AudioMixerSnapshot m_muteMusicSnapshot;

    [SerializeField]
    private AudioMixerSnapshot m_muteAllSnapshot;

    [SerializeField]
    private AudioMixerSnapshot m_pauseSnapshot;

    private static string MUSIC = "Music";
    private static string AMBIENCE = "Ambience";
    private static string HERO = "Hero";
    private static string SECONDARY = "Secondary";
    private static string INTERFACE = "Interface";

    /// <summary>
    /// Blend time, in seconds, for every snapshot change.
    /// </summary>
    private float transitionInSeconds = 1f;

    private void Start() {
        GetMixerGroups(MUSIC);
    }

    public void MuteSfx() {
        m_muteSfxSnapshot.TransitionTo(transitionInSeconds);
    }

    public void MuteMusic() {
        m_muteMusicSnapshot.TransitionTo(transitionInSeconds);
    }

    public void MuteAll() {
        m_muteAllSnapshot.TransitionTo(transitionInSeconds);
    }

    public void PauseLevels() {
        m_pauseSnapshot.TransitionTo(transitionInSeconds);
    }

    public void DefaultLevels() {
        m_defaultSnapshot.TransitionTo(transitionInSeconds);
    }

    /// <summary>
    /// Used to get the correct mixer group for a sound bank.
    /// </summary>
    /// <returns>Correct mixer group for the sound bank.</returns>
    public AudioMixerGroup GetMixerGroup(SoundBank a_soundBank) {
        // Returns null when the AudioType is neither Sounds nor Tracks; the helpers also return
        // null, after logging an error, when the sound or track type is None or unmapped.
        if (a_soundBank.AudioType == EAudioType.Sounds) {
            return GetMixerFromSoundType(a_soundBank.SoundType);
        }
        else if (a_soundBank.AudioType == EAudioType.Tracks) {
            return GetMixerFromTrackType(a_soundBank.TrackType);
        }

        return null;
    }

    private AudioMixerGroup GetMixerFromSoundType(ESoundType a_soundType) {
        AudioMixerGroup mixerGroup = null;

        switch (a_soundType) {
            case ESoundType.Hero:
                // Takes the first matching group; if the mixer has no matching group, indexing the
                // empty array throws.
                mixerGroup = GetMixerGroups(HERO)[0];
                break;
            case ESoundType.Interface:
                mixerGroup = GetMixerGroups(INTERFACE)[0];
                break;
            case ESoundType.Secondary:
                mixerGroup = GetMixerGroups(SECONDARY)[0];
                break;
            case ESoundType.None:
                Debug.LogError("Audio type is 'Sounds' but no sound type is specified");
                break;
            default:
                Debug.LogError("Audio type is 'Sounds' but no sound type is specified");
                break;
        }

        return mixerGroup;
    }

    private AudioMixerGroup GetMixerFromTrackType(ETrackType a_trackType) {
        AudioMixerGroup mixerGroup = null;

        switch (a_trackType) {
            case ETrackType.Ambience:
                mixerGroup = GetMixerGroups(AMBIENCE)[0];
                break;
            case ETrackType.Music:
                mixerGroup = GetMixerGroups(MUSIC)[0];
                break;
            case ETrackType.None:
                Debug.LogError("Audio type is 'Track' but no track type is specified");
                break;
            default:
                Debug.LogError("Audio type is 'Track' but no track type is specified");
                break;
        }

        return mixerGroup;
    }

    private AudioMixerGroup[] GetMixerGroups(string a_subpath) {
        // The subpath search can return several groups, which is why callers pick index 0.
        AudioMixerGroup[] mixerGroup = m_masterMixer.FindMatchingGroups(a_subpath);

        return mixerGroup;
    }
}
