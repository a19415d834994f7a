using FyberPlugin;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>Rewarded adverts and the interstitial after a run.</summary>
    public class AdvertTests
    {
        [Fact]
        public void ARewardedAdvertPaysOnlyWhenOneIsAvailable()
        {
            using (var temp_game = GameSession.Launch().PastTutorial())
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
                Assert.Empty(temp_game.Exceptions);
            }
        }

        [Fact]
        public void AnInterstitialPlaysAsThePlayerLeavesTheResultsOfARun()
        {
            using (var temp_game = GameSession.Launch().PastTutorial())
            {
                temp_game.Get<TutorialManager>().SetComplete(TutorialStep.LEVEL_UP);
                RunTests.Deliver(temp_game);
                temp_game.Tap("specialPackageDeliveryButton");
                temp_game.Tap("screenSizedButton");
                while (temp_game.Screen().Contains("[nextButton]")) temp_game.Tap("nextButton");
                temp_game.Tap("doneButton");
                // The count is still zero after the results' done button, so the 1 below comes
                // from leaving with home.
                Assert.Equal(0, PlayerPrefs.GetInt("UserProperty_INT_ADS_COMPLETED"));

                temp_game.Tap("homeButton");
                Assert.Equal(1, PlayerPrefs.GetInt("UserProperty_INT_ADS_COMPLETED"));
                Assert.Equal(GameState.MENU_WORKORDER_SELECT, temp_game.State);
                Assert.Empty(temp_game.Exceptions);
            }
        }
    }
}
