/*
 * Plays sound banks through the AudioService in response to named MessageService messages and to
 * GameStateMachine state changes, and keeps mute settings in step with saved player data. Services
 * are fetched and message handlers registered in Awake, and Start then applies the saved mute
 * flags, so the services must be registered before this component wakes. Game states choose the
 * music: at countdown the active work order's environment picks the gameplay track. Menu states
 * reuse one stored menu track ID so that the menu music is not restarted on every menu change.
 */
using UnityEngine;

/// <summary>
/// Handles audio playback for everything
/// </summary>
public class AudioCoordinator : MonoBehaviour
{
    [SerializeField] private GameStateMachine m_gameStateMachine;
    [SerializeField] private GamePlayManager m_gamePlayManager;
    /// <summary>
    /// The three gameplay music banks are picked per environment in GameCountdownState;
    /// m_gameplayMusicNormal is also played when the tutorial enters its play state.
    /// </summary>
    [SerializeField] private SoundBank m_gameplayMusicNormal;
    [SerializeField] private SoundBank m_gameplayMusicDark;
    [SerializeField] private SoundBank m_gameplayMusicFast;
    [SerializeField] private SoundBank m_gameplaySfxCountdown;
    [SerializeField] private SoundBank m_sfxEquipSkin;
    [SerializeField] private SoundBank m_sfxEquipTopper;
    [SerializeField] private SoundBank m_sfxEquipTrail;
    [SerializeField] private SoundBank m_sfxEquipWheel;
    [SerializeField] private SoundBank m_sfxElveDorEquip;
    [SerializeField] private SoundBank m_sfxCloseTab;
    [SerializeField] private SoundBank m_sfxExpandTab;
    [SerializeField] private SoundBank m_sfxPositiveButton;
    [SerializeField] private SoundBank m_sfxNegativeButton;
    [SerializeField] private SoundBank m_menuTracks;
    [SerializeField] private SoundBank m_sfxNewRouteUnlocked;
    [SerializeField] private SoundBank m_sfxNewAreaUnlocked;
    [SerializeField] private SoundBank m_sfxGameComplete;
    [SerializeField] private SoundBank m_sfxGameFailed;
    [SerializeField] private SoundBank m_sfxPurchase;
    
    private AudioService m_audioService;
    private MessageService m_messageService;
    /// <summary>
    /// Holds the ID returned by the last Play of m_menuTracks; MenuWorkOrderSelectState asks the
    /// AudioService whether that ID is still playing before starting menu music again.
    /// </summary>
    private string m_menuMusicID = string.Empty;
    private GamePlayerService m_playerService;

    /// <summary>
    /// Message subscriptions live from Awake to OnDestroy, so they stay active while the component
    /// is disabled, unlike the state machine subscription that OnEnable and OnDisable manage.
    /// </summary>
    private void Awake()
    {
        m_messageService = ServiceLocator.GetService<MessageService>();
        m_audioService = ServiceLocator.GetService<AudioService>();
        m_playerService = ServiceLocator.GetService<GamePlayerService>();
        m_messageService.Subscribe("ON_COSMETIC_ITEM_PRESSED", CosmeticItemButtonHandler);
        m_messageService.Subscribe("ON_HUD_PAUSE_PRESSED", PausedPressedHandler);
        // Three separate messages lead to the same audio unpause, so resuming, retrying or
        // changing the work order select state each resumes sound.
        m_messageService.Subscribe("ON_CHANGE_WORKORDER_SELECT_STATE", UnPausedHandler);
        m_messageService.Subscribe("ON_RESUME_PRESSED", UnPausedHandler);
        m_messageService.Subscribe("ON_RETRY_PRESSED", UnPausedHandler);
        m_messageService.Subscribe("ON_MUSIC_TOGGLE_PRESSED", MusicToggleHandler);
        m_messageService.Subscribe("ON_SOUND_TOGGLE_PRESSED", SoundToggleHandler);
        m_messageService.Subscribe("PLAY_NEW_ROUTE_UNLOCK", PlayRouteUnlocked);
        m_messageService.Subscribe("PLAY_NEW_AREA_UNLOCK", PlayAreaUnlocked);
        m_messageService.Subscribe("AD_AUDIO_ACTIVE", AdAudioActiveHandler);
        m_messageService.Subscribe("SFX_PLAY_PURCHASE", PlayPurchase);
        m_messageService.Subscribe("SFX_PLAY_EXPAND_TAB", PlayExpandTab);
    }

