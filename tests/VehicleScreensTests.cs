using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// JOBS.md 21-22: the vehicle's upgrade and cosmetics screens, reached with ON_VEHICLE_PRESSED
    /// true and false (issue 3's two vehicle menu states).
    /// </summary>
    public class VehicleScreensTests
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

        [Fact]
        public void UpgradeScreenShowsTheNextLevelsCostAndLevelsUpOnlyWhenGoldAndAllFourTokensCoverIt()
        {
            using (var temp_game = Board())
            {
                var temp_transactions = temp_game.Get<TransactionManager>();
                temp_transactions.GiveGold(100);
                temp_transactions.GiveEngineUpgradeToken(1);
                temp_transactions.GiveGripUpgradeToken(1);
                temp_transactions.GiveHandlingUpgradeToken(1);

                temp_game.Send("ON_VEHICLE_PRESSED", true);

                Assert.Equal(GameState.MENU_VEHICLE_UPGRADE, temp_game.Get<GameStateMachine>().CurrentState);
                var temp_screen = temp_game.Screen();
                Assert.Contains("goldAmountText \"200/200\"", temp_screen);
                Assert.Contains("bottomButtonText \"Level 2\"", temp_screen);
                Assert.Equal(4, Regex.Matches(temp_screen, "tokenRequiredText \"1\"").Count);
                Assert.DoesNotContain("[upgradeButton]", temp_screen);
                temp_game.Send("ON_VEHICLE_PRESSED", false);
                temp_transactions.GiveSuspensionUpgradeToken(1);
                temp_game.Send("ON_VEHICLE_PRESSED", true);
                temp_game.Tap("upgradeButton");
                Assert.Equal(2, temp_game.Get<GamePlayerService>().GetPlayerLevel());
                Assert.Contains("levelAmount \"2\"", temp_game.Screen());
                Assert.Contains("goldAmountText \"0/300\"", temp_game.Screen());
                temp_game.Relaunch();
                Boot(temp_game);
                Assert.Equal(2, temp_game.Get<GamePlayerService>().GetPlayerLevel());
                Assert.Equal(0, Items(temp_game).GetNumConsumableOwned<TokenSuspensionConsumable>() + Items(temp_game).GetNumConsumableOwned<GoldConsumable>());
                Assert.True(temp_game.Exceptions.Count == 0, string.Join("\n", temp_game.Exceptions));
            }
        }

        [Fact]
        public void CosmeticsTabsListOwnedAndLockedItemsAndAnEquippedItemIsSavedAndShownOnTheVehicle()
        {
            using (var temp_game = Board())
            {
                var temp_types = new[] { "skin", "wheel", "topper", "trail" };
                foreach (var temp_type in temp_types)
                {
                    Items(temp_game).PurchaseNonConsumableItem(Items(temp_game).GetItem<GCNonConsumableGameItem>(temp_type + "_common_1"));
                }

                temp_game.Send("ON_VEHICLE_PRESSED", false);

                Assert.Equal(GameState.MENU_VEHICLE_COSMETICS, temp_game.Get<GameStateMachine>().CurrentState);
                foreach (var temp_type in temp_types)
                {
                    temp_game.Tap(temp_type + "sTabButton");
                    var temp_displays = Object.FindObjectsOfType<CosmeticItemDisplay>();
                    Assert.Equal(9, temp_displays.Length);
                    Assert.Equal(new[] { temp_type + "_common_1", temp_type + "_default" }, temp_displays.Where(d => d.SelectButton.enabled).Select(d => d.CosmeticsUIDataItem.ItemID).OrderBy(i => i));
                    temp_game.Tap("cosmeticItemDisplays1/selectButton");
                    Assert.True(temp_game.Get<CosmeticsPanel>().GetComponentsInChildren<CosmeticItemDisplay>().Single(d => d.Equipped.enabled).CosmeticsUIDataItem.ItemID == temp_type + "_common_1");
                }
                var temp_preview = temp_game.Get<UpgradesCosmeticsPanel>().GetComponentsInChildren<Image>(true);
                Assert.Equal("wheel_common_1", temp_preview.Single(i => i.name == "frontWheelImage").sprite.name);
                Assert.Equal("topper_common_1", temp_preview.Single(i => i.name == "topperImage").sprite.name);
                temp_game.Relaunch();
                Boot(temp_game);
                foreach (var temp_type in temp_types)
                {
                    Assert.True(Items(temp_game).IsItemEquiped(Items(temp_game).GetItem<GCNonConsumableGameItem>(temp_type + "_common_1")));
                    Assert.False(Items(temp_game).IsItemEquiped(Items(temp_game).GetItem<GCNonConsumableGameItem>(temp_type + "_default")));
                }
                Assert.Contains(temp_game.Get<VehicleSkinDisplay>().GetComponentsInChildren<Transform>(true), t => t.name == "trail_common_1(Clone)");
                Assert.True(temp_game.Exceptions.Count == 0, string.Join("\n", temp_game.Exceptions));
            }
        }

        [Fact]
        public void CompletingASetUnlocksItsBonusByTapAndAToolboxButtonOpensItsBox()
        {
            using (var temp_game = Board())
            {
                for (int i = 1; i <= 7; i++)
                {
                    Items(temp_game).PurchaseNonConsumableItem(Items(temp_game).GetItem<GCNonConsumableGameItem>("wheel_common_" + i));
                }
                temp_game.Send("ON_VEHICLE_PRESSED", false);
                temp_game.Tap("wheelsTabButton");

                Assert.True(Items(temp_game).IsItemOwned("wheel_bonus"));
                temp_game.Tap("bonusCosmeticItem/tapToUnlock");
                temp_game.Send("ON_VEHICLE_PRESSED", true);
                temp_game.Send("ON_VEHICLE_PRESSED", false);
                temp_game.Tap("wheelsTabButton");
                Assert.DoesNotContain("[tapToUnlock]", temp_game.Screen());
                temp_game.Tap("bonusCosmeticItem/selectButton");
                Assert.True(Items(temp_game).IsItemEquiped(Items(temp_game).GetItem<GCNonConsumableGameItem>("wheel_bonus")));
                temp_game.Tap("paintboxButtonImage");
                Assert.Contains("lootBoxPanel", temp_game.Screen());
                Assert.Equal(0, Items(temp_game).GetNumConsumableOwned<GemConsumable>());
                Assert.True(temp_game.Exceptions.Count == 0, string.Join("\n", temp_game.Exceptions));
            }
        }
    }
}
