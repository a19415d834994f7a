using FyberPlugin;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>JOBS.md 35: rewarded adverts and the interstitial after a run.</summary>
    public class AdvertTests
    {
        /// <summary>A first launch played through the tutorial to the order board.</summary>
        static GameSession Board()
        {
            var temp_game = GameSession.Launch();
            temp_game.Tap("acceptButton");
            for (int i = 0; i < 1800 && temp_game.Get<GameStateMachine>() == null; i++) temp_game.Wait(Host.Session.c_frameSeconds);
            temp_game.Wait(10f);
            temp_game.Tap("firstButton");
            temp_game.Press("gasButton");
            temp_game.Wait(3f);
            temp_game.Contact("VehicleManager", "finishLine");
            temp_game.Release("gasButton");
            temp_game.Wait(10f);
            for (int i = 0; i < 5 && temp_game.Screen().Contains("[firstButton]"); i++) temp_game.Tap("firstButton");
            return temp_game;
        }

        [Fact]
        public void ARewardedAdvertPaysOnlyWhenOneIsAvailable()
        {
            using (var temp_game = Board())
            {
                temp_game.Send("ON_SHOP_PRESSED");
                temp_game.Tap("lootBoxTabButton");
                Fyber.Stub_AdsAvailable = false;
                temp_game.Tap("ShopItem(Clone)/buyButton#1");
                Assert.Contains("Sorry, there is no advert right now.", temp_game.Screen());
                Assert.DoesNotContain("lootBoxPanel", temp_game.Screen());
                temp_game.Tap("closeButton");
                Assert.Contains("watchAdDisplay", temp_game.Screen());

                Fyber.Stub_AdsAvailable = true;
                temp_game.Tap("ShopItem(Clone)/buyButton#1");
                Assert.Contains("lootBoxPanel", temp_game.Screen());
                Assert.True(temp_game.Exceptions.Count == 0, string.Join("\n", temp_game.Exceptions));
            }
        }

        [Fact]
        public void AnInterstitialPlaysAsThePlayerLeavesTheResultsOfARun()
        {
            using (var temp_game = Board())
            {
                temp_game.Get<TutorialManager>().SetComplete(TutorialStep.LEVEL_UP);
                temp_game.Tap("playButton");
                temp_game.Wait(5f);
                temp_game.Press("gasButton");
                temp_game.Wait(3f);
                temp_game.Contact("VehicleManager", "finishLine");
                temp_game.Release("gasButton");
                temp_game.Wait(3f);
                temp_game.Tap("specialPackageDeliveryButton");
                temp_game.Tap("screenSizedButton");
                while (temp_game.Screen().Contains("[nextButton]")) temp_game.Tap("nextButton");
                temp_game.Tap("doneButton");
                Assert.Equal(0, PlayerPrefs.GetInt("UserProperty_INT_ADS_COMPLETED"));

                temp_game.Tap("homeButton");
                Assert.Equal(1, PlayerPrefs.GetInt("UserProperty_INT_ADS_COMPLETED"));
                Assert.Equal(GameState.MENU_WORKORDER_SELECT, temp_game.Get<GameStateMachine>().CurrentState);
                Assert.True(temp_game.Exceptions.Count == 0, string.Join("\n", temp_game.Exceptions));
            }
        }
    }
}
