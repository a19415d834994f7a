/*
 * Checks GDPR consent and the save on disk through GameSession launches. The policy version and
 * the remote config's gdpr_min_version are fed in through environment variables and a temporary
 * JSON file, and relaunches show when the consent screen comes back. Withdrawal from the settings
 * is shown to be cancellable; once confirmed, it logs Facebook out and tells OneSignal. Saved
 * flattens the loaded player data, wallet and analytics records into one string, so a relaunch can
 * be compared with the launch before it.
 */
using System;
using System.IO;
using Facebook.Unity;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>GDPR consent, and the save and its load.</summary>
    public class GdprAndSaveTests
    {
        [Fact]
        public void AcceptedConsentIsKeptUntilANewerRequiredPolicyIsPublished()
        {
            // A temporary file stands in for the remote config; the finally block deletes it and
            // clears the variables, as all tests share one process.
            var temp_remoteConfig = Path.GetTempFileName();
            try
            {
                Environment.SetEnvironmentVariable("PRIVACY_POLICY_VERSION", "1.0");
                Environment.SetEnvironmentVariable("REMOTE_CONFIG_FILE", temp_remoteConfig);
                File.WriteAllText(temp_remoteConfig, "{\"gdpr_min_version\": \"1.0\"}");
                using (var temp_game = GameSession.Launch())
                {
                    Assert.Contains("[acceptButton]", temp_game.Screen());
                    temp_game.Wait(1f);
                    temp_game.Tap("acceptButton");
                    temp_game.ToGame();
                    // A relaunch on the same device keeps the accepted 1.0 consent.
                    temp_game.Relaunch();
                    Assert.DoesNotContain("[acceptButton]", temp_game.Screen());
                    temp_game.ToGame();

                    // Policy 2.0 is published and required: the launch after it is learned asks again.
                    Environment.SetEnvironmentVariable("PRIVACY_POLICY_VERSION", "2.0");
                    File.WriteAllText(temp_remoteConfig, "{\"gdpr_min_version\": \"2.0\"}");
                    temp_game.Relaunch();
                    temp_game.ToGame();
                    temp_game.Relaunch();
                    Assert.Contains("[acceptButton]", temp_game.Screen());
                    temp_game.Wait(1f);
                    temp_game.Tap("acceptButton");
                    // Consent accepted for 2.0 is kept across the next relaunch.
                    temp_game.Relaunch();
                    Assert.DoesNotContain("[acceptButton]", temp_game.Screen());
                    Assert.Empty(temp_game.Exceptions);
                }
            }
            finally
            {
                Environment.SetEnvironmentVariable("PRIVACY_POLICY_VERSION", null);
                Environment.SetEnvironmentVariable("REMOTE_CONFIG_FILE", null);
                File.Delete(temp_remoteConfig);
            }
        }

        [Fact]
        public void WithdrawingConsentInTheSettingsCanBeDeclinedOnceConfirmedRunsTheOptOutsAndTheNextLaunchAsksAgain()
        {
            using (var temp_game = GameSession.Launch().PastTutorial())
            {
                temp_game.Tap("settingsButton");
                temp_game.Tap("facebookButton");
                temp_game.Tap("dressings7/facebookConnect");
                Assert.True(FB.IsLoggedIn);
                temp_game.Tap("closeButton");
                temp_game.Tap("firstButton");

                temp_game.Tap("privacyPolicyButton");
                temp_game.Tap("onGDPRWithdrawalOption");
                // Closing the popup declines the withdrawal: no confirmation is offered and
                // Facebook stays logged in.
                temp_game.Tap("closeWithdrawalPopup");
                Assert.DoesNotContain("[onGDPRWithdrawalConfirmation]", temp_game.Screen());
                Assert.True(FB.IsLoggedIn);
                temp_game.Tap("privacyPolicyButton");
                temp_game.Tap("onGDPRWithdrawalOption");
                temp_game.Tap("onGDPRWithdrawalConfirmation");

                // Confirming withdraws consent: Facebook is logged out, OneSignal is told no
                // consent was given, and the next launch shows the consent screen.
                Assert.Contains("You have withdrawn your consent", temp_game.Screen());
                Assert.False(FB.IsLoggedIn);
                Assert.Contains("UserDidProvideConsent(False)", OneSignal.Stub_Calls);
                temp_game.Relaunch();
                Assert.Contains("[acceptButton]", temp_game.Screen());
                Assert.Empty(temp_game.Exceptions);
            }
        }

        /// <summary>What the first launch left in the saves: the tutorial's order and record, the wallet, the onboarding steps logged.</summary>
        static string Saved(GameSession a_game)
        {
            var temp_player = a_game.Get<GamePlayerService>().Data;
            var temp_items = a_game.Items;
            // Gold and gems are joined with a slash so that their two counts can't run together in
            // the compared string.
            return temp_player.PlayerLevel + JsonUtility.ToJson(temp_player.SlotData[0]) + JsonUtility.ToJson(temp_player.WorkOrderRecords[0])
                + temp_items.GetNumConsumableOwned<GoldConsumable>() + "/" + temp_items.GetNumConsumableOwned<GemConsumable>() + string.Join(",", AnalyticsHelper.Instance.GetData().m_eventTriggerRecords);
        }

        [Fact]
        public void PlayerDataItemsAndAnalyticsRecordsAreReadBackOnTheNextLaunch()
        {
            using (var temp_game = GameSession.Launch().PastTutorial())
            {
                var temp_saved = Saved(temp_game);
                // The session count is read before the relaunch, which must add exactly one.
                var temp_sessions = AnalyticsHelper.Instance.GetData().m_sessionCount;

                temp_game.Relaunch();
                temp_game.ToGame();

                Assert.Equal(temp_saved, Saved(temp_game));
                Assert.Equal(temp_sessions + 1, AnalyticsHelper.Instance.GetData().m_sessionCount);
                // The player data file on disk doesn't hold the field name PlayerLevel as plain
                // text, even though its values load back.
                Assert.DoesNotContain("PlayerLevel", File.ReadAllText(Path.Combine(Application.persistentDataPath, GameConstants.GAME_PLAYER_DATA_FILENAME)));
                Assert.Empty(temp_game.Exceptions);
            }
        }
    }
}
