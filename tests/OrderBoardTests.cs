/*
 * Puts a session on the order board at a chosen level and checks each slot two ways: the work
 * order id saved in the player data, and the slot's block of the screen dump. Level 2 fills three
 * slots, a trashed slot stays empty until the board is entered again, and a delivered slot waits
 * out a timer. Timers are skipped with gems or an ad, and a locked slot is bought with gems.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Host;
using Xunit;

namespace Game.Tests
{
    /// <summary>The order board, its slots, their timers and their states.</summary>
    public class OrderBoardTests
    {
        /// <summary>A first launch played through the tutorial run to the board, then the board entered again at a_level.</summary>
        internal static GameSession ToBoard(int a_level)
        {
            // The level is set after the tutorial, then the board is entered again with
            // WORKORDER_SELECT_STATE, so the slots are filled for a_level. The one-second wait
            // passes before the caller reads the board.
            var temp_game = GameSession.Launch().PastTutorial();
            temp_game.Get<GamePlayerService>().SetPlayerLevel(a_level);
            temp_game.Send("WORKORDER_SELECT_STATE", true, false);
            temp_game.Wait(1f);
            return temp_game;
        }

        /// <summary>The lines of the screen under a slot of the board.</summary>
        static string Slot(GameSession a_game, int a_index)
        {
            // Matches the slot's header line and each following line indented by at least six
            // spaces, stopping at the first shallower line. With a_index 2 this gives
            // orderBoardSlotDisplayList2 and its nested lines; with no such header it gives an
            // empty string.
            return Regex.Match(a_game.Screen(), "orderBoardSlotDisplayList" + a_index + "\n(      .*\n)*").Value;
        }

        static string[] Orders(GameSession a_game)
        {
            return a_game.Get<GamePlayerService>().Data.SlotData.Select(s => s.WorkOrderId).ToArray();
        }

        [Fact]
        public void BoardFillsOpenSlotsForTheLevelSelectsOneAndShowsTheSameAfterARestart()
        {
            using (var temp_game = ToBoard(2))
            {
                var temp_orders = Orders(temp_game);
                var temp_repository = (WorkOrderRepository)DataAssets.Load(typeof(WorkOrderRepository), null);
                // Level 2 fills exactly the first three slots with three different orders whose
                // minimum level is at most 2; every later slot stays empty.
                Assert.Equal(3, temp_orders.Take(3).Distinct().Count(o => o != "" && temp_repository.GetOrderByID(o).MinLevel <= 2));
                Assert.All(temp_orders.Skip(3), o => Assert.Equal("", o));
                var temp_gold = temp_repository.GetOrderByID(temp_orders[2]).CoinReward.ToString();
                Assert.Contains("goldAwardAmountText \"" + temp_gold + "\"", Slot(temp_game, 2));

                temp_game.Tap("orderBoardSlotDisplayList2/activeDisplay");

                Assert.Same(temp_game.Get<OrderBoardManager>().GetSlotItemByIndex(2), temp_game.Get<OrderBoardManager>().SelectedOrderBoardSlot);
                Assert.Contains("goldAmountText \"" + temp_gold + "\"", temp_game.Screen());
                // The nine slot blocks are kept so that the board after the relaunch can be
                // compared with them line for line.
                var temp_board = Enumerable.Range(0, 9).Select(i => Slot(temp_game, i)).ToList();

                temp_game.Relaunch().ToGame().Wait(1f);

                Assert.Equal(temp_orders, Orders(temp_game));
                Assert.Equal(temp_board, Enumerable.Range(0, 9).Select(i => Slot(temp_game, i)));
                Assert.Empty(temp_game.Exceptions);
            }
        }

        [Fact]
        public void TrashingEmptiesASlotUntilTheNextVisitAndEachFreeSlotShowsItsState()
        {
            using (var temp_game = ToBoard(2))
            {
                // At level 2, slot 3 waits for level 3. Slot 4 holds only the bare unavailable
                // display, since the anchored pattern allows no other line in its block.
                Assert.Contains("lockedLevelText \"3\"", Slot(temp_game, 3));
                Assert.Matches("^orderBoardSlotDisplayList4\n *\\[unavailiableDisplay\\]\n$", Slot(temp_game, 4));

                // Trashing slot 1 empties it at once and shows it as unlockable for 20 gems;
                // meanwhile slot 3 loses its locked display.
                temp_game.Send("RUN_REFRESH_REQUEST", 1);

                Assert.Equal("", Orders(temp_game)[1]);
                Assert.Contains("unlockableDisplay", Slot(temp_game, 1));
                Assert.Contains("gemCostText \"20\"", Slot(temp_game, 1));
                Assert.DoesNotContain("lockedDisplay", Slot(temp_game, 3));

                // Entering the board again refills the trashed slot and restores slot 3's level
                // lock.
                temp_game.Send("WORKORDER_SELECT_STATE", false, false);

                Assert.NotEqual("", Orders(temp_game)[1]);
                Assert.Contains("activeDisplay", Slot(temp_game, 1));
                Assert.Contains("lockedLevelText \"3\"", Slot(temp_game, 3));
                Assert.Empty(temp_game.Exceptions);
            }
        }

        [Fact]
        public void ADeliveredOrdersSlotCountsDownEachSecondAndGetsANewOrderWhenDue()
        {
            using (var temp_game = ToBoard(2))
            {
                var temp_slot = temp_game.Get<GamePlayerService>().Data.SlotData[0];

                RunTests.Deliver(temp_game);
                temp_game.Tap("skipButton");

                Assert.True(temp_slot.IsTimer());
                Assert.Matches("timeToWaitText \"00:0[45]:", Slot(temp_game, 0));
                temp_game.Tap("orderBoardSlotDisplayList0/timerDisplay");
                Assert.DoesNotContain("[deleteButton]", temp_game.Screen());
                temp_slot.SetTimer(DateTime.UtcNow.AddSeconds(-100.5).ToFileTimeUtc());
                temp_game.Send("UPDATE_TIMERS", DateTime.UtcNow);
                Assert.Contains("timeToWaitText \"00:03:19\"", Slot(temp_game, 0));

                temp_slot.SetTimer(DateTime.UtcNow.AddSeconds(-300).ToFileTimeUtc());
                temp_game.Send("UPDATE_TIMERS", DateTime.UtcNow);

                Assert.True(temp_slot.IsWorkOrder());
                Assert.Contains("activeDisplay", Slot(temp_game, 0));
                Assert.Empty(temp_game.Exceptions);
            }
        }

        [Fact]
        public void ASlotTimerIsSkippedWithEnoughGemsOrAnAdButNotWithTooFewGems()
        {
            using (var temp_game = ToBoard(2))
            {
                var temp_items = temp_game.Items;
                var temp_slot = temp_game.Get<GamePlayerService>().Data.SlotData[0];
                RunTests.Deliver(temp_game);
                temp_game.Tap("skipButton");
                // The board starts with 20 gems, so spending 16 leaves 4, too few for the skip.
                // The skip then only reports the shortfall, once.
                temp_items.SpendAmountOfItem<GemConsumable>(16);

                var temp_short = 0;
                ServiceLocator.GetService<MessageService>().Subscribe("PLAYER_HAS_INSUFFICIENT_GEMS", d => temp_short++);

                temp_game.Tap("skipTimerGemsButton");

                Assert.True(temp_slot.IsTimer());
                Assert.Equal(4, temp_items.GetNumConsumableOwned<GemConsumable>());
                Assert.Equal(1, temp_short);

                // With 10 gems the skip succeeds and leaves 5, so it cost 5 here.
                AppMain.CurrentTransactionManager.GiveGems(6);
                temp_game.Tap("skipTimerGemsButton");

                Assert.True(temp_slot.IsWorkOrder());
                Assert.Equal(5, temp_items.GetNumConsumableOwned<GemConsumable>());
                Assert.Contains("activeDisplay", Slot(temp_game, 0));

                RunTests.Deliver(temp_game);
                temp_game.Tap("skipButton");
                Assert.True(temp_slot.IsTimer());
                // The ad skip spends no gems; five seconds pass before the slot is checked.
                temp_game.Tap("skipTimerAdvertButton");
                temp_game.Wait(5f);

                Assert.True(temp_slot.IsWorkOrder());
                Assert.Equal(5, temp_items.GetNumConsumableOwned<GemConsumable>());
                Assert.Empty(temp_game.Exceptions);
            }
        }

        [Fact]
        public void ALockedSlotIsBoughtWithGemsOnlyWhenThePlayerHasEnough()
        {
            using (var temp_game = ToBoard(2))
            {
                var temp_items = temp_game.Items;

                // With 20 gems the tap buys nothing and spends nothing.
                temp_game.Tap("orderBoardSlotDisplayList3/unavailiableDisplay");

                Assert.Equal("", Orders(temp_game)[3]);
                Assert.Equal(20, temp_items.GetNumConsumableOwned<GemConsumable>());

                // At 50 gems the purchase goes through and leaves 10, a price of 40; slot 4 then
                // shows the next unlock at level 5.
                AppMain.CurrentTransactionManager.GiveGems(30);
                temp_game.Tap("orderBoardSlotDisplayList3/unavailiableDisplay");

                Assert.NotEqual("", Orders(temp_game)[3]);
                Assert.Equal(10, temp_items.GetNumConsumableOwned<GemConsumable>());
                Assert.Contains("activeDisplay", Slot(temp_game, 3));
                Assert.Contains("lockedLevelText \"5\"", Slot(temp_game, 4));
                Assert.Empty(temp_game.Exceptions);
            }
        }
    }
}
