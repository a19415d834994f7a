/*
 * Owns a fixed pool of AudioSource components on its GameObject and hands them out to play clips
 * from SoundBank assets. Each caller gets back a GUID string that later identifies the source for
 * Stop and SetPitch. Hero sounds bypass the pool and share one dedicated source, and a priority
 * check decides whether a new hero sound may interrupt the current one. Track banks go through a
 * crossfade: the new source starts at volume zero, and LateUpdate raises it while lowering the
 * previous music or ambience source, which is stopped once the new one reaches full volume.
 * LateUpdate also returns finished pooled sources to the queue, and the toggle methods pick a
 * mixer snapshot from the stored flags.
 */
using UnityEngine;

using System.Collections.Generic;

public class AudioManager : MonoBehaviour {
    [SerializeField]
    private int m_audioSourcePoolSize = 16;

    [SerializeField]
    private MixLevels m_audioLevelMixer;

    [SerializeField]
    private float m_fadeSpeedTimesSecond = 0.5f;

    [SerializeField]
    private bool m_musicPaused = false;

    [SerializeField]
    private bool m_isTrackLoopByDefault = true;

    private bool m_isSoundActive;
    private bool m_isMusicActive;
    private bool m_isAdvertActive;

    private Queue<AudioSource> m_audioSourceQueue;

    /// <summary>
    /// Maps each ID returned by Play to its pooled source while it plays; hero sources are never
    /// added, so IsPlaying is false for hero IDs.
    /// </summary>
    private Dictionary<string, AudioSource> m_activeAudioSources;

    private AudioSource m_heroAudioSource;

    /// <summary>
    /// Music and ambience each keep a current source and, during a crossfade, an incoming one; the
    /// incoming pair is null when no fade is running.
    /// </summary>
    private AudioSource m_currentMusicSource;
    private string m_currentMusicSourceID;

    private AudioSource m_newMusicSource;
    private string m_newMusicSourceID;

    private AudioSource m_currentAmbienceSource;
    private string m_currentAmbienceSourceID;

    private AudioSource m_newAmbienceSource;
    private string m_newAmbienceSourceID;

    /// <summary>
    /// The bank and ID of the last hero sound, used for the priority check and to recognise hero
    /// IDs in Stop and SetPitch.
    /// </summary>
    private SoundBank m_lastHeroSoundBank;
    private string m_lastHeroSourceID;

    private MessageService m_messageService;

    private void Awake() {
        m_messageService = ServiceLocator.GetService<MessageService>();

        m_audioSourceQueue = new Queue<AudioSource>();
        m_activeAudioSources = new Dictionary<string, AudioSource>();

        // Added before the pool is filled and never queued, so pooled requests can never take the
        // hero source.
        m_heroAudioSource = gameObject.AddComponent<AudioSource>();

        PrePopulatePool();
    }

    /// <summary>
    /// Finished sources are reclaimed before fades advance in the same frame.
    /// </summary>
    private void LateUpdate() {
        UpdateAudioSources();
        UpdateFade();
    }

    public void ToggleMusic(bool a_value) {
        m_isMusicActive = a_value;
        UpdateAudioLevels();
    }

    public void ToggleSoundFX(bool a_value) {
        m_isSoundActive = a_value;
        UpdateAudioLevels();
    }

    public void TogglePause(bool a_value) {
        m_musicPaused = a_value;
        UpdateAudioLevels();
    }

    /// <summary>
    /// Stores the negation of the argument, so passing false sets the advert flag, which mutes
    /// everything.
    /// </summary>
    public void ToggleAdAudioActive(bool a_isActive) {
        m_isAdvertActive = !a_isActive;
        UpdateAudioLevels();
    }

    public bool IsPlaying(string a_guid) {
        return m_activeAudioSources.ContainsKey(a_guid);
    }

    /// <summary>
    /// Track banks loop when m_isTrackLoopByDefault is set; every other bank plays once.
    /// </summary>
    public string Play(SoundBank a_soundBank) {
        AudioClip audioClip = a_soundBank.GetRandom();

        bool isLoopAudio = false;

        if (m_isTrackLoopByDefault && a_soundBank.AudioType == EAudioType.Tracks) {
            isLoopAudio = true;
        }

        return Play(a_soundBank, audioClip, isLoopAudio);
    }

    public string Play(SoundBank a_soundBank, bool a_loopAudio, float a_pitch = 1.0f) {
        AudioClip audioClip = a_soundBank.GetRandom();

        return Play(a_soundBank, audioClip, a_loopAudio, a_pitch);
    }

    public string Play(SoundBank a_soundBank, string a_clip) {
        AudioClip audioClip = a_soundBank.GetClip(a_clip);

        bool isLoopAudio = false;

        if (m_isTrackLoopByDefault && a_soundBank.AudioType == EAudioType.Tracks) {
            isLoopAudio = true;
        }

        return Play(a_soundBank, audioClip, isLoopAudio);
    }

