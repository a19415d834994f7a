/*
 * Drives the shop and loot boxes through a game session past its tutorial, tapping screen paths
 * and comparing what the player owns before and after. Owned reads a four-number tally: gold,
 * gems, all upgrade and booster tokens together, and owned cosmetics. Reveal taps through the loot
 * panel and records each group of slots, which Slots parses from the screen text. Add turns those
 * slots into the expected tally, so each box test compares Add(before, groups) with Owned
 * afterwards. The index order of Owned and Add must stay the same for these comparisons to hold.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine.Purchasing;
using Xunit;

namespace Game.Tests
{
    /// <summary>The shop, the gem offer when gems run short, and loot boxes.</summary>
    public class ShopAndLootTests
    {
        /// <summary>Gold, gems, upgrade and booster tokens, cosmetics owned.</summary>
        static int[] Owned(GameSession a_game)
        {
            var temp_items = a_game.Items;
            // The five token kinds are summed into one entry to match Add, which counts any "x1"
            // slot as one token of whichever kind.
            return new[]
            {
                temp_items.GetNumConsumableOwned<GoldConsumable>(), temp_items.GetNumConsumableOwned<GemConsumable>(),
                temp_items.GetNumConsumableOwned<TokenEngineConsumable>() + temp_items.GetNumConsumableOwned<TokenGripConsumable>()
                    + temp_items.GetNumConsumableOwned<TokenHandlingConsumable>() + temp_items.GetNumConsumableOwned<TokenSuspensionConsumable>()
                    + temp_items.GetNumConsumableOwned<BoosterTokenConsumable>(),
                temp_items.GameItemsDataList.Count(i => i is ICosmeticItem && temp_items.IsItemOwned(i)),
            };
        }

        /// <summary>
        /// Taps through the open loot panel (Next shows four slots at a time, then Done): each group
        /// of slots as shown, an amount, "equip" for a cosmetic or "ad" for a slot behind an ad
        /// (watched first when a_watchAds).
        /// </summary>
        static List<string[]> Reveal(GameSession a_game, bool a_watchAds)
        {
            var temp_groups = new List<string[]>();
            // Each pass of the loop shows the next group, and the loop ends once Next is no longer
            // on screen, so a box with a single group yields one entry.
            while (a_game.Screen().Contains("[nextButton]"))
            {
                a_game.Tap("nextButton");
                // Only the first four slots are checked for ads, and only when a_watchAds is set.
                // The slots are read afresh on each pass, so a slot already revealed is not tapped
                // again.
                for (int i = 0; i < 4 && a_watchAds; i++)
                {
                    if (Slots(a_game)[i] == "ad") a_game.Tap("lootBoxItemDisplays" + i + "/adButton");
                }
                // The group is recorded after the ad taps, so a watched slot is listed by what it
                // revealed rather than as "ad".
                temp_groups.Add(Slots(a_game));
            }
            a_game.Tap("doneButton");
            return temp_groups;
        }

        /// <summary>
        /// Reads the slots in screen order. A slot name followed by a bracketed button yields the
        /// button name without "Button", so [adButton] gives "ad" and [equipButton] gives "equip".
        /// A slot followed by amountText yields the quoted text, so amountText "50" gives "50".
        /// Only one digit may follow the display name.
        /// </summary>
        static string[] Slots(GameSession a_game)
        {
            return Regex.Matches(a_game.Screen(), "lootBoxItemDisplays\\d\\s+(\\[(\\w+)Button\\]|amountText \"([^\"]*)\")").Cast<Match>()
                .Select(m => m.Groups[2].Success ? m.Groups[2].Value : m.Groups[3].Value).ToArray();
        }

        /// <summary>What the slots shown add to what was owned (50 gold, 5 gems, a token, a cosmetic; nothing behind an ad).</summary>
        static int[] Add(int[] a_owned, IEnumerable<string[]> a_groups, int a_gemsSpent = 0)
        {
            // Example: owned {100, 20, 0, 0}, slots "50", "5", "x1", "ad" and a_gemsSpent 0 give
            // {150, 25, 1, 0}. Any other slot text, "ad" included, adds nothing, so an unlisted
            // amount makes the comparison fail.
            var temp_slots = a_groups.SelectMany(g => g).ToList();
            return new[]
            {
                a_owned[0] + 50 * temp_slots.Count(s => s == "50"), a_owned[1] - a_gemsSpent + 5 * temp_slots.Count(s => s == "5"),
                a_owned[2] + temp_slots.Count(s => s == "x1"), a_owned[3] + temp_slots.Count(s => s == "equip"),
            };
        }

        [Fact]
        public void ShopOpensOnOffersSwitchesTabsAndSellsCoinsForGems()
        {
            using (var temp_game = GameSession.Launch().PastTutorial())
            {
                temp_game.Send("ON_SHOP_PRESSED");

                Assert.Equal(GameState.MENU_SHOP, temp_game.State);
                Assert.Contains("titleText \"Starter bundle\"", temp_game.Screen());
                temp_game.Tap("coinsTabButton");
                // The selected tab's button shows as disabled, which is how the test knows the
                // switch took.
                Assert.Contains("[coinsTabButton] (disabled)", temp_game.Screen());
                Assert.Contains("descriptionText \"Pile of coins\"", temp_game.Screen());
                Assert.DoesNotContain("Starter bundle", temp_game.Screen());
                // A session past its tutorial holds 100 gold and 20 gems, as the gem-offer test
                // shows. So {600, 10} means the first coin item traded 10 gems for 500 gold.
                temp_game.Tap("ShopItem(Clone)/buyButton#1");
                Assert.Equal(new[] { 600, 10 }, Owned(temp_game).Take(2));
                Assert.Contains("coinAmount \"600\"", temp_game.Screen());
                Assert.Empty(temp_game.Exceptions);
            }
        }

        [Fact]
        public void FreeBoxOpensAfterAnAdItsAdsDoubleTheLootThenItsTimerRuns()
        {
            using (var temp_game = GameSession.Launch().PastTutorial())
            {
                temp_game.Send("ON_SHOP_PRESSED");
                temp_game.Tap("lootBoxTabButton");
                var temp_before = Owned(temp_game);

                temp_game.Tap("ShopItem(Clone)/buyButton#1");
                var temp_groups = Reveal(temp_game, true);

                Assert.Single(temp_groups);
                // With ads watched, no slot of the free box may still be behind an ad.
                Assert.DoesNotContain("ad", temp_groups[0]);
                Assert.Equal(Add(temp_before, temp_groups), Owned(temp_game));
                // The pattern accepts 00:30:00 or any 00:29:xx, allowing for time passing between
                // opening the box and reading the screen.
                Assert.Matches("timerValueDisplay\\s+valueText \"00:(30:00|29:)", temp_game.Screen());
                // A second tap while the timer runs opens no panel and grants nothing.
                temp_game.Tap("ShopItem(Clone)/buyButton#1");
                Assert.DoesNotContain("lootBoxPanel", temp_game.Screen());
                Assert.Equal(Add(temp_before, temp_groups), Owned(temp_game));
            }
        }

        [Fact]
        public void StoreItemsFailUnpaidAndAPaidVipPassOpensTheVipBox()
        {
            using (var temp_game = GameSession.Launch().PastTutorial())
            {
                var temp_requested = new List<string>();
                // Records each store request by item ID. While a purchase is unpaid, this request
                // is its only effect.
                temp_game.Items.OnIAPGameItemRequested += (a_item, a_amount, a_receipt, a_origin) => temp_requested.Add(a_item.ID);
                temp_game.Send("ON_SHOP_PRESSED");
                var temp_before = Owned(temp_game);

                // Taps, in order: the offers tab, its offer's buy button, two shop items on that
                // tab, then the gems tab and its first pack. The four buys must request their
                // items in the order asserted below.
                foreach (var temp_button in new[] { "offersTabButton", "OfferItem(Clone)/buyButton#1", "ShopItem(Clone)/buyButton#1", "ShopItem(Clone)/buyButton#2", "gemsTabButton", "ShopItem(Clone)/buyButton#1" })
                {
                    temp_game.Tap(temp_button);
                }

                Assert.Equal(new[] { "starter_bundle", "remove_ads", "vip_pass", "gems_pack_1" }, temp_requested);
                Assert.Equal(temp_before, Owned(temp_game));
                Assert.False(temp_game.Items.IsItemOwned("vip_pass"));
                // Marks only the next store purchase as paid, so the repeated VIP pass buy is the
                // one that completes.
                StoreStandIn.Stub_PayNextPurchaseForTest();
                temp_game.Tap("offersTabButton");
                temp_game.Tap("ShopItem(Clone)/buyButton#2");
                Assert.True(temp_game.Items.IsItemOwned("vip_pass"));
                // VIP_STATE with Origin.NONE opens the VIP screen. Its claim button opens the VIP
                // box, which is revealed without watching ads.
                temp_game.Send("VIP_STATE", Origin.NONE);
                temp_game.Tap("vipReward/claimButton");
                var temp_groups = Reveal(temp_game, false);
                Assert.Single(temp_groups);
                Assert.Equal(Add(temp_before, temp_groups), Owned(temp_game));
                // The game returns to the VIP state once the box is done.
                Assert.Equal(GameState.VIP, temp_game.State);
                Assert.Empty(temp_game.Exceptions);
            }
        }

        [Fact]
        public void TooFewGemsShowTheGemOfferAndBuyNothing()
        {
            using (var temp_game = GameSession.Launch().PastTutorial())
            {
                temp_game.Send("ON_SHOP_PRESSED");
                temp_game.Tap("lootBoxTabButton");

                // The fourth loot item costs more than the 20 gems held, so the gem offer opens in
                // place of the loot panel.
                temp_game.Tap("ShopItem(Clone)/buyButton#4");

                Assert.Matches("NotEnoughGemsPanel(.|\\n)*descriptionText \"Chest of gems\"", temp_game.Screen());
                Assert.DoesNotContain("lootBoxPanel", temp_game.Screen());
                Assert.Equal(new[] { 100, 20 }, Owned(temp_game).Take(2));
                temp_game.Tap("closeButton");
                Assert.DoesNotContain("NotEnoughGemsPanel", temp_game.Screen());
                temp_game.Tap("ShopItem(Clone)/buyButton#4");
                // The gem offer's gems button also closes the panel.
                temp_game.Tap("NotEnoughGemsPanel/gemsButton");
                Assert.DoesNotContain("NotEnoughGemsPanel", temp_game.Screen());
            }
        }

        [Fact]
        public void BoughtBoxIsRolledGrantedSavedAndShownFourAtATime()
        {
            using (var temp_game = GameSession.Launch().PastTutorial())
            {
                // This makes 120 gems in all. The third box's price, 60, is passed to Add as gems
                // spent.
                temp_game.Get<TransactionManager>().GiveGems(100);
                temp_game.Send("ON_SHOP_PRESSED");
                temp_game.Tap("lootBoxTabButton");
                var temp_before = Owned(temp_game);

                temp_game.Tap("ShopItem(Clone)/buyButton#3");
                var temp_groups = Reveal(temp_game, false);

                // Eight slots are shown as two groups of four, so Next is tapped twice.
                Assert.Equal(new[] { 4, 4 }, temp_groups.Select(g => g.Length));
                Assert.Contains("[lootBoxTabButton] (disabled)", temp_game.Screen());
                Assert.DoesNotContain("lootBoxPanel", temp_game.Screen());
                var temp_after = Add(temp_before, temp_groups, 60);
                Assert.Equal(temp_after, Owned(temp_game));
                // The same tally after a relaunch shows the grant was saved and not only
                // displayed.
                temp_game.Relaunch().ToGame();
                Assert.Equal(temp_after, Owned(temp_game));
            }
        }

        [Fact]
        public void ALostBoxGrantsWhatItsRollShowsButNotWhatIsBehindItsAds()
        {
            using (var temp_game = GameSession.Launch().PastTutorial())
            {
                var temp_before = Owned(temp_game);

                // The box is opened directly by event, as after a dropped challenge, without
                // passing through the shop.
                temp_game.Send("ON_OPEN_LOOT_BOX_PRESSED", LootBoxType.LOST_BOX, Origin.DROPPED_CHALLENGE);
                var temp_lost = Reveal(temp_game, false);

                // Ads are not watched, so the two ad slots stay "ad" and Add counts nothing for
                // them.
                Assert.Equal(2, temp_lost[0].Count(s => s == "ad"));
                Assert.Equal(Add(temp_before, temp_lost), Owned(temp_game));
                Assert.Empty(temp_game.Exceptions);
            }
        }
    }
}
