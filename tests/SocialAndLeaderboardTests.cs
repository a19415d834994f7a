/*
 * Drives the leaderboards, social rewards, sharing and the ratings prompt through a game session,
 * checking screen text, saved player data and gem counts. Gems reads the gem count, so reward
 * tests compare it before and after a series of taps. The leaderboard and reward tests connect
 * through the dressings7 prompt's facebookConnect button and then tap the follow-up buttons. The
 * ratings test sets the player level directly and reads the saved prompt flags.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>Leaderboards, social rewards, sharing and the ratings prompt.</summary>
    public class SocialAndLeaderboardTests
    {
        static int Gems(GameSession a_game)
        {
            return a_game.Items.GetNumConsumableOwned<GemConsumable>();
        }

        [Fact]
        public void AFinishedRunsScoreShowsOnTheWeeklyAndFriendsBoards()
        {
            using (var temp_game = GameSession.Launch().PastTutorial())
            {
                temp_game.Tap("leaderboardButton");
                // Connects through the leaderboard's Facebook button before any run, so the
                // delivered score is posted under that identity.
                temp_game.Tap("leaderboardPanel/facebookButton");
                temp_game.Tap("dressings7/facebookConnect");
                temp_game.Tap("closeButton");
                temp_game.Tap("firstButton");
                temp_game.Tap("backButton");
                temp_game.Tap("firstButton"); // The new identity's save: keep this device's.
                RunTests.Deliver(temp_game);
                // The score to find on the boards is the player's saved total of delivered
                // packages, read after the run.
                var temp_score = temp_game.Get<GamePlayerService>().Data.TotalPackagesDelivered;

                // Still signed in, the next launch loads the boards with the saved score.
                temp_game.Relaunch().ToGame().Wait(5f);
                temp_game.Tap("leaderboardButton");
                // The pattern needs place 1, a name of "Player" plus one word, and the exact
                // score, with only whitespace between them.
                Assert.Matches("placeText \"1\"\\s+nameText \"Player \\w+\"\\s+scoreText \"" + temp_score + "\"", temp_game.Screen());
                temp_game.Tap("friendsTabButton");
                Assert.Matches("placeText \"1\"\\s+nameText \"Player \\w+\"\\s+scoreText \"" + temp_score + "\"", temp_game.Screen());
                Assert.Empty(temp_game.Exceptions);
            }
        }

        [Fact]
        public void WithTheServerDownTheLeaderboardShowsItsFailure()
        {
            using (var temp_game = GameSession.Launch())
            {
                // The server is stopped before the tutorial and the connect, so the boards have
                // nothing to load from.
                temp_game.StopServer();
                temp_game.PastTutorial();
                temp_game.Tap("leaderboardButton");
                temp_game.Tap("leaderboardPanel/facebookButton");
                temp_game.Tap("dressings7/facebookConnect");
                temp_game.Tap("closeButton");

                Assert.Contains("bodyText \"The leaderboards could not be loaded.\"", temp_game.Screen());
                // No rows appear at all, not even an empty place entry.
                Assert.DoesNotContain("placeText", temp_game.Screen());
                temp_game.Tap("firstButton");
                // Dismissing the failure returns the game to the order board state.
                Assert.Equal(GameState.MENU_WORKORDER_SELECT, temp_game.State);
            }
        }

        [Fact]
        public void EachSocialEngagementPaysItsRewardOnce()
        {
            using (var temp_game = GameSession.Launch().PastTutorial())
            {
                var temp_gems = Gems(temp_game);
                temp_game.Tap("settingsButton");
                // The Facebook like is listed twice. The three taps together add only 10 gems, so
                // the repeated like pays nothing.
                foreach (var temp_engagement in new[] { "facebookLike", "newsletter", "facebookLike" })
                {
                    temp_game.Tap(temp_engagement == "facebookLike" ? "facebookLikeBeanButton" : "newsletterSignupButton");
                    // The prompt shows the one option it asks for; a claimed one goes straight to its page.
                    if (temp_game.Screen().Contains("dressings7"))
                    {
                        Assert.Matches("dressings7\\s+\\[" + temp_engagement + "\\]\\s+titleText", temp_game.Screen());
                        temp_game.Tap("dressings7/" + temp_engagement);
                    }
                    // Waits one second so that a claim popup has time to appear before the check
                    // below.
                    temp_game.Wait(1f);
                    if (temp_game.Screen().Contains("claimTitleText")) temp_game.Tap("firstButton");
                }
                Assert.Equal(temp_gems + 10, Gems(temp_game));

                // Following on Twitter opens the game's constant link and pays nothing, since the
                // count below still reads +10.
                temp_game.Tap("twitterFollowDalmeTorButton");
                Assert.Equal(GameConstants.URL_TWITTER_DALMETOR, Application.OpenedURLs.Last());
                // A cancelled Facebook login pays nothing; the connect after it pays once.
                Facebook.Unity.FB.Stub_CancelNextLogin = true;
                temp_game.Tap("facebookButton");
                temp_game.Tap("dressings7/facebookConnect");
                Assert.Equal(temp_gems + 10, Gems(temp_game));
                temp_game.Tap("facebookButton");
                temp_game.Tap("dressings7/facebookConnect");
                temp_game.Tap("closeButton");
                temp_game.Tap("firstButton");
                // The connect that succeeds pays 5 gems, making 10 + 5 = 15.
                Assert.Equal(temp_gems + 15, Gems(temp_game));
                Assert.Empty(temp_game.Exceptions);
            }
        }

        [Fact]
        public void TheShareButtonSharesAScreenshot()
        {
            using (var temp_game = GameSession.Launch().PastTutorial())
            {
                temp_game.Tap("vehicleButton");
                temp_game.Tap("nativeShareButton");

                var temp_file = Assert.Single(NativeShare.Stub_SharedFiles);
                // Exactly one file was shared, saved directly under the persistent data path.
                Assert.Equal(Application.persistentDataPath, Path.GetDirectoryName(temp_file));
                // The file's first four bytes must be the ones listed, so an empty or truncated
                // file fails here.
                Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, File.ReadAllBytes(temp_file).Take(4));
            }
        }

        [Fact]
        public void TheRatingsPromptOpensOnceAtEachOfItsLevels()
        {
            using (var temp_game = GameSession.Launch().PastTutorial())
            {
                var temp_shown = new System.Collections.Generic.List<bool>();
                // Levels 3, 3, 4, 7 in turn. The prompt must show at the first 3, skip the repeat
                // and level 4, and show again at 7.
                foreach (var temp_level in new[] { 3, 3, 4, 7 })
                {
                    temp_game.Get<GamePlayerService>().SetPlayerLevel(temp_level);
                    temp_game.Send("ON_CHANGE_WORKORDER_SELECT_STATE");
                    // A Yes button on screen means the prompt showed. It is dismissed with No and
                    // then Close so the next pass starts clean.
                    temp_shown.Add(temp_game.Screen().Contains("[yesButton]"));
                    if (temp_shown.Last())
                    {
                        temp_game.Tap("noButton");
                        temp_game.Tap("closeButton");
                    }
                }

                Assert.Equal(new[] { true, false, false, true }, temp_shown);
                // Two of the five saved flags are set, one for each prompt shown, and they are the
                // first two.
                Assert.Equal(new[] { true, true, false, false, false }, temp_game.Get<GamePlayerService>().Data.RatingPopupBools);
            }
        }
    }
}
