using System;
using System.Linq;
using Host;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests
{
    /// <summary>
    /// A run, from the order board's play button (city_order_1 in slot 0: city_map,
    /// small_stack of 3 packages, 60 seconds, reward 100 and tip 10) to its summary or game over.
    /// </summary>
    public class RunTests
    {
        /// <summary>Plays the job in slot 0 to GAME_PLAY.</summary>
        internal static void Play(GameSession a_game)
        {
            a_game.Tap("playButton");
            a_game.Wait(4f);
        }

        /// <summary>Plays the job in slot 0 over the finish line, to its summary.</summary>
        internal static void Deliver(GameSession a_game)
        {
            Play(a_game);
            a_game.Contact("VehicleManager", "finishLine");
            a_game.Wait(5f);
        }

        /// <summary>The road's first chunk (its collider is on the Road layer).</summary>
        internal static string Road(GameSession a_game)
        {
            return a_game.Get<MapGenerator>().GetComponentInChildren<EdgeCollider2D>().name;
        }

        /// <summary>The roof rack hits the road; the game over follows.</summary>
        internal static void Crash(GameSession a_game)
        {
            a_game.Contact("roofRackTransform", Road(a_game));
            a_game.Wait(3f);
        }

        /// <summary>The package falls off the vehicle onto the road.</summary>
        static void Drop(GameSession a_game, Package a_package)
        {
            var temp_namesakes = Engine.AllGameObjects().Where(o => o.activeInHierarchy && o.name == a_package.name).ToList();
            a_game.Contact(a_package.name + "#" + (temp_namesakes.IndexOf(a_package.gameObject) + 1), Road(a_game));
        }

        static readonly GameState[] s_toPlay = { GameState.LOAD, GameState.GAME_READY, GameState.GAME_COUNTDOWN, GameState.GAME_PLAY };

        /// <summary>
        /// The board's play button, tapped twice as an impatient player does, loads the
        /// job once (a change to the current state is ignored): the map, the vehicle and the
        /// order's stack are built, the countdown shows the time limit, then play starts.
        /// </summary>
        [Fact]
        public void PlayingAJobLoadsItOnceCountsDownAndPlays()
        {
            using (var temp_game = GameSession.Launch().PastTutorial())
            {
                Player.Tap("playButton");
                temp_game.Tap("playButton");

                Assert.Equal(GameState.GAME_COUNTDOWN, temp_game.States.Last());
                Assert.Contains("runTimerText \"60\"", temp_game.Screen());
                temp_game.Wait(3f);
                Assert.Equal(s_toPlay, temp_game.States);
                Assert.Equal(3, temp_game.Get<StackManager>().ActiveStackPackages.Count);
                Assert.True(temp_game.Get<VehicleManager>().IsActive);
                Assert.Contains("distanceText \"118\"", temp_game.Screen());
                Assert.Empty(temp_game.Exceptions);
            }
        }

        /// <summary>
        /// Gas turns the wheel motors forward, letting go lets the wheels coast, the brake
        /// at a standstill reverses; the distance left to the end is shown as the vehicle moves.
        /// </summary>
        [Fact]
        public void GasAndBrakeDriveTheWheelMotorsAndTheDistanceLeftIsShown()
        {
            using (var temp_game = GameSession.Launch().PastTutorial())
            {
                Play(temp_game);
                var temp_vehicle = temp_game.Get<VehicleManager>();
                var temp_wheels = temp_vehicle.GetComponentsInChildren<WheelJoint2D>();

                temp_game.Press("gasButton");
                Assert.All(temp_wheels, w => Assert.True(w.useMotor && w.motor.motorSpeed < 0f));
                temp_game.Release("gasButton");
                Assert.All(temp_wheels, w => Assert.False(w.useMotor));
                temp_game.Press("brakeButton");
                Assert.All(temp_wheels, w => Assert.True(w.useMotor && w.motor.motorSpeed > 0f));
                temp_game.Release("brakeButton");

                // The physics would carry it: 50 along, the end at 120 less the car's 2.
                temp_vehicle.transform.position = new Vector3(50f, 0f, 0f);
                temp_game.Wait(Session.c_frameSeconds);
                Assert.Contains("distanceText \"68\"", temp_game.Screen());
            }
        }

        /// <summary>
        /// A player whose level has the booster machine goes
        /// through it with two of the booster owned, and plays with it on the HUD; pressing it spends
        /// one of them, starts the booster and its button's fill, and the booster ends when its time
        /// is up (on the road, for those that wait to land).
        /// </summary>
        [Theory]
        [InlineData(typeof(TurboBoost), typeof(TurboBoostConsumable))]
        [InlineData(typeof(JumpGlide), typeof(JumpGlideConsumable))]
        [InlineData(typeof(MonsterMini), typeof(MonsterMiniConsumable))]
        [InlineData(typeof(BalloonStack), typeof(BalloonStackConsumable))]
        [InlineData(typeof(StackFreeze), typeof(StackFreezeConsumable))]
        public void EachBoosterLaunchesFromTheHudAndEndsOnItsTimer(Type a_booster, Type a_consumable)
        {
            using (var temp_game = GameSession.Launch().PastTutorial())
            {
                ServiceLocator.GetService<GamePlayerService>().SetPlayerLevel(14);
                var temp_item = (GCConsumableGameItem)temp_game.Items.GameItemsDataList.First(a_consumable.IsInstanceOfType);
                temp_game.Items.PurchaseConsumableItem(temp_item, null, 2, true);
                temp_game.Tap("playButton");
                Assert.Equal(GameState.MENU_BOOSTER_MACHINE, temp_game.States.Single());
                temp_game.Tap("firstButton");
                temp_game.Tap("goButton");
                temp_game.Wait(3f);
                temp_game.Contact("frontWheelCollider", Road(temp_game));
                temp_game.Contact("backWheelCollider", Road(temp_game));
                var temp_booster = (IActiveBooster)Object.FindObjectOfType(a_booster);

                Player.Tap("boosterHUDButtons0");
                temp_game.Wait(0.5f);
                Assert.Equal(1, typeof(GameItemsConfig).GetMethod("GetNumConsumableOwned").MakeGenericMethod(a_consumable).Invoke(temp_game.Items, null));
                Assert.True(temp_booster.IsActive());
                Assert.True(temp_game.Get<StackManager>().IsStackEnhanced);
                Assert.InRange(Player.Find("boosterHUDButtons0/circleFill").GetComponent<Image>().fillAmount, 0.01f, 0.99f);

                temp_game.Wait(6f);
                Assert.False(temp_booster.IsActive());
                Assert.False(temp_game.Get<StackManager>().IsStackEnhanced);
                Assert.True(Player.Find("boosterHUDButtons0/finished").activeInHierarchy);
                Assert.Equal(GameState.GAME_PLAY, temp_game.States.Last());
                Assert.Empty(temp_game.Exceptions);
            }
        }

        /// <summary>Pause stops the run timer; resume plays on and the timer runs again.</summary>
        [Fact]
        public void PauseStopsTheRunTimerAndResumePlaysOn()
        {
            using (var temp_game = GameSession.Launch().PastTutorial())
            {
                Play(temp_game);
                var temp_timer = temp_game.Get<RunTimer>();

                temp_game.Tap("pauseButton");
                float temp_left = temp_timer.CurrentTimeSeconds;
                temp_game.Wait(5f);
                Assert.Equal(GameState.GAME_PAUSE, temp_game.States.Last());
                Assert.Equal(temp_left, temp_timer.CurrentTimeSeconds);
                temp_game.Tap("resumeButton");
                Assert.Equal(GameState.GAME_PLAY, temp_game.States.Last());
                Assert.InRange(temp_timer.CurrentTimeSeconds, temp_left - 1.1f, temp_left - 0.9f);
            }
        }

        /// <summary>
        /// The finish line completes the run: the reward plus the tip for each package
        /// still on the vehicle (one fell off) is paid and counted, the order's slot goes on its
        /// timer (past level 1), and once the vehicle stops the delivery-success panel shows.
        /// </summary>
        [Fact]
        public void TheFinishLinePaysRewardAndTipsShowsTheSummaryAndPutsTheSlotOnItsTimer()
        {
            using (var temp_game = GameSession.Launch().PastTutorial())
            {
                var temp_player = ServiceLocator.GetService<GamePlayerService>();
                temp_player.SetPlayerLevel(2);
                int temp_gold = temp_game.Items.GetNumConsumableOwned<GoldConsumable>();
                Play(temp_game);
                Drop(temp_game, temp_game.Get<StackManager>().ActiveStackPackages.Last());

                temp_game.Contact("VehicleManager", "finishLine");
                while (!temp_game.Screen().Contains("deliverySuccessPanel")) temp_game.Wait(Session.c_frameSeconds);
                // The summary's result button waits for the tips to count and the banner to end.
                Assert.DoesNotMatch("\\[(homeButton|upgradesButton|freeBoxButton|specialPackageDeliveryButton)\\]", temp_game.Screen());
                temp_game.Wait(4f);

                Assert.Equal(s_toPlay.Concat(new[] { GameState.GAME_COMPLETE, GameState.MENU_SUMMARY }), temp_game.States);
                Assert.Equal(temp_gold + 100 + 2 * 10, temp_game.Items.GetNumConsumableOwned<GoldConsumable>());
                Assert.Equal(2, temp_player.Data.TotalPackagesDelivered);
                Assert.True(temp_player.Data.SlotData[0].IsTimer());
                Assert.False(temp_game.Get<VehicleManager>().IsActive);
                Assert.Contains("deliverySuccessPanel", temp_game.Screen());
                Assert.Contains("coinsEarnedText \"100\"", temp_game.Screen());
                Assert.Contains("tipAmountText \"20\"", temp_game.Screen());
                Assert.Matches("\\[(homeButton|upgradesButton|freeBoxButton|specialPackageDeliveryButton)\\]", temp_game.Screen());
                Assert.Contains("goldAmountText \"" + (temp_gold + 120) + "/", temp_game.Screen());
                Assert.Empty(temp_game.Exceptions);
            }
        }

        /// <summary>
        /// With gold and the four tokens covering the next level, the summary
        /// offers the upgrade after the special package's box; the level-up panel's home button
        /// leads on to the VIP track, and the level is paid once.
        /// </summary>
        [Fact]
        public void TheSummarysUpgradeLevelsUpOnceAndTheLevelUpPanelLeadsOn()
        {
            using (var temp_game = GameSession.Launch().PastTutorial())
            {
                var temp_transactions = temp_game.Get<TransactionManager>();
                temp_transactions.GiveEngineUpgradeToken(1);
                temp_transactions.GiveGripUpgradeToken(1);
                temp_transactions.GiveHandlingUpgradeToken(1);
                temp_transactions.GiveSuspensionUpgradeToken(1);
                Deliver(temp_game);
                temp_game.Tap("specialPackageDeliveryButton");
                temp_game.Tap("screenSizedButton");
                while (temp_game.Screen().Contains("[nextButton]")) temp_game.Tap("nextButton");
                temp_game.Tap("doneButton");
                int temp_gold = temp_game.Items.GetNumConsumableOwned<GoldConsumable>();

                temp_game.Tap("upgradeButton");
                temp_game.Tap("goHomeButton");

                Assert.Equal(GameState.VIP, temp_game.State);
                Assert.DoesNotContain("deliverySuccessPanel", temp_game.Screen());
                Assert.Equal(2, temp_game.Get<GamePlayerService>().GetPlayerLevel());
                Assert.Equal(temp_gold - 200, temp_game.Items.GetNumConsumableOwned<GoldConsumable>());
                Assert.Empty(temp_game.Exceptions);
            }
        }

        /// <summary>
        /// A crash (the roof rack on the road), the last package lost and the time
        /// running out each fail the run, with its reason, and open the game-over panel.
        /// </summary>
        [Fact]
        public void ACrashTheLastPackageLostAndATimeOutEachFailTheRun()
        {
            using (var temp_game = GameSession.Launch().PastTutorial())
            {
                Play(temp_game);
                Crash(temp_game);
                Assert.Equal(RunResult.CRASH_FAIL, AnalyticsHelper.LastFailResult);
                Assert.Contains("gameOverRetryPanel", temp_game.Screen());

                temp_game.Tap("yesButton");
                temp_game.Wait(3f);
                foreach (var temp_package in temp_game.Get<StackManager>().ActiveStackPackages.ToList())
                {
                    Drop(temp_game, temp_package);
                }
                temp_game.Wait(3f);
                Assert.Equal(RunResult.PACKAGE_FAIL, AnalyticsHelper.LastFailResult);
                Assert.Contains("gameOverRetryPanel", temp_game.Screen());

                temp_game.Tap("yesButton");
                temp_game.Wait(66f);
                Assert.Equal(RunResult.TIME_FAIL, AnalyticsHelper.LastFailResult);
                Assert.Contains("gameOverRetryPanel", temp_game.Screen());
                Assert.Equal(3, temp_game.States.Count(s => s == GameState.GAME_FAIL));
                Assert.Equal(GameState.GAME_FAIL, temp_game.States.Last());
                Assert.Empty(temp_game.Exceptions);
            }
        }

        /// <summary>
        /// Once a run has failed nothing else ends it: a crash repeating every frame (the vehicle
        /// upside down), then its last package lost and the finish line reached before the game
        /// over, leave one crash fail, no completion and no reward.
        /// </summary>
        [Fact]
        public void AFailedRunStaysFailedThoughTheCrashRepeatsAndTheFinishLineIsReached()
        {
            using (var temp_game = GameSession.Launch().PastTutorial())
            {
                int temp_gold = temp_game.Items.GetNumConsumableOwned<GoldConsumable>();
                Play(temp_game);
                var temp_vehicle = temp_game.Get<VehicleManager>();

                temp_vehicle.transform.rotation = Quaternion.Euler(0f, 0f, 180f);
                temp_game.Wait(0.5f);
                temp_vehicle.transform.rotation = Quaternion.identity;
                foreach (var temp_package in temp_game.Get<StackManager>().ActiveStackPackages.ToList())
                {
                    Drop(temp_game, temp_package);
                }
                temp_game.Contact("VehicleManager", "finishLine");
                temp_game.Wait(3f);

                Assert.Equal(s_toPlay.Concat(new[] { GameState.GAME_FAIL }), temp_game.States);
                Assert.Equal(RunResult.CRASH_FAIL, AnalyticsHelper.LastFailResult);
                Assert.Equal(temp_gold, temp_game.Items.GetNumConsumableOwned<GoldConsumable>());
            }
        }

        /// <summary>
        /// From the game-over panel retry replays the job and no goes home to the board;
        /// with the booster machine, the boosters used are kept for gems, refused with too few
        /// gems (the gem offer shows), or kept for an ad; each goes back to the booster machine.
        /// </summary>
        [Fact]
        public void AfterAFailRetryGoHomeOrKeepTheBoostersForGemsOrAnAd()
        {
            using (var temp_game = GameSession.Launch().PastTutorial())
            {
                Play(temp_game);
                Crash(temp_game);
                temp_game.Tap("yesButton");
                temp_game.Wait(3f);
                Assert.Equal(s_toPlay.Concat(new[] { GameState.GAME_FAIL }).Concat(s_toPlay.Skip(1)), temp_game.States);
                Crash(temp_game);
                temp_game.Tap("noButton");
                Assert.Equal(GameState.MENU_WORKORDER_SELECT, temp_game.States.Last());
                Assert.Contains("[playButton]", temp_game.Screen());

                ServiceLocator.GetService<GamePlayerService>().SetPlayerLevel(14);
                temp_game.Items.PurchaseConsumableItem(temp_game.Items.GameItemsDataList.OfType<StackFreezeConsumable>().First(), null, 1, true);
                temp_game.Tap("playButton");
                temp_game.Tap("firstButton");
                Action temp_playAndFail = () =>
                {
                    temp_game.Tap("goButton");
                    temp_game.Wait(3f);
                    temp_game.Tap("boosterHUDButtons0");
                    Crash(temp_game);
                    Assert.Equal(0, temp_game.Items.GetNumConsumableOwned<StackFreezeConsumable>());
                };
                temp_playAndFail();
                temp_game.Tap("gemButton");
                Assert.Equal(GameState.MENU_BOOSTER_MACHINE, temp_game.States.Last());
                Assert.Equal(15, temp_game.Items.GetNumConsumableOwned<GemConsumable>());
                Assert.Equal(1, temp_game.Items.GetNumConsumableOwned<StackFreezeConsumable>());

                temp_playAndFail();
                temp_game.Items.SpendAmountOfItem<GemConsumable>(11);
                temp_game.Tap("gemButton");
                Assert.Equal(GameState.GAME_FAIL, temp_game.States.Last());
                Assert.Equal(4, temp_game.Items.GetNumConsumableOwned<GemConsumable>());
                Assert.True(temp_game.Get<NotEnoughGemsPanel>() != null);
                temp_game.Tap("adButton");
                Assert.Equal(GameState.MENU_BOOSTER_MACHINE, temp_game.States.Last());
                Assert.Equal(1, temp_game.Items.GetNumConsumableOwned<StackFreezeConsumable>());
                Assert.Empty(temp_game.Exceptions);
            }
        }
    }
}
