/*
 * Launches the game from its consent screen and checks the boot: which boot steps finish and in
 * what order, the loading bar, the intro, and the first game state. Start taps consent, then
 * advances the session one frame at a time until it records a state. Along the way it gathers boot
 * instance names, loading bar fills and intro observations into lists the caller passes in. The
 * tests assert on those lists and on the session, for a first launch, a relaunch past the
 * tutorial, and a launch given "none".
 */
using System.Collections.Generic;
using System.Linq;
using Host;
using PriraRen.Skeleton;
using PriraRen.Skeleton.Analytics.Managers;
using PriraRen.Skeleton.Argo;
using PriraRen.Skeleton.Scores.Managers;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The launch, from the consent screen to the first state of the game.</summary>
    public class StartTests
    {
        /// <summary>
        /// Taps consent, then runs frame by frame to the game's first state, noting the boot steps
        /// as they finish, the loading bar, and whether the intro played before the game scene came.
        /// </summary>
        static void Start(GameSession a_game, List<string> a_finished, List<float> a_bar, List<bool> a_introFirst)
        {
            a_game.Tap("acceptButton");
            // Runs for at most 1800 frames and stops at the first recorded game state.
            for (int i = 0; i < 1800 && a_game.States.Count == 0; i++)
            {
                // Each finished boot instance is added once, by type name, so the list keeps the
                // order in which they finished.
                a_finished.AddRange(Object.FindObjectsOfType<AbstractBootInstance>().Where(s => s.IsBootFinished && !a_finished.Contains(s.GetType().Name)).Select(s => s.GetType().Name));
                var temp_loading = Object.FindObjectOfType<LoadingScreen>();
                if (temp_loading != null) a_bar.Add(temp_loading.m_loadingBarFillImage.fillAmount);
                var temp_intro = Object.FindObjectOfType<IntroAnimation>();
                // Adds true while the intro plays before AppMain exists, and false if AppMain is
                // already there.
                if (temp_intro != null && temp_intro.GetComponent<Animation>().isPlaying) a_introFirst.Add(Object.FindObjectOfType<AppMain>() == null);
                a_game.Wait(Session.c_frameSeconds);
            }
        }

        [Fact]
        public void FirstLaunchGoesFromConsentThroughTheBootAndIntroToTheTutorial()
        {
            using (var temp_game = GameSession.Launch())
            {
                Assert.Contains("[acceptButton]", temp_game.Screen());
                var temp_finished = new List<string>();
                var temp_bar = new List<float>();
                var temp_introFirst = new List<bool>();

                Start(temp_game, temp_finished, temp_bar, temp_introFirst);

                // Nine distinct boot steps must finish: Facebook before Argo, Argo before scores,
                // and remote config before the asset service.
                Assert.Equal(9, temp_finished.Count);
                Assert.True(temp_finished.IndexOf(nameof(FacebookManager)) < temp_finished.IndexOf(nameof(ArgoManager)));
                Assert.True(temp_finished.IndexOf(nameof(RemoteConfigManager)) < temp_finished.IndexOf(nameof(AssetServiceBootInstance)));
                Assert.True(temp_finished.IndexOf(nameof(ArgoManager)) < temp_finished.IndexOf(nameof(ScoreManager)));
                Assert.Equal(1f, temp_bar.Last());
                // The intro must have been seen playing at least once, and only before AppMain
                // appeared.
                Assert.True(temp_introFirst.Count > 0 && temp_introFirst.All(b => b));
                Assert.Equal(GameState.TUTORIAL_INTRO, temp_game.States[0]);
                // UPDATE_WALLET refreshes the wallet display, and two seconds gives the 100 coins
                // time to show.
                temp_game.Send("UPDATE_WALLET");
                temp_game.Wait(2f);
                Assert.Contains("coinAmount \"100\"", temp_game.Screen());
                Assert.Empty(temp_game.Exceptions);
            }
        }

        [Fact]
        public void SecondLaunchAfterTheTutorialOpensTheFilledOrderBoard()
        {
            using (var temp_game = GameSession.Launch().PastTutorial())
            {
                temp_game.Relaunch().ToGame();

                Assert.Equal(GameState.MENU_WORKORDER_SELECT, temp_game.States[0]);
                temp_game.Wait(1f);
                // The order board's gold award reads 100 one second after the relaunch.
                Assert.Contains("goldAwardAmountText \"100\"", temp_game.Screen());
                Assert.Empty(temp_game.Exceptions);
            }
        }

        [Fact]
        public void OfflineBootStillReachesTheGame()
        {
            using (var temp_game = GameSession.Launch("none"))
            {
                var temp_finished = new List<string>();

                Start(temp_game, temp_finished, new List<float>(), new List<bool>());

                Assert.Equal(9, temp_finished.Count);
                Assert.Equal(GameState.TUTORIAL_INTRO, temp_game.States[0]);
                Assert.Empty(temp_game.Exceptions);
            }
        }
    }
}
