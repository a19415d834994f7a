/*
 * Drives the vehicle menus: the upgrade screen with ON_VEHICLE_PRESSED true and the cosmetics
 * screen with false. Currency, tokens and items are granted directly through TransactionManager
 * and the item store before the screens are read. Sending the other value and then the first again
 * rebuilds a screen, which the tests use to show a change made in between. Two tests relaunch
 * afterwards to show that a level or equipped items were saved.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The vehicle's upgrade and cosmetics screens, reached with ON_VEHICLE_PRESSED true and
    /// false (the two vehicle menu states).
    /// </summary>
    public class VehicleScreensTests
    {
        [Fact]
        public void UpgradeScreenShowsTheNextLevelsCostAndLevelsUpOnlyWhenGoldAndAllFourTokensCoverIt()
        {
            using (var temp_game = GameSession.Launch().PastTutorial())
            {
                var temp_transactions = temp_game.Get<TransactionManager>();
                // The 100 starting gold plus 100 makes 200, the level 2 price shown as 200/200.
                // Only three of the four tokens are given.
                temp_transactions.GiveGold(100);
                temp_transactions.GiveEngineUpgradeToken(1);
                temp_transactions.GiveGripUpgradeToken(1);
                temp_transactions.GiveHandlingUpgradeToken(1);

                temp_game.Send("ON_VEHICLE_PRESSED", true);

                Assert.Equal(GameState.MENU_VEHICLE_UPGRADE, temp_game.State);
                var temp_screen = temp_game.Screen();
                Assert.Contains("goldAmountText \"200/200\"", temp_screen);
                Assert.Contains("bottomButtonText \"Level 2\"", temp_screen);
                // Each of the four tokens is needed once. With the suspension token missing, no
                // upgrade button is shown.
                Assert.Equal(4, Regex.Matches(temp_screen, "tokenRequiredText \"1\"").Count);
                Assert.DoesNotContain("[upgradeButton]", temp_screen);
                // Switching to cosmetics and back rebuilds the upgrade screen, so the new token is
                // counted.
                temp_game.Send("ON_VEHICLE_PRESSED", false);
                temp_transactions.GiveSuspensionUpgradeToken(1);
                temp_game.Send("ON_VEHICLE_PRESSED", true);
                temp_game.Tap("upgradeButton");
                Assert.Equal(2, temp_game.Get<GamePlayerService>().GetPlayerLevel());
                Assert.Contains("levelAmount \"2\"", temp_game.Screen());
                // Level 2 took all 200 gold, and the next level asks 300.
                Assert.Contains("goldAmountText \"0/300\"", temp_game.Screen());
                temp_game.Relaunch().ToGame();
                Assert.Equal(2, temp_game.Get<GamePlayerService>().GetPlayerLevel());
                // Both amounts must be zero after the relaunch, so the spent gold and token stayed
                // spent.
                Assert.Equal(0, temp_game.Items.GetNumConsumableOwned<TokenSuspensionConsumable>() + temp_game.Items.GetNumConsumableOwned<GoldConsumable>());
                Assert.Empty(temp_game.Exceptions);
            }
        }

        [Fact]
        public void CosmeticsTabsListOwnedAndLockedItemsAndAnEquippedItemIsSavedAndShownOnTheVehicle()
        {
            using (var temp_game = GameSession.Launch().PastTutorial())
            {
                var temp_types = new[] { "skin", "wheel", "topper", "trail" };
                foreach (var temp_type in temp_types)
                {
                    // Buys the first common item of each type, so each tab has one owned item
                    // besides the default.
                    temp_game.Items.PurchaseNonConsumableItem(temp_game.Items.GetItem<GCNonConsumableGameItem>(temp_type + "_common_1"));
                }

                temp_game.Send("ON_VEHICLE_PRESSED", false);

                Assert.Equal(GameState.MENU_VEHICLE_COSMETICS, temp_game.State);
                foreach (var temp_type in temp_types)
                {
                    // Tab names are the type plus "s", such as wheelsTabButton.
                    temp_game.Tap(temp_type + "sTabButton");
                    var temp_displays = Object.FindObjectsOfType<CosmeticItemDisplay>();
                    Assert.Equal(9, temp_displays.Length);
                    // Of the nine displays, only the owned default and common_1 have enabled
                    // select buttons. They are compared sorted by ID.
                    Assert.Equal(new[] { temp_type + "_common_1", temp_type + "_default" }, temp_displays.Where(d => d.SelectButton.enabled).Select(d => d.CosmeticsUIDataItem.ItemID).OrderBy(i => i));
                    temp_game.Tap("cosmeticItemDisplays1/selectButton");
                    // After tapping the second display, exactly one display may show as equipped,
                    // and it must be common_1.
                    Assert.True(temp_game.Get<CosmeticsPanel>().GetComponentsInChildren<CosmeticItemDisplay>().Single(d => d.Equipped.enabled).CosmeticsUIDataItem.ItemID == temp_type + "_common_1");
                }
                var temp_preview = temp_game.Get<UpgradesCosmeticsPanel>().GetComponentsInChildren<Image>(true);
                // The vehicle preview shows the equipped wheel and topper sprites, named by item
                // ID.
                Assert.Equal("wheel_common_1", temp_preview.Single(i => i.name == "frontWheelImage").sprite.name);
                Assert.Equal("topper_common_1", temp_preview.Single(i => i.name == "topperImage").sprite.name);
                temp_game.Relaunch().ToGame();
                foreach (var temp_type in temp_types)
                {
                    Assert.True(temp_game.Items.IsItemEquiped(temp_game.Items.GetItem<GCNonConsumableGameItem>(temp_type + "_common_1")));
                    Assert.False(temp_game.Items.IsItemEquiped(temp_game.Items.GetItem<GCNonConsumableGameItem>(temp_type + "_default")));
                }
                // The equipped trail is shown on the vehicle as a clone of the trail_common_1
                // object.
                Assert.Contains(temp_game.Get<VehicleSkinDisplay>().GetComponentsInChildren<Transform>(true), t => t.name == "trail_common_1(Clone)");
                Assert.Empty(temp_game.Exceptions);
            }
        }

        [Fact]
        public void CompletingASetUnlocksItsBonusByTapAndAToolboxButtonOpensItsBox()
        {
            using (var temp_game = GameSession.Launch().PastTutorial())
            {
                // A player who opened many boxes: every common cosmetic but the set's last wheel.
                foreach (var temp_id in new[] { "skin", "wheel", "topper", "trail" }.SelectMany(t => Enumerable.Range(1, 7).Select(i => t + "_common_" + i)).Where(i => i != "wheel_common_7"))
                {
                    temp_game.Items.PurchaseNonConsumableItem(temp_game.Items.GetItem<GCNonConsumableGameItem>(temp_id));
                }
                // The 20 starting gems plus 160 makes 180. Each paintbox costs 20, as the check
                // below reads, so exactly nine boxes can be paid for.
                temp_game.Get<TransactionManager>().GiveGems(160);
                temp_game.Send("ON_VEHICLE_PRESSED", false);
                temp_game.Tap("wheelsTabButton");
                var temp_boxes = 0;
                // Opens boxes until the missing wheel drops, capped at nine.
                for (; temp_boxes < 9 && !temp_game.Items.IsItemOwned("wheel_common_7"); temp_boxes++)
                {
                    temp_game.Tap("paintboxButtonImage");
                    temp_game.Tap("nextButton");
                    temp_game.Tap("doneButton");
                }

                // Example: if the wheel dropped in the third box, 180 - 60 = 120 gems remain.
                Assert.Equal(180 - 20 * temp_boxes, temp_game.Items.GetNumConsumableOwned<GemConsumable>());
                // Completing the wheel set grants the bonus wheel at once, but it still needs a
                // tap to unlock.
                Assert.True(temp_game.Items.IsItemOwned("wheel_bonus"));
                temp_game.Tap("bonusCosmeticItem/tapToUnlock");
                // Going to the upgrade screen and back rebuilds the tab, so the unlock state is
                // read afresh.
                temp_game.Send("ON_VEHICLE_PRESSED", true);
                temp_game.Send("ON_VEHICLE_PRESSED", false);
                temp_game.Tap("wheelsTabButton");
                Assert.DoesNotContain("[tapToUnlock]", temp_game.Screen());
                temp_game.Tap("bonusCosmeticItem/selectButton");
                Assert.True(temp_game.Items.IsItemEquiped(temp_game.Items.GetItem<GCNonConsumableGameItem>("wheel_bonus")));
                temp_game.Tap("trailsTabButton");
                // Equipping a trail after the bonus wheel checks that the other tabs still equip
                // by display index.
                temp_game.Tap("cosmeticItemDisplays2/selectButton");
                Assert.True(temp_game.Items.IsItemEquiped(temp_game.Items.GetItem<GCNonConsumableGameItem>("trail_common_2")));
                Assert.Empty(temp_game.Exceptions);
            }
        }
    }
}
