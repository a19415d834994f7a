/*
 * Opens the booster machine from the order board and checks its three ways of crafting a booster,
 * and its token stock. One test crafts with a token, an advert and gems, starts the run, and
 * matches the HUD's booster buttons against the booster_purchased analytics events. The other
 * spends tokens and moves the token clock's saved start time back, then reads the regained tokens
 * and the countdown off the screen after UPDATE_TIMERS.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Firebase.Analytics;
using Xunit;

namespace Game.Tests
{
    /// <summary>The booster machine before a run, and the booster tokens it spends.</summary>
    public class BoosterMachineTests
    {
        /// <summary>Past the tutorial at the level the machine unlocks, the first order played: the machine opens.</summary>
        static GameSession ToMachine()
        {
            var temp_game = OrderBoardTests.ToBoard(14);
            temp_game.Tap("playButton");
            temp_game.Tap("firstButton");
            return temp_game;
        }

        /// <summary>
        /// Sums the owned counts of the five booster types, so a craft of any kind raises the total
        /// by one.
        /// </summary>
        static int Boosters(GameItemsConfig a_items)
        {
            return a_items.GetNumConsumableOwned<TurboBoostConsumable>() + a_items.GetNumConsumableOwned<JumpGlideConsumable>() + a_items.GetNumConsumableOwned<StackFreezeConsumable>()
                + a_items.GetNumConsumableOwned<MonsterMiniConsumable>() + a_items.GetNumConsumableOwned<BalloonStackConsumable>();
        }

        [Fact]
        public void BoostersAreCraftedWithATokenAnAdOrEnoughGemsAndGoStartsTheRunWithThemOnTheHud()
        {
            using (var temp_game = ToMachine())
            {
                var temp_items = temp_game.Items;
                var temp_short = 0;
                // Events logged before this point are skipped below, leaving only this test's
                // crafts.
                var temp_logged = FirebaseAnalytics.Stub_LoggedEvents.Count;
                ServiceLocator.GetService<MessageService>().Subscribe("PLAYER_HAS_INSUFFICIENT_GEMS", d => temp_short++);
                Assert.Equal(GameState.MENU_BOOSTER_MACHINE, temp_game.State);

                temp_game.Tap("tokenButton");
                Assert.Equal(1, Boosters(temp_items));
                Assert.Equal(2, temp_items.GetNumConsumableOwned<BoosterTokenConsumable>());

                temp_game.Tap("adButton");
                temp_game.Wait(5f);
                Assert.Equal(2, Boosters(temp_items));

                // Spending 16 gems leaves too few for a gem craft: the booster count stays at 2
                // and one insufficient-gems message is heard.
                temp_items.SpendAmountOfItem<GemConsumable>(16);
                temp_game.Tap("gemButton");
                Assert.Equal(2, Boosters(temp_items));
                Assert.Equal(1, temp_short);

                AppMain.CurrentTransactionManager.GiveGems(6);
                temp_game.Tap("gemButton");
                Assert.Equal(3, Boosters(temp_items));
                // With 6 more gems one craft went through and left 5, so a craft costs one gem
                // more than the balance left after the 16 were spent; 5 is short of another craft,
                // hence the disabled button.
                Assert.Equal(5, temp_items.GetNumConsumableOwned<GemConsumable>());
                Assert.Contains("[gemButton] (disabled)", temp_game.Screen());

                temp_game.Tap("goButton");
                temp_game.Wait(10f);

                Assert.Equal(GameState.GAME_PLAY, temp_game.State);
                Assert.Equal(3, Regex.Matches(temp_game.Screen(), "\\[boosterHUDButtons").Count);
                Assert.Equal(3, temp_game.Get<HUDPanel>().BoosterHUDButtons.Select(b => b.BoosterType).Distinct().Count());
                // Each event's parameter values are joined with spaces; the first word is the
                // booster's name and the second is how it was crafted.
                var temp_crafts = FirebaseAnalytics.Stub_LoggedEvents.Skip(temp_logged).Where(e => e.Key == "booster_purchased").Select(e => string.Join(" ", e.Value.Select(p => p.Value)));
                // Both sides are sorted, so the HUD's button order is not compared with the order
                // of crafting.
                Assert.Equal(temp_game.Get<HUDPanel>().BoosterHUDButtons.Select(b => b.BoosterType.ToString().ToLower()).OrderBy(n => n), temp_crafts.Select(c => c.Split(' ')[0]).OrderBy(n => n));
                Assert.Equal(new[] { "token", "advert", "gem" }, temp_crafts.Select(c => c.Split(' ')[1]));
                Assert.Empty(temp_game.Exceptions);
            }
        }

        [Fact]
        public void SpentBoosterTokensComeBackOnePerPeriodUpToTheCap()
        {
            using (var temp_game = ToMachine())
            {
                var temp_data = temp_game.Get<GamePlayerService>().Data;
                temp_game.Send("UPDATE_TIMERS", DateTime.UtcNow);
                temp_game.Tap("tokenButton");
                temp_game.Tap("tokenButton");

                // Moving the start 900 s earlier stands for that much time passing: the screen
                // shows one of the two spent tokens back and five minutes to the next, with 4:59
                // allowing for a second ticking by.
                temp_data.BoosterTokenStartTime -= TimeSpan.FromSeconds(900).Ticks;
                temp_game.Send("UPDATE_TIMERS", DateTime.UtcNow);

                Assert.Contains("tokensText \"2\"", temp_game.Screen());
                Assert.Matches("timeText \"00:0(4:59|5:00)\"", temp_game.Screen());

                temp_data.BoosterTokenStartTime -= TimeSpan.FromSeconds(3000).Ticks;
                temp_game.Send("UPDATE_TIMERS", DateTime.UtcNow);
                temp_game.Send("UPDATE_TIMERS", DateTime.UtcNow);

                // Another 3000 s fills the stock back to its cap of three, shown as Full.
                Assert.Equal(3, temp_game.Items.GetNumConsumableOwned<BoosterTokenConsumable>());
                Assert.Contains("boostersFullText \"Full\"", temp_game.Screen());
                Assert.Empty(temp_game.Exceptions);
            }
        }
    }
}
