/*
 * Tests how the game boots from remote config and asset bundles, which bundle group a run swaps
 * in, and what the analytics providers and debug-console options record. Copy clones
 * streaming-asset folders into a temporary directory, RemoteBundles writes a remote config JSON
 * that points at such a copy with hash prefixes rewritten, and the REMOTE_CONFIG_FILE environment
 * variable tells a launch to fetch that file. Hash then reads back which config each bundle was
 * actually loaded with, so a prefix shows whether the remote or the local set won. Each test that
 * sets environment variables or makes folders clears and deletes them in finally, so later tests
 * don't inherit them.
 */
using System;
using System.IO;
using System.Linq;
using AssetBundleManagement;
using AssetBundleManagement.ConfigData;
using Facebook.Unity;
using Firebase.Analytics;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>Remote config, asset bundles, analytics and the debug console's options.</summary>
    public class ServicesTests
    {
        /// <summary>
        /// Consent given after reading it a while (the app's clock, on which remote config's use of
        /// a fetch is judged, runs on), then frames until the game scene is up.
        /// </summary>
        static void ToGame(GameSession a_game)
        {
            a_game.Wait(2f);
            // The consent panel is not always on screen, so the tap is made only when its button
            // is shown.
            if (a_game.Screen().Contains("[acceptButton]")) a_game.Tap("acceptButton");
            a_game.ToGame();
        }

        /// <summary>The hash of the bundle as it was loaded.</summary>
        static string Hash(string a_bundle)
        {
            AssetBundleConfig temp_config;
            // Returns null when the bundle has no loaded config.
            return AssetBundleLoadedConfig.TryGetLoadedConfig(a_bundle, out temp_config) ? temp_config.Hash : null;
        }

        /// <summary>
        /// The remote config the stand-in fetches: bundles at a_url, described as the local config
        /// describes them but with hashes starting a_hashStart.
        /// </summary>
        static void RemoteBundles(string a_file, string a_url, string a_hashStart)
        {
            var temp_config = JObject.Parse(File.ReadAllText(Path.Combine(AssetBundleGroupConfig.AssetBundleLoadPath, "firebaseJson.txt")));
            foreach (var temp_bundle in temp_config["m_assetBundleConfigs"])
            {
                // Only the leading characters are replaced and the length is kept: with
                // a_hashStart "aaaa", a hash of length n keeps its last n-4 characters behind the
                // four a's. Tests can then tell a remote load from a local one by the prefix
                // alone.
                temp_bundle["Hash"] = a_hashStart + ((string)temp_bundle["Hash"]).Substring(a_hashStart.Length);
            }
            // The written file has two keys, the base URL the bundles are fetched from and the
            // rewritten bundle config.
            File.WriteAllText(a_file, new JObject { ["asset_bundle_url"] = a_url, ["asset_bundle_config"] = temp_config }.ToString());
        }

        /// <summary>A copy of a folder of the game's streaming assets (the bundles when none is named), less the files named.</summary>
        static string Copy(string a_to, string a_folder = "AssetBundles", params string[] a_without)
        {
            var temp_from = Path.Combine(Application.streamingAssetsPath, a_folder);
            // Exclusions match bare file names, so a name in a_without drops every file of that
            // name in any subfolder.
            foreach (var temp_file in Directory.GetFiles(temp_from, "*", SearchOption.AllDirectories).Where(f => !a_without.Contains(Path.GetFileName(f))))
            {
                // The relative path keeps the source tree's layout under a_to.
                var temp_copy = Path.Combine(a_to, Path.GetRelativePath(temp_from, temp_file));
                Directory.CreateDirectory(Path.GetDirectoryName(temp_copy));
                File.Copy(temp_file, temp_copy);
            }
            // Returning the destination lets callers pass the copy straight into Path.Combine or
            // an environment variable.
            return a_to;
        }

        [Fact]
        public void RemoteConfigIsFetchedAtBootAndItsBundlesAreUsedOnlyOnceFetched()
        {
            // The "N" format gives 32 hex digits without hyphens, so each run gets its own folder.
            var temp_folder = Path.Combine(Path.GetTempPath(), "remote-" + Guid.NewGuid().ToString("N"));
            var temp_file = Path.Combine(Copy(temp_folder), "remote_config.json");
            // The first local entry's hash, read before any remote file exists, is the baseline a
            // launch that ignores the fetch must keep.
            var temp_localHash = (string)JObject.Parse(File.ReadAllText(Path.Combine(AssetBundleGroupConfig.AssetBundleLoadPath, "firebaseJson.txt")))["m_assetBundleConfigs"][0]["Hash"];
            try
            {
                RemoteBundles(temp_file, "file://" + temp_folder, "aaaa");
                Environment.SetEnvironmentVariable("REMOTE_CONFIG_FILE", temp_file);
                // The first launch must still load the local hash though the remote file is set;
                // the second, default launch must load the "aaaa" bundles and persist the remote
                // URL.
                using (var temp_game = GameSession.Launch("none"))
                {
                    ToGame(temp_game);
                    Assert.Equal(temp_localHash, Hash("dynamic"));
                }
                using (var temp_game = GameSession.Launch())
                {
                    ToGame(temp_game);
                    Assert.StartsWith("aaaa", Hash("dynamic"));
                    Assert.Equal("file://" + temp_folder, File.ReadAllText(Path.Combine(Application.persistentDataPath, "AssetBundleConfigUrl.gc")));
                    Assert.Empty(temp_game.Exceptions);
                }
            }
            finally
            {
                Environment.SetEnvironmentVariable("REMOTE_CONFIG_FILE", null);
                // Recursive delete also removes the copied bundles.
                Directory.Delete(temp_folder, true);
            }
        }

        [Fact]
        public void ARunInAnotherEnvironmentSwapsItsBundleGroupAndTheGameTakesAssetsAndSpritesByName()
        {
            using (var temp_game = GameSession.Launch().PastTutorial())
            {
                var temp_bundles = ServiceLocator.GetService<AssetLoader>().GetCurrentLoadedAssetBundles();
                // Keys are sorted because the dictionary's order isn't fixed; before a run, jungle
                // is the loaded group.
                Assert.Equal(new[] { "dynamic", "jungle", "large" }, temp_bundles.Keys.OrderBy(k => k));

                temp_game.Tap("playButton");
                temp_game.Wait(5f);

                // Starting the city_map job replaces jungle with city while dynamic and large
                // stay.
                Assert.Equal(new[] { "city", "dynamic", "large" }, temp_bundles.Keys.OrderBy(k => k));
                var temp_background = temp_bundles["city"].LoadAsset<Material>("backgroundMaterial");
                // ReferenceEquals requires the very material instance loaded from the bundle, not
                // an equal copy.
                Assert.Contains(UnityEngine.Object.FindObjectsOfType<Renderer>(), r => ReferenceEquals(r.sharedMaterial, temp_background));
                Assert.Equal("bean_head", SpriteRepositoryController.Instance.GetSprite<DynamicSpriteRepository>("bean_head").name);
            }
        }

        [Fact]
        public void AMissingBundleFallsBackFromRemoteToCachedToLocalAndFailsWhenAllDo()
        {
            var temp_folder = Path.Combine(Path.GetTempPath(), "bundles-" + Guid.NewGuid().ToString("N"));
            var temp_file = Path.Combine(temp_folder, "remote_config.json");
            try
            {
                // The config file sits beside the copied "remote" folder, not inside it.
                Copy(Path.Combine(temp_folder, "remote"));
                Environment.SetEnvironmentVariable("REMOTE_CONFIG_FILE", temp_file);
                RemoteBundles(temp_file, "file://" + Path.Combine(temp_folder, "remote"), "aaaa");
                using (var temp_game = GameSession.Launch())
                {
                    ToGame(temp_game);
                    Assert.StartsWith("aaaa", Hash("dynamic"));

                    // A newer remote set that can't be reached: the cached remote set loads.
                    RemoteBundles(temp_file, "file://" + Path.Combine(temp_folder, "gone"), "bbbb");
                    // The "bbbb" config points at a folder that was never created, so the relaunch
                    // must fall back to the cached "aaaa" set.
                    temp_game.Relaunch();
                    ToGame(temp_game);
                    Assert.StartsWith("aaaa", Hash("dynamic"));
                }

                // On a new device nothing is cached: the local bundles load, and one missing there too fails the boot.
                Environment.SetEnvironmentVariable("UNITY_STREAMING_ASSETS_PATH", Copy(Path.Combine(temp_folder, "device"), ".", "tutorial"));
                using (var temp_game = GameSession.Launch())
                {
                    ToGame(temp_game);
                    // No AppMain means the boot stopped at the failed bundle.
                    Assert.Null(temp_game.Get<AppMain>());
                    Assert.False(Hash("dynamic").StartsWith("bbbb"));
                    Assert.Contains(temp_game.Exceptions, e => e.Contains("AssetBundleLoadException") && e.Contains("tutorial"));
                }
            }
            finally
            {
                Environment.SetEnvironmentVariable("REMOTE_CONFIG_FILE", null);
                Environment.SetEnvironmentVariable("UNITY_STREAMING_ASSETS_PATH", null);
                Directory.Delete(temp_folder, true);
            }
        }

        [Fact]
        public void GameEventsAndUserPropertiesReachEveryAnalyticsProvider()
        {
            using (var temp_game = GameSession.Launch())
            {
                ToGame(temp_game);
                temp_game.Send("ON_EMAIL_SUBSCRIBE");

                // The tutorial's first step is a predefined event, which each provider names its own way.
                Assert.Contains(FirebaseAnalytics.Stub_LoggedEvents, e => e.Key == "onboarding_step");
                Assert.Contains("fb_mobile_tutorial_completion", FB.Stub_LoggedEvents);
                Assert.Contains(UnityEngine.Analytics.Analytics.Stub_LoggedEvents, e => e.Key == "EventTutorialComplete");
                Assert.Contains(FirebaseAnalytics.Stub_LoggedEvents, e => e.Key == "newsletter_signup");
                Assert.Contains("newsletter_signup", FB.Stub_LoggedEvents);
                Assert.Contains(UnityEngine.Analytics.Analytics.Stub_LoggedEvents, e => e.Key == "newsletter_signup");
                // A single launch in this session gives a launch count of "1".
                Assert.Equal("1", FirebaseAnalytics.Stub_UserProperties["launch_count"]);
                Assert.Empty(temp_game.Exceptions);
            }
        }

        [Fact]
        public void DebugConsoleOptionsAwardCoinsAndGemsToThePlayer()
        {
            using (var temp_game = GameSession.Launch())
            {
                ToGame(temp_game);
                SROptions.Current.Award1000Coins();
                SROptions.Current.Award20Gems();
                // The wallet display is refreshed only by this message, then given time to update.
                temp_game.Send("UPDATE_WALLET");
                temp_game.Wait(2f);

                // 1100 and 120 are the awards of 1000 and 20 on top of a starting 100 of each.
                Assert.Contains("coinAmount \"1100\"", temp_game.Screen());
                Assert.Contains("jewelAmount \"120\"", temp_game.Screen());
                Assert.Empty(temp_game.Exceptions);
            }
        }
    }
}
