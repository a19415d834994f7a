using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine.Purchasing;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// JOBS.md 23-24 and issue 9's wallet rules: the VIP reward track, the wallet and what levelling
    /// up unlocks.
    /// </summary>
    public class VipAndWalletTests
    {
        /// <summary>A launch through the tutorial run to the order board (as StartTests' second test).</summary>
        static GameSession Board()
        {
            var temp_game = GameSession.Launch();
            temp_game.Tap("acceptButton");
            Boot(temp_game);
            temp_game.Wait(10f);
            temp_game.Tap("firstButton");
            temp_game.Press("gasButton");
            temp_game.Wait(3f);
            temp_game.Contact("VehicleManager", "finishLine");
            temp_game.Release("gasButton");
            temp_game.Wait(10f);
            for (int i = 0; i < 5 && temp_game.Screen().Contains("[firstButton]"); i++)
            {
                temp_game.Tap("firstButton");
            }
            return temp_game;
        }

        static void Boot(GameSession a_game)
        {
            for (int i = 0; i < 1800 && (a_game.Get<GameStateMachine>() == null || a_game.Get<GameStateMachine>().CurrentState == GameState.LOAD); i++)
            {
                a_game.Wait(Host.Session.c_frameSeconds);
            }
        }

        static GameItemsConfig Items(GameSession a_game)
        {
            return a_game.Get<GameConfigService>().GameItemConfig;
        }

        static int[] Wallet(GameSession a_game)
        {
            return new[] { Items(a_game).GetNumConsumableOwned<GoldConsumable>(), Items(a_game).GetNumConsumableOwned<GemConsumable>() };
        }

        [Fact]
        public void VipTrackClaimsAReachedFreeRewardAndOffersThePassItsVipRewardNeeds()
        {
            using (var temp_game = Board())
            {
                temp_game.Send("VIP_STATE", Origin.NONE);

                Assert.Equal(GameState.VIP, temp_game.Get<GameStateMachine>().CurrentState);
                Assert.Matches("levelText \"1\"\\s+freeReward\\s+amountText \"50\"\\s+\\[claimButton\\]\\s+vipReward\\s+amountText \"1\"\\s+depotReward", temp_game.Screen());
                temp_game.Tap("freeReward/claimButton");
                Assert.Equal(new[] { 150, 20 }, Wallet(temp_game));
                Assert.True(Items(temp_game).IsItemOwned("vip_free_1"));
                Assert.DoesNotContain("[claimButton]", temp_game.Screen());
                temp_game.Tap("vipPanelDisplay/vipButton");
                temp_game.Tap("onBuyVIPPassButton");
                Assert.False(Items(temp_game).IsItemOwned("vip_pass"));
                Assert.DoesNotContain("[claimButton]", temp_game.Screen());
                Assert.Equal(new[] { 150, 20 }, Wallet(temp_game));
                Assert.True(temp_game.Exceptions.Count == 0, string.Join("\n", temp_game.Exceptions));
            }
        }

        [Fact]
        public void WalletShowsGoldGemsAndLevelAndLevellingUpUnlocksSlotsBoostersTheBoosterMachineAndAreas()
        {
            using (var temp_game = Board())
            {
                var temp_transactions = temp_game.Get<TransactionManager>();
                int temp_slots = Regex.Matches(temp_game.Screen(), "\\[activeDisplay\\]").Count;
                temp_transactions.GiveGold(20000);
                temp_transactions.GiveGems(5);
                temp_transactions.GiveEngineUpgradeToken(100);
                temp_transactions.GiveGripUpgradeToken(100);
                temp_transactions.GiveHandlingUpgradeToken(100);
                temp_transactions.GiveSuspensionUpgradeToken(100);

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
                Assert.Contains("coinAmount \"9700\"", temp_screen);
                Assert.Contains("jewelAmount \"25\"", temp_screen);
                Assert.Contains("levelText \"14\"", temp_screen);
                Assert.True(Regex.Matches(temp_screen, "\\[activeDisplay\\]").Count > temp_slots);
                Assert.Matches("goldAwardAmountText \"2[024]0\"", temp_screen);
                temp_game.Tap("playButton");
                Assert.Equal(GameState.MENU_BOOSTER_MACHINE, temp_game.Get<GameStateMachine>().CurrentState);
                temp_game.Tap("firstButton");
                temp_game.Tap("tokenButton");
                Assert.NotNull(temp_game.Get<BoosterMachinePanel>().BoostersImage[0].sprite);
                Assert.True(temp_game.Exceptions.Count == 0, string.Join("\n", temp_game.Exceptions));
            }
        }

        [Fact]
        public void GoldAndGemsFollowTransactionsPersistAndRefuseShortOrUnpaidPurchasesWhileABundleGrantsEachItem()
        {
            using (var temp_game = Board())
            {
                var temp_transactions = temp_game.Get<TransactionManager>();
                var temp_answers = new List<bool>();

                temp_transactions.GiveGold(150);
                temp_transactions.GiveGems(30);
                Assert.True(temp_transactions.SpendAmountOfItem<GoldConsumable>(50));
                Assert.False(temp_transactions.SpendAmountOfItem<GemConsumable>(51));
                Items(temp_game).PurchaseItem("lootbox_mountain", temp_answers.Add, hideUIFailurePopup: true);
                Items(temp_game).PurchaseItem("gems_pack_1", temp_answers.Add);
                temp_game.Wait(1f);
                Assert.Equal(new[] { 200, 50 }, Wallet(temp_game));
                Assert.Equal(0, Items(temp_game).GetNumConsumableOwned<LootBoxConsumable>());
                StoreStandIn.Stub_PayNextPurchaseForTest();
                Items(temp_game).PurchaseItem("starter_bundle", temp_answers.Add);
                temp_game.Wait(1f);

                Assert.Equal(new[] { false, false, true }, temp_answers);
                Assert.Equal(new[] { 700, 100 }, Wallet(temp_game));
                Assert.Contains("coinAmount \"700\"", temp_game.Screen());
                Assert.Contains("jewelAmount \"100\"", temp_game.Screen());
                temp_game.Relaunch();
                Boot(temp_game);
                Assert.Equal(new[] { 700, 100 }, Wallet(temp_game));
                Assert.True(temp_game.Exceptions.Count == 0, string.Join("\n", temp_game.Exceptions));
            }
        }
    }
}