    public string Play(SoundBank a_soundBank, string a_clip, bool a_isAudioLoop) {
        AudioClip audioClip = a_soundBank.GetClip(a_clip);

        return Play(a_soundBank, audioClip, a_isAudioLoop);
    }

    /// <summary>
    /// Returns the new source's ID, or null when the clip is missing, the bank is still inside its
    /// repeat interval, a hero sound of higher or equal priority is playing, or the pool is empty.
    /// </summary>
    public string Play(SoundBank a_soundBank, AudioClip a_audioClip, bool a_loopAudio, float a_pitch = 1.0f) {
        if (a_audioClip == null) {
            Debug.LogError("Audio Clip not found!");
            return null;
        }

        if (a_soundBank.CanRepeat() == false || ShouldPlayHeroSound(a_soundBank) == false) {
            return null;
        }


        bool isAudioSourceNew = false;

        AudioSource newAudioSource;

        if (a_soundBank.AudioType == EAudioType.Tracks) {
            isAudioSourceNew = true;
        }

        // Hero banks always reuse the single hero source, cutting off whatever it was playing once
        // ShouldPlayHeroSound has allowed it.
        newAudioSource = (a_soundBank.SoundType == ESoundType.Hero) ? m_heroAudioSource : GetAudioSource();

        if (newAudioSource != null) {
            newAudioSource.clip = a_audioClip;
            newAudioSource.outputAudioMixerGroup = m_audioLevelMixer.GetMixerGroup(a_soundBank);
            newAudioSource.loop = a_loopAudio;
            newAudioSource.pitch = a_pitch;

            if (a_soundBank.Delay > 0.0f) {
                // The delay in seconds is turned into a sample count using the clip's frequency;
                // for example, 44100 Hz times 0.5 s gives 22050.
                ulong ticksDelay = (ulong)(a_audioClip.frequency * a_soundBank.Delay);
                newAudioSource.Play(ticksDelay);
            }
            else {
                newAudioSource.Play();
            }

            // Recorded only after a successful start, so refused calls neither reset the repeat
            // timer nor commit the last random clip index.
            a_soundBank.SetLastPlayTime();

            string newSourceID = System.Guid.NewGuid().ToString();

            if (a_soundBank.SoundType == ESoundType.Hero) {
                m_lastHeroSoundBank = a_soundBank;
                m_lastHeroSourceID = newSourceID;

                m_messageService.Send("ON_HERO_SOUND_PLAYED");
            }
            else {
                // A fresh GUID per call keeps Add from meeting a duplicate key.
                m_activeAudioSources.Add(newSourceID, newAudioSource);
            }

            if (isAudioSourceNew) {
                // GetAudioSource started the track at volume 1; FadeInAudio sets it to zero in
                // this same call, before LateUpdate begins raising it.
                FadeInAudio(a_soundBank, newAudioSource, newSourceID);
            }

            return newSourceID;
        }

        return null;
    }

    public void Stop(string a_guid) {
        if (a_guid == null) {
            return;
        }

        // Stopping the hero source leaves m_lastHeroSourceID set, so an old hero ID keeps matching
        // until another hero sound plays.
        if (a_guid == m_lastHeroSourceID) {
            m_heroAudioSource.Stop();
        }
        else if (m_activeAudioSources.ContainsKey(a_guid)) {
            AudioSource audioSource = m_activeAudioSources[a_guid];

            if (audioSource == null) {
                return;
            }

            // Disabled and re-queued so GetAudioSource can hand it out again; removing the key
            // makes later calls with the same ID do nothing.
            audioSource.Stop();
            audioSource.enabled = false;

            m_audioSourceQueue.Enqueue(audioSource);

            m_activeAudioSources.Remove(a_guid);
        }
    }

    public void SetPitch(float a_pitch, string a_guid) {
        if (a_guid == null) {
            return;
        }

        if (a_guid == m_lastHeroSourceID) {
            m_heroAudioSource.pitch = a_pitch;
        }
        else if (m_activeAudioSources.ContainsKey(a_guid)) {
            AudioSource audioSource = m_activeAudioSources[a_guid];

            if (audioSource == null) {
                return;
            }

            audioSource.pitch = a_pitch;
        }
    }

    public void StopAll() {
        // Stops every AudioSource on this GameObject, including the hero source, without returning
        // anything to the pool; the next LateUpdate sees the pooled ones not playing and reclaims
        // them through Stop.
        AudioSource[] audioSources = GetComponents<AudioSource>();

        foreach (AudioSource audioSource in audioSources) {
            audioSource.Stop();
        }
    }

    private void UpdateAudioSources() {
        // Keys are copied first because Stop removes entries, and removing from a dictionary while
        // enumerating it throws.
        List<string> keys = new List<string>(m_activeAudioSources.Keys);

        foreach (string key in keys) {
            if (m_activeAudioSources.ContainsKey(key)) {
                AudioSource audioSource = m_activeAudioSources[key];

                if (audioSource.isPlaying == false) {
                    Stop(key);
                }
            }
        }
    }

