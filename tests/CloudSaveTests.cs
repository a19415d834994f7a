using System.IO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The player's data in the cloud, across two devices of one account.</summary>
    public class CloudSaveTests
    {
        /// <summary>Connects Facebook from the settings, claims its reward and goes back to the board.</summary>
        static void ConnectFacebook(GameSession a_game)
        {
            a_game.Tap("settingsButton");
            a_game.Tap("facebookButton");
            a_game.Tap("dressings7/facebookConnect");
            a_game.Tap("closeButton");
            a_game.Tap("firstButton");
            a_game.Tap("backButton");
        }

        static int Gold(GameSession a_game)
        {
            return a_game.Items.GetNumConsumableOwned<GoldConsumable>();
        }

        [Fact]
        public void AConflictKeepsTheChosenSaveAndANewerCloudSaveIsTaken()
        {
            using (var temp_game = GameSession.Launch().PastTutorial())
            {
                var temp_device = Application.persistentDataPath;
                // Device A earns gold, then links Facebook: the account's save is the older one.
                AppMain.CurrentTransactionManager.GiveGold(1000);
                ConnectFacebook(temp_game);
                Assert.Contains("DataConflictScreenLoader/localButtonText", temp_game.Screen());
                temp_game.Tap("firstButton");
                Assert.Equal(1100, Gold(temp_game));

                // Device B, new, links the same account and takes the cloud's save; then buys coins.
                Directory.Move(temp_device, temp_device + "A");
                temp_game.Relaunch().PastTutorial();
                Assert.Equal(100, Gold(temp_game));
                ConnectFacebook(temp_game);
                temp_game.Tap("secondButton");
                Assert.Equal(1100, Gold(temp_game));
                temp_game.Send("ON_SHOP_PRESSED");
                temp_game.Tap("coinsTabButton");
                temp_game.Tap("ShopItem(Clone)/buyButton#1");
                Assert.Equal(1600, Gold(temp_game));

                // Device A again, unchanged since its save: it takes B's newer save as it starts.
                Directory.Move(temp_device, temp_device + "B");
                Directory.Move(temp_device + "A", temp_device);
                temp_game.Relaunch().ToGame().Wait(2f);
                Assert.Equal(1600, Gold(temp_game));
                Assert.DoesNotContain("DataConflictScreenLoader", temp_game.Screen());
                Assert.Empty(temp_game.Exceptions);
            }
        }
    }
}