    /// <summary>
    /// Removes exactly the handlers added in Awake; each Unsubscribe has to name the same message
    /// and method as its Subscribe for the removal to match.
    /// </summary>
    private void OnDestroy()
    {
        m_messageService.Unsubscribe("ON_COSMETIC_ITEM_PRESSED", CosmeticItemButtonHandler);
        m_messageService.Unsubscribe("ON_HUD_PAUSE_PRESSED", PausedPressedHandler);
        m_messageService.Unsubscribe("ON_CHANGE_WORKORDER_SELECT_STATE", UnPausedHandler);
        m_messageService.Unsubscribe("ON_RESUME_PRESSED", UnPausedHandler);
        m_messageService.Unsubscribe("ON_RETRY_PRESSED", UnPausedHandler);
        m_messageService.Unsubscribe("ON_MUSIC_TOGGLE_PRESSED", MusicToggleHandler);
        m_messageService.Unsubscribe("ON_SOUND_TOGGLE_PRESSED", SoundToggleHandler);
        m_messageService.Unsubscribe("PLAY_NEW_ROUTE_UNLOCK", PlayRouteUnlocked);
        m_messageService.Unsubscribe("PLAY_NEW_AREA_UNLOCK", PlayAreaUnlocked);
        m_messageService.Unsubscribe("AD_AUDIO_ACTIVE", AdAudioActiveHandler);
        m_messageService.Unsubscribe("SFX_PLAY_PURCHASE", PlayPurchase);
        m_messageService.Unsubscribe("SFX_PLAY_EXPAND_TAB", PlayExpandTab);
    }

    /// <summary>
    /// Runs after Awake, so the player data and services fetched there are available when the saved
    /// mute flags are applied.
    /// </summary>
    private void Start()
    {
        SetSoundPreference();
    }

    /// <summary>
    /// Set Mute or Un mute base on player preferences
    /// </summary>
    private void SetSoundPreference()
    {
        // Reads the saved flags rather than the AudioService state, then both applies them and
        // broadcasts MUSIC_MUTE and SFX_MUTE so other listeners can show the same state; it runs
        // at start and again on entering the settings or pause state.
        var isMusicMute = m_playerService.Data.UserSettings.IsMusicMute;
        m_audioService.ToggleMusic(isMusicMute);
        m_messageService.Send("MUSIC_MUTE", isMusicMute);
        var isSoundFxMute = m_playerService.Data.UserSettings.IsSFXMute;
        m_audioService.ToggleSoundFX(isSoundFxMute);
        m_messageService.Send("SFX_MUTE", isSoundFxMute);
    }

    /// <summary>
    /// Expects a bool as the first message argument; a missing or non-bool argument throws on the
    /// cast.
    /// </summary>
    private void AdAudioActiveHandler(params object[] a_data)
    {
        var isActive = (bool)a_data[0];
        m_audioService.ToggleAdAudioActive(isActive);
    }

    private void PlayRouteUnlocked(params object[] a_data)
    {
        m_audioService.Play(m_sfxNewRouteUnlocked);
    }

    private void PlayAreaUnlocked(params object[] a_data)
    {
        m_audioService.Play(m_sfxNewAreaUnlocked);
    }

    private void PlayPurchase(params object[] a_data)
    {
        m_audioService.Play(m_sfxPurchase);
    }
    
    private void PlayExpandTab(params object[] a_data)
    {
        m_audioService.Play(m_sfxExpandTab);
    }

    /// <summary>
    /// The bool argument is a mute flag: it is passed to ToggleMusic and stored as IsMusicMute,
    /// then the player data is saved at once so the choice survives a restart. For example, true
    /// mutes music and saves IsMusicMute as true.
    /// </summary>
    private void MusicToggleHandler(params object[] a_data)
    {
        var isTrue = (bool)a_data[0];
        m_audioService.ToggleMusic(isTrue);
        m_playerService.Data.UserSettings.IsMusicMute = isTrue;
        m_playerService.Save();
    }

    /// <summary>
    /// Same pattern as MusicToggleHandler for sound effects, storing the flag as IsSFXMute and
    /// saving immediately.
    /// </summary>
    private void SoundToggleHandler(params object[] a_data)
    {
        var isTrue = (bool)a_data[0];
        m_audioService.ToggleSoundFX(isTrue);
        m_playerService.Data.UserSettings.IsSFXMute = isTrue;
        m_playerService.Save();
    }

    private void UnPausedHandler(params object[] a_data)
    {
        var isPaused = false;
        m_audioService.TogglePause(isPaused);
    }

    private void PausedPressedHandler(params object[] a_data)
    {
        var isPaused = true;
        m_audioService.TogglePause(isPaused);
    }

    /// <summary>
    /// Plays a type-specific equip sound followed by m_sfxElveDorEquip for a cosmetic item. The
    /// direct cast throws if the argument is another type; a null or non-cosmetic item plays
    /// nothing, and a cosmetic type outside the four listed cases plays only m_sfxElveDorEquip.
    /// </summary>
    private void CosmeticItemButtonHandler(params object[] a_data)
    {
        var item = (GCNonConsumableGameItem)a_data[0];
        if (item is ICosmeticItem cosmeticItem)
        {
            switch (cosmeticItem.CosmeticType)
            {
                case CosmeticType.SKINS:
                    m_audioService.Play(m_sfxEquipSkin);
                    break;
                case CosmeticType.TOPPERS:
                    m_audioService.Play(m_sfxEquipTopper);
                    break;
                case CosmeticType.WHEELS:
                    m_audioService.Play(m_sfxEquipWheel);
                    break;
                case CosmeticType.TRAILS:
                    m_audioService.Play(m_sfxEquipTrail);
                    break;
            }
            m_audioService.Play(m_sfxElveDorEquip);
        }
    }