    private void UpdateFade() {
        if (m_newAmbienceSource != null) {
            // Each frame adds speed times deltaTime, e.g. 0.5 * 0.02 = 0.01 at 50 fps, and takes
            // the same amount from the outgoing source.
            m_newAmbienceSource.volume += m_fadeSpeedTimesSecond * Time.deltaTime;

            if (m_currentAmbienceSource != null) {
                m_currentAmbienceSource.volume -= m_fadeSpeedTimesSecond * Time.deltaTime;
            }

            // Once the incoming track reaches full volume, the outgoing one is stopped and
            // returned to the pool, and the incoming pair becomes current.
            if (m_newAmbienceSource.volume >= 1) {
                if (string.IsNullOrEmpty(m_currentAmbienceSourceID) == false) {
                    Stop(m_currentAmbienceSourceID);
                }

                m_currentAmbienceSourceID = m_newAmbienceSourceID;
                m_currentAmbienceSource = m_newAmbienceSource;

                m_newAmbienceSource = null;
                m_newAmbienceSourceID = null;
            }
        }

        if (m_newMusicSource != null) {
            m_newMusicSource.volume += m_fadeSpeedTimesSecond * Time.deltaTime;

            if (m_currentMusicSource != null) {
                m_currentMusicSource.volume -= m_fadeSpeedTimesSecond * Time.deltaTime;
            }

            if (m_newMusicSource.volume >= 1) {
                if (string.IsNullOrEmpty(m_currentMusicSourceID) == false) {
                    Stop(m_currentMusicSourceID);
                }

                m_currentMusicSourceID = m_newMusicSourceID;
                m_currentMusicSource = m_newMusicSource;

                m_newMusicSource = null;
                m_newMusicSourceID = null;
            }
        }
    }

    private void UpdateAudioLevels() {
        // Checked in order, so the advert flag wins over everything. A true sound or music flag
        // selects a mute snapshot, and the pause snapshot applies only when both of those flags
        // are false.
        if (m_isAdvertActive) {
            m_audioLevelMixer.MuteAll();
        }
        else if (m_isSoundActive && m_isMusicActive) {
            m_audioLevelMixer.MuteAll();
        }
        else if (m_isSoundActive) {
            m_audioLevelMixer.MuteSfx();
        }
        else if (m_isMusicActive) {
            m_audioLevelMixer.MuteMusic();
        }
        else if (m_musicPaused) {
            m_audioLevelMixer.PauseLevels();
        }
        else {
            m_audioLevelMixer.DefaultLevels();
        }
    }

    private void PrePopulatePool() {
        for (int i = 0; i < m_audioSourcePoolSize - 1; i++) {
            AudioSource newAudioSource = gameObject.AddComponent<AudioSource>();

            m_audioSourceQueue.Enqueue(newAudioSource);

            newAudioSource.enabled = false;
        }
    }

    private AudioSource GetAudioSource() {
        if (m_audioSourceQueue.Count > 0) {
            AudioSource newAudioSource = m_audioSourceQueue.Dequeue();

            newAudioSource.enabled = true;
            newAudioSource.volume = 1;

            return newAudioSource;
        }

        // Returns null when every pooled source is in use; Play then returns null without playing.
        Debug.LogError("All pooled AudioSources in use. Consider incrementing pool size.");

        return null;
    }

    private void FadeInAudio(SoundBank a_soundBank, AudioSource a_newMusicSource, string a_id) {
        if (a_soundBank.TrackType == ETrackType.Music) {
            // A track still fading in is stopped and reclaimed before the newer one takes its
            // slot; the current track keeps fading out against the newer one.
            if (string.IsNullOrEmpty(m_newMusicSourceID) == false) {
                Debug.LogWarning("New music requested before previous music request completed its fade in.");
                Stop(m_newMusicSourceID);
            }

            m_newMusicSourceID = a_id;
            m_newMusicSource = a_newMusicSource;
            m_newMusicSource.volume = 0;
        }
        else if (a_soundBank.TrackType == ETrackType.Ambience) {
            if (string.IsNullOrEmpty(m_newAmbienceSourceID) == false) {
                Debug.LogWarning("New ambience track requested before previous ambience request completed its fade in.");
                Stop(m_newAmbienceSourceID);
            }

            m_newAmbienceSourceID = a_id;
            // Track banks whose TrackType is neither Music nor Ambience fall through both branches
            // and keep playing at full volume with no crossfade.
            m_newAmbienceSource = a_newMusicSource;
            m_newAmbienceSource.volume = 0;
        }
    }

    private bool ShouldPlayHeroSound(SoundBank a_soundBank) {
        // Refuses only when the new bank is a hero bank, the hero source is still playing, and the
        // last hero bank's priority is at least the new one's. Equal priority does not interrupt,
        // and non-hero banks always pass.
        if (m_lastHeroSoundBank != null
            && a_soundBank.SoundType == ESoundType.Hero
            && m_heroAudioSource.isPlaying
            && m_lastHeroSoundBank.Priority >= a_soundBank.Priority) {

            return false;
        }

        return true;
    }
}
