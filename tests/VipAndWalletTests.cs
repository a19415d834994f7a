/*
 * Each test launches a game session past the tutorial inside a using block. It drives the session
 * by sending named events and tapping UI paths, then checks the rendered screen text, owned items
 * and the gold and gem counts. Every test ends by asserting that the session recorded no
 * exceptions.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine.Purchasing;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The VIP reward track, the wallet's rules and what levelling up unlocks.
    /// </summary>
    public class VipAndWalletTests
    {
        /// <summary>
        /// Returns the owned counts as {gold, gems}, the order every wallet assertion below
        /// compares against.
        /// </summary>
        static int[] Wallet(GameSession a_game)
        {
            return new[] { a_game.Items.GetNumConsumableOwned<GoldConsumable>(), a_game.Items.GetNumConsumableOwned<GemConsumable>() };
        }

        [Fact]
        public void VipTrackClaimsAReachedFreeRewardAndOffersThePassItsVipRewardNeeds()
        {
            using (var temp_game = GameSession.Launch().PastTutorial())
            {
                temp_game.Send("VIP_STATE", Origin.NONE);

                Assert.Equal(GameState.VIP, temp_game.State);
                // The regex pins the layout: level 1, a free reward of 50 with a claim button, and
                // a VIP reward of 1 before the depot reward.
                Assert.Matches("levelText \"1\"\\s+freeReward\\s+amountText \"50\"\\s+\\[claimButton\\]\\s+vipReward\\s+amountText \"1\"\\s+depotReward", temp_game.Screen());
                temp_game.Tap("freeReward/claimButton");
                // Gold rises from the starting 100 to 150 by the 50 reward while gems stay at 20,
                // and afterwards the claim button is gone.
                Assert.Equal(new[] { 150, 20 }, Wallet(temp_game));
                Assert.True(temp_game.Items.IsItemOwned("vip_free_1"));
                Assert.DoesNotContain("[claimButton]", temp_game.Screen());
                temp_game.Tap("vipPanelDisplay/vipButton");
                // No payment is stubbed here, unlike the bundle test, so the pass stays unowned
                // and the wallet and claim button are unchanged.
                temp_game.Tap("onBuyVIPPassButton");
                Assert.False(temp_game.Items.IsItemOwned("vip_pass"));
                Assert.DoesNotContain("[claimButton]", temp_game.Screen());
                Assert.Equal(new[] { 150, 20 }, Wallet(temp_game));
                Assert.Empty(temp_game.Exceptions);
            }
        }

        [Fact]
        public void WalletShowsGoldGemsAndLevelAndLevellingUpUnlocksSlotsBoostersTheBoosterMachineAndAreas()
        {
            using (var temp_game = GameSession.Launch().PastTutorial())
            {
                var temp_transactions = temp_game.Get<TransactionManager>();
                // Counts active slots before levelling, so the later check only needs more of them
                // rather than an exact number.
                int temp_slots = Regex.Matches(temp_game.Screen(), "\\[activeDisplay\\]").Count;
                temp_transactions.GiveGold(20000);
                temp_transactions.GiveGems(5);
                temp_transactions.GiveEngineUpgradeToken(100);
                temp_transactions.GiveGripUpgradeToken(100);
                temp_transactions.GiveHandlingUpgradeToken(100);
                temp_transactions.GiveSuspensionUpgradeToken(100);

                // Each cycle opens the vehicle, upgrades it and returns home; the loop only ends
                // once upgrading has lifted the player to level 14.
                while (temp_game.Get<GamePlayerService>().GetPlayerLevel() < 14)
                {
                    temp_game.Send("ON_VEHICLE_PRESSED", true);
                    temp_game.Tap("upgradeButton");
                    temp_game.Tap("goHomeButton");
                }
                temp_game.Send("ON_CHANGE_WORKORDER_SELECT_STATE");
                temp_game.Send("UPDATE_WALLET");
                temp_game.Wait(2f);

                var temp_screen = temp_game.Screen();
                // Gold is 100 + 20000 given = 20100, so 9700 means 10400 net went on the upgrades;
                // gems are 20 + 5 = 25.
                Assert.Contains("coinAmount \"9700\"", temp_screen);
                Assert.Contains("jewelAmount \"25\"", temp_screen);
                Assert.Contains("levelText \"14\"", temp_screen);
                Assert.True(Regex.Matches(temp_screen, "\\[activeDisplay\\]").Count > temp_slots);
                // Accepts an award of 200, 220 or 240.
                Assert.Matches("goldAwardAmountText \"2[024]0\"", temp_screen);
                temp_game.Tap("playButton");
                Assert.Equal(GameState.MENU_BOOSTER_MACHINE, temp_game.State);
                temp_game.Tap("firstButton");
                temp_game.Tap("tokenButton");
                // A set sprite on the first booster image shows that the token spin produced a
                // booster.
                Assert.NotNull(temp_game.Get<BoosterMachinePanel>().BoostersImage[0].sprite);
                Assert.Empty(temp_game.Exceptions);
            }
        }

        /// <summary>The wallet's rules.</summary>
        [Fact]
        public void GoldAndGemsFollowTransactionsRefuseAShortSpendAndAPaidBundleGrantsEachItem()
        {
            using (var temp_game = GameSession.Launch().PastTutorial())
            {
                var temp_transactions = temp_game.Get<TransactionManager>();
                var temp_answers = new List<bool>();

                temp_transactions.GiveGold(150);
                temp_transactions.GiveGems(30);
                // Starting from 100 gold and 20 gems, the gifts bring these to 250 and 50;
                // spending 50 gold leaves 200, and 51 gems exceeds the 50 held, so that spend
                // returns false and takes nothing.
                Assert.True(temp_transactions.SpendAmountOfItem<GoldConsumable>(50));
                Assert.False(temp_transactions.SpendAmountOfItem<GemConsumable>(51));
                Assert.Equal(new[] { 200, 50 }, Wallet(temp_game));
                // The stub makes the next store purchase pay; the callback records each result,
                // and the one-second wait gives it time to arrive.
                StoreStandIn.Stub_PayNextPurchaseForTest();
                temp_game.Items.PurchaseItem("starter_bundle", temp_answers.Add);
                temp_game.Wait(1f);

                Assert.Equal(new[] { true }, temp_answers);
                // The bundle adds 500 gold and 50 gems, and the screen shows the same totals.
                Assert.Equal(new[] { 700, 100 }, Wallet(temp_game));
                Assert.Contains("coinAmount \"700\"", temp_game.Screen());
                Assert.Contains("jewelAmount \"100\"", temp_game.Screen());
                Assert.Empty(temp_game.Exceptions);
            }
        }
    }
}
