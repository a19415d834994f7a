/*
 * Drives a session past the tutorial through taps and sent messages, then reads the result from
 * the state machine and the screen's text dump. Back from each menu returns to the order board.
 * Popups sent while one shows wait, and show by priority once it closes. Badges are checked as a
 * badge line under a button line, and per cosmetic card through Badged.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The back button, the popup queue and the notification badges.</summary>
    public class NavigationAndPopupTests
    {
        /// <summary>
        /// Reads the state machine's current state, where a tap has ended up.
        /// </summary>
        static GameState State(GameSession a_game)
        {
            return a_game.Get<GameStateMachine>().CurrentState;
        }

        [Fact]
        public void BackReturnsFromEachMenuToTheOneBefore()
        {
            using (var temp_game = GameSession.Launch().PastTutorial())
            {
                // Each menu is entered from the board and left at once, so every pass starts from
                // the board.
                foreach (var temp_tab in new[] { "shopButton", "settingsButton", "leaderboardButton", "customiseButton" })
                {
                    temp_game.Tap(temp_tab);
                    temp_game.Tap("backButton");
                    Assert.Equal(GameState.MENU_WORKORDER_SELECT, State(temp_game));
                    Assert.Contains("[playButton]", temp_game.Screen());
                }

                // The VIP screen's home is its back: over the cosmetics page it goes back there.
                temp_game.Tap("customiseButton");
                temp_game.Tap("topContainer/tabButtons/vipButton");
                temp_game.Tap("homeButton");
                // Home on the VIP screen lands on the cosmetics state, not the board, so a second
                // back is needed to reach the board.
                Assert.Equal(GameState.MENU_VEHICLE_COSMETICS, State(temp_game));
                Assert.Contains("cosmeticsPage", temp_game.Screen());
                temp_game.Tap("backButton");
                Assert.Equal(GameState.MENU_WORKORDER_SELECT, State(temp_game));
                Assert.Empty(temp_game.Exceptions);
            }
        }

        [Fact]
        public void APopupOpenedWhileAnotherShowsWaitsAndTheHigherPriorityShowsFirst()
        {
            using (var temp_game = GameSession.Launch().PastTutorial())
            {
                temp_game.Tap("settingsButton");
                // The privacy popup (medium) shows; the love prompt (low), then the pass offer (high) wait.
                temp_game.Tap("privacyPolicyButton");
                temp_game.Send("OPEN_BEAN_LOVE_POPUP");
                temp_game.Send("VIP_PASS_BUTTON_PRESSED", Origin.POPUP, true);
                Assert.Contains("privacyPolicyTitle", temp_game.Screen());
                Assert.DoesNotContain("[yesButton]", temp_game.Screen());

                // Closing the privacy popup shows the pass offer before the love prompt, though
                // the prompt was sent first.
                temp_game.Tap("closeButton");
                Assert.Contains("VIPPassPurchasePopupHandlerInstance/titleText", temp_game.Screen());
                Assert.DoesNotContain("[yesButton]", temp_game.Screen());
                temp_game.Tap("closeButton");
                // The love prompt's yes button appears only once the pass offer is closed; its yes
                // leads on to the rate button.
                Assert.Contains("[yesButton]", temp_game.Screen());
                temp_game.Tap("yesButton");
                Assert.Contains("[rateGameButton]", temp_game.Screen());
            }
        }

        [Fact]
        public void NewCosmeticsAndAReadyUpgradeBadgeTheTopBarACardsBadgeGoesOnceEquippedAndPushesHaveConsent()
        {
            using (var temp_game = GameSession.Launch().PastTutorial())
            {
                Assert.Contains("UserDidProvideConsent(True)", OneSignal.Stub_Calls);
                // The debug console's award: every skin but the default one is newly owned.
                AppMain.CurrentTransactionManager.PurchaseAllCosmetics(CosmeticType.SKINS, Rarity.NONE);
                // The pattern needs the badge line to follow the button's own line with only
                // whitespace between, so a badge under another button does not match.
                Assert.Matches("\\[customiseButton\\]\\s+uiNotificationIcon", temp_game.Screen());
                Assert.DoesNotMatch("\\[vehicleButton\\]\\s+uiNotificationIcon", temp_game.Screen());
                var temp_transactions = temp_game.Get<TransactionManager>();
                temp_transactions.GiveGold(100);
                temp_transactions.GiveEngineUpgradeToken(1);
                temp_transactions.GiveGripUpgradeToken(1);
                temp_transactions.GiveHandlingUpgradeToken(1);
                temp_transactions.GiveSuspensionUpgradeToken(1);
                RunTests.Play(temp_game);
                temp_game.Tap("pauseButton");
                temp_game.Tap("homeButton");
                Assert.Matches("\\[vehicleButton\\]\\s+uiNotificationIcon", temp_game.Screen());
                temp_game.Tap("customiseButton");
                var temp_badged = Badged();
                Assert.NotEmpty(temp_badged);

                temp_game.Tap(temp_badged[0] + "/selectButton");
                // Equipping the first badged card clears only its badge; the others stay, in the
                // same order.
                Assert.Equal(temp_badged.Skip(1), Badged());
                Assert.Empty(temp_game.Exceptions);
            }
        }

        /// <summary>The cosmetic cards that show their badge.</summary>
        static string[] Badged()
        {
            // Keeps the notification icons whose object also carries a CosmeticItemDisplay and
            // whose child uiNotificationIcon is active, and returns those objects' names, which
            // the taps use as paths.
            return Object.FindObjectsOfType<UINotificationIconController>().Where(d => d.GetComponent<CosmeticItemDisplay>() && d.transform.Find("uiNotificationIcon").gameObject.activeSelf).Select(d => d.name).ToArray();
        }
    }
}
