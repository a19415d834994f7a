using System;
using System.Linq;
using Host;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests
{
    /// <summary>The lost-package challenge, and the tutorial a first launch plays.</summary>
    public class LostPackageAndTutorialTests
    {
        /// <summary>
        /// With the lost-package slot the tutorial grants (the board tip's Okay is its
        /// request press) and 2 of the 3 packages found, the lost package lies at the city map's
        /// spawn point; one picked up in a failed run is not
        /// credited, one picked up in a won run is; the full challenge's box is claimed from the
        /// board (LOOT_REQUEST), which spends the packages and locks it until its time is up.
        /// </summary>
        [Fact]
        public void ALostPackageFoundInAWonRunCountsAndTheFullChallengeIsClaimedThenUnlocksAfterItsTime()
        {
            using (var temp_game = GameSession.Launch().PastTutorial())
            {
                var temp_items = temp_game.Items;
                var temp_player = ServiceLocator.GetService<GamePlayerService>();
                temp_items.PurchaseConsumableItem(temp_items.GameItemsDataList.OfType<LostPackageConsumable>().First(), null, 2, true);
                RunTests.Play(temp_game);
                Assert.Equal(Player.Find("LostPackageSpawnPoint(Clone)").transform.position, Player.Find("LostPackage(Clone)").transform.position);

                temp_game.Contact("VehicleManager", "LostPackage(Clone)");
                RunTests.Crash(temp_game);
                temp_game.Tap("yesButton");
                temp_game.Wait(3f);
                Assert.Equal(2, temp_items.GetNumConsumableOwned<LostPackageConsumable>());
                temp_game.Contact("VehicleManager", "LostPackage(Clone)");
                temp_game.Contact("VehicleManager", "finishLine");
                temp_game.Wait(5f);
                temp_game.Tap("skipButton");
                Assert.Contains("droppedPackageAmountText \"3/3\"", temp_game.Screen());

                temp_game.Tap("claimButton");
                Assert.Equal(0, temp_items.GetNumConsumableOwned<LostPackageConsumable>());
                Assert.Equal(LockState.LOCKED, (LockState)temp_player.Data.LostBoxChallengeState);
                Assert.Contains("lootBoxPanel", temp_game.Screen());
                temp_player.Data.LostBoxChallengeLockStartTime = DateTime.UtcNow.AddSeconds(-300).ToFileTimeUtc();
                temp_game.Wait(1f);
                Assert.Equal(LockState.UNLOCKED, (LockState)temp_player.Data.LostBoxChallengeState);
                Assert.Contains("droppedPackageAmountText \"0/3\"", temp_game.Screen());
                Assert.Empty(temp_game.Exceptions);
            }
        }

        /// <summary>
        /// A first launch plays the tutorial run (its story popup starts it; the HUD has
        /// only the pedals), its outro leads to the board with its tip popup; each step is recorded
        /// as it is done: the story run, the board tip and the delivery tip (shown), then the first
        /// special delivery and, once its box is opened, its clearing.
        /// </summary>
        [Fact]
        public void TheFirstLaunchPlaysTheTutorialRunItsPopupsAndTipsAndRecordsEachStep()
        {
            using (var temp_game = GameSession.Launch())
            {
                Func<string> temp_steps = () =>
                {
                    var temp_tutorial = Object.FindObjectOfType<TutorialManager>();
                    return string.Join(",", Enum.GetValues(typeof(TutorialStep)).Cast<TutorialStep>().Where(temp_tutorial.IsComplete));
                };
                temp_game.Tap("acceptButton");
                temp_game.ToGame().Wait(10f);

                Assert.Equal(new[] { GameState.TUTORIAL_INTRO, GameState.TUTORIAL_LOAD, GameState.TUTORIAL_READY, GameState.TUTORIAL_START }, temp_game.States);
                Assert.Contains("bodyText \"Irma needs her packages! Drive them to her house.\"", temp_game.Screen());
                Assert.Equal("", temp_steps());
                temp_game.Tap("firstButton");
                Assert.Equal(GameState.TUTORIAL_PLAY, temp_game.States.Last());
                Assert.Contains("[gasButton]", temp_game.Screen());
                Assert.DoesNotContain("runTimer", temp_game.Screen());
                Assert.DoesNotContain("boosterHUDButtons", temp_game.Screen());

                temp_game.Contact("VehicleManager", "finishLine");
                temp_game.Wait(10f);
                Assert.Equal(new[] { GameState.TUTORIAL_COMPLETE, GameState.TUTORIAL_OUTRO, GameState.MENU_WORKORDER_SELECT }, temp_game.States.Skip(5));
                Assert.Equal("STORY_RUN", temp_steps());
                Assert.Contains("titleText \"Deliver every package to earn coins.\"", temp_game.Screen());
                temp_game.Tap("firstButton");
                Assert.Equal("STORY_RUN,ORDER_BOARD_TIP_POPUP,ORDER_DELIVERY_TIP", temp_steps());
                Assert.True(Player.Find("tutorialOrderDeliver").activeInHierarchy);
                temp_game.Tap("shopButton");
                temp_game.Tap("backButton");
                Assert.True(Player.Find("tutorialOrderSpecial").activeInHierarchy);

                RunTests.Deliver(temp_game);
                Assert.Equal("STORY_RUN,ORDER_BOARD_TIP_POPUP,ORDER_DELIVERY_TIP,ORDER_SPECIAL_DELIVERY", temp_steps());
                temp_game.Tap("specialPackageDeliveryButton");
                Assert.Equal("STORY_RUN,ORDER_BOARD_TIP_POPUP,ORDER_DELIVERY_TIP,ORDER_SPECIAL_DELIVERY,ORDER_SPECIAL_CLEARED", temp_steps());
                Assert.Empty(temp_game.Exceptions);
            }
        }
    }
}