    /// <summary>
    /// The state machine subscription follows enable and disable, so a disabled coordinator ignores
    /// state changes but still reacts to messages.
    /// </summary>
    private void OnEnable()
    {
        m_gameStateMachine.StateChange += StateChangeHandler;
    }

    private void OnDisable()
    {
        m_gameStateMachine.StateChange -= StateChangeHandler;
    }

    /// <summary>
    /// Only some states trigger audio; the others are listed as empty cases, so a state with no
    /// case here reaches the default and throws ArgumentOutOfRangeException. MENU_BOOSTER_MACHINE
    /// and VIP share the work order select handler, so moving between those menus keeps one menu
    /// track going.
    /// </summary>
    private void StateChangeHandler(GameState a_newState)
    {
        switch (a_newState)
        {
            case GameState.LOAD:
                break;
            case GameState.TUTORIAL_INTRO:
                break;
            case GameState.TUTORIAL_LOAD:
                break;
            case GameState.TUTORIAL_READY:
                break;
            case GameState.TUTORIAL_START:
                break;
            case GameState.TUTORIAL_PLAY:
                TutorialPlayState();
                break;
            case GameState.TUTORIAL_COMPLETE:
                break;
            case GameState.TUTORIAL_OUTRO:
                break;
            case GameState.MENU_WORKORDER_SELECT:
                MenuWorkOrderSelectState();
                break;
            case GameState.MENU_VEHICLE_UPGRADE:
                break;
            case GameState.MENU_VEHICLE_COSMETICS:
                break;
            case GameState.MENU_BOOSTER_MACHINE:
                MenuWorkOrderSelectState();
                break;
            case GameState.MENU_SETTINGS:
                SettingState();
                break;
            case GameState.MENU_SHOP:
                break;
            case GameState.MENU_LEADERBOARD:
                break;
            case GameState.GAME_READY:
                break;
            case GameState.GAME_COUNTDOWN:
                GameCountdownState();
                break;
            case GameState.GAME_PLAY:
                GamePlayState();
                break;
            case GameState.GAME_PAUSE:
                GamePauseState();
                break;
            case GameState.GAME_FAIL:
                m_audioService.Play(m_sfxGameFailed);
                break;
            case GameState.GAME_COMPLETE:
                m_audioService.Play(m_sfxGameComplete);
                break;
            case GameState.MENU_SUMMARY:
                break;
            case GameState.VIP:
                MenuWorkOrderSelectState();
                break;
            default:
                throw new System.ArgumentOutOfRangeException(nameof(a_newState), a_newState, null);
        }
    }

    private void TutorialPlayState()
    {
        m_audioService.Play(m_gameplayMusicNormal);
    }

    /// <summary>
    /// Starts a menu track only when the stored ID is not reported as playing, and keeps the new
    /// ID; repeated menu state changes therefore do not layer extra menu music.
    /// </summary>
    private void MenuWorkOrderSelectState()
    {
        if (!m_audioService.IsPlaying(m_menuMusicID))
        {
            m_menuMusicID = m_audioService.Play(m_menuTracks);
        }
    }

    private void SettingState()
    {
        SetSoundPreference();
    }

    /// <summary>
    /// Reapplies the saved mute flags whenever the game enters the pause state.
    /// </summary>
    private void GamePauseState()
    {
        SetSoundPreference();
    }

    /// <summary>
    /// Plays the countdown effect and then the environment's music in the same call. CITY gets the
    /// fast track, MOUNTAINS the dark one, and COUNTRYSIDE, DESERT and JUNGLE the normal one; an
    /// unlisted environment gets only the countdown effect. GetActiveWorkOrder must return a work
    /// order here, since its EnvironmentType is read directly.
    /// </summary>
    private void GameCountdownState()
    {
        m_audioService.Play(m_gameplaySfxCountdown);
        switch (m_gamePlayManager.GetActiveWorkOrder().EnvironmentType)
        {
            case EnvironmentType.CITY:
                m_audioService.Play(m_gameplayMusicFast);
                break;
            case EnvironmentType.COUNTRYSIDE:
                m_audioService.Play(m_gameplayMusicNormal);
                break;
            case EnvironmentType.MOUNTAINS:
                m_audioService.Play(m_gameplayMusicDark);
                break;
            case EnvironmentType.DESERT:
                m_audioService.Play(m_gameplayMusicNormal);
                break;
            case EnvironmentType.JUNGLE:
                m_audioService.Play(m_gameplayMusicNormal);
                break;
        }
    }

    private void GamePlayState()
    {
    }
}
