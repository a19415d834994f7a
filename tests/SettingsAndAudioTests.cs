/*
 * Tests the settings menu and the audio mix by reading back opened URLs, on-screen text, the
 * localization language, the master mixer's active snapshot and the AudioSources on AudioManager.
 * Snapshot reaches the mixer through a private field, Playing asks whether any playing source
 * feeds a named mixer group, and MusicTrack requires exactly one looping, full-volume music
 * source. The toggle tests relaunch to check that the sound settings survive a restart.
 */
using System.Linq;
using System.Reflection;
using Facebook.Unity;
using I2.Loc;
using UnityEngine;
using UnityEngine.Audio;
using Xunit;

namespace Game.Tests
{
    /// <summary>The settings, and the audio.</summary>
    public class SettingsAndAudioTests
    {
        /// <summary>The snapshot the master mixer last moved to.</summary>
        static string Snapshot(GameSession a_game)
        {
            // Reflection on the private field name: renaming m_masterMixer makes GetField return
            // null and the helper throw.
            var temp_mixer = (AudioMixer)typeof(MixLevels).GetField("m_masterMixer", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(a_game.Get<MixLevels>());
            return temp_mixer.m_activeSnapshot.name;
        }

        static bool Playing(GameSession a_game, string a_group)
        {
            // Sources with no mixer group are skipped so the name comparison can't throw.
            return a_game.Get<AudioManager>().GetComponents<AudioSource>().Any(s => s.isPlaying && s.outputAudioMixerGroup != null && s.outputAudioMixerGroup.name == a_group);
        }

        /// <summary>The one music track playing, at full volume.</summary>
        static AudioSource MusicTrack(GameSession a_game)
        {
            // Single throws when no source or more than one source matches, so callers fail while
            // the music is not settled on one track.
            return a_game.Get<AudioManager>().GetComponents<AudioSource>().Single(s => s.isPlaying && s.outputAudioMixerGroup.name == "Music" && s.loop && s.volume == 1f);
        }

        [Fact]
        public void SettingsButtonsOpenTheirPagesSwitchLanguageLogInAndOutAndKeepTheSoundToggles()
        {
            using (var temp_game = GameSession.Launch().PastTutorial())
            {
                temp_game.Tap("settingsButton");
                foreach (var temp_button in new[] { "faqButton", "moreGamesButton", "emailSupportButton", "privacyPolicyButton", "openPrivacyPolicyPage", "newsletterSignupButton", "dressings7/newsletter" })
                {
                    temp_game.Tap(temp_button);
                }
                Assert.Equal(new[] { GameConstants.URL_FAQ, GameConstants.URL_MORE_GAMES, "mailto:" + GameConstants.SUPPORT_EMAIL, GameConstants.URL_PRIVACY_POLICY, "http://newsletters.studio.example/index.html" },
                    Application.OpenedURLs.Select(u => u.Split('?')[0]));
                temp_game.Tap("firstButton"); // The newsletter's reward, offered on the return from its page.

                temp_game.Tap("languageButton");
                // "#2" picks the second object of that name, which here is French.
                temp_game.Tap("Language(Clone)#2");
                Assert.Equal("French", LocalizationManager.CurrentLanguage);
                temp_game.Tap("languageCloseButton");

                temp_game.Tap("androidLogInOutButton");
                // The button text shows localization term keys, so the check doesn't depend on the
                // language just chosen.
                Assert.Contains("androidButtonText \"GoogleLogin/LogoutTerm\"", temp_game.Screen());
                temp_game.Tap("closeButton");
                temp_game.Tap("androidLogInOutButton");
                Assert.Contains("androidButtonText \"GoogleLogin/LoginTerm\"", temp_game.Screen());
                temp_game.Tap("closeButton");

                temp_game.Tap("facebookButton");
                temp_game.Tap("dressings7/facebookConnect");
                Assert.True(FB.IsLoggedIn);
                Assert.DoesNotContain("[facebookButton]", temp_game.Screen());

                temp_game.Send("ON_RESTORE_PURCHASE");
                temp_game.Tap("musicToggle");
                temp_game.Tap("sfxToggle");
                // Both toggles off gives the mute-all snapshot; turning music back on leaves only
                // effects muted.
                Assert.Equal("m_muteAllSnapshot", Snapshot(temp_game));
                temp_game.Tap("musicToggle");
                Assert.Equal("m_muteSfxSnapshot", Snapshot(temp_game));

                // The relaunch and wait check that the toggles were persisted and reapplied at
                // boot.
                temp_game.Relaunch();
                temp_game.Wait(10f);
                Assert.Equal("m_muteSfxSnapshot", Snapshot(temp_game));
                Assert.Empty(temp_game.Exceptions);
            }
        }

        [Fact]
        public void MusicFollowsTheStatesSoundsFollowTheMessagesAndPauseAndMuteChangeTheMix()
        {
            using (var temp_game = GameSession.Launch().PastTutorial())
            {
                temp_game.Wait(2f);
                var temp_menuTrack = MusicTrack(temp_game);
                Assert.False(Playing(temp_game, "Interface"));
                temp_game.Send("SFX_PLAY_PURCHASE");
                Assert.True(Playing(temp_game, "Interface"));

                temp_game.Tap("playButton");
                temp_game.Wait(5f);
                // NotSame shows gameplay switched to a different music source than the menu's.
                Assert.NotSame(temp_menuTrack, MusicTrack(temp_game));
                temp_game.Tap("pauseButton");
                Assert.Equal("m_pauseSnapshot", Snapshot(temp_game));
                temp_game.Tap("musicToggle");
                temp_game.Tap("resumeButton");
                // Muting music while paused means resume lands on the mute-music snapshot, not the
                // normal mix.
                Assert.Equal("m_muteMusicSnapshot", Snapshot(temp_game));
                Assert.Empty(temp_game.Exceptions);
            }
        }
    }
}
