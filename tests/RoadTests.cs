using System.Collections.Generic;
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The road a run drives on, built by MapGenerator from src/Data's MapData.</summary>
    public class RoadTests
    {
        /// <summary>The map's objects: each child of the map generator, by name and position.</summary>
        static List<string> Built(MapGenerator a_map)
        {
            return Enumerable.Range(0, a_map.transform.childCount).Select(i => a_map.transform.GetChild(i))
                .Select(t => t.name + "@" + t.position).OrderBy(s => s).ToList();
        }

        /// <summary>
        /// city_map (two curves from (0,0) through (60,0) to (120,0), a lost-package spawn point 1
        /// above the road at x = 50, a bridge of 5 planks at x = 30) in the city environment: a
        /// chunk per curve on the Road layer, the clone on the road plus its offset, the bridge,
        /// the start and end points and the environment's backgrounds are built; the distance
        /// counts to the end point; a retry builds the same in place of the old one.
        /// </summary>
        [Fact]
        public void AJobsMapIsBuiltFromItsMapDataAndARetryRebuildsItInPlaceOfTheOld()
        {
            using (var temp_game = GameSession.Launch().PastTutorial())
            {
                RunTests.Play(temp_game);
                var temp_map = temp_game.Get<MapGenerator>();

                var temp_chunks = temp_map.GetComponentsInChildren<EdgeCollider2D>(true);
                Assert.Equal(2, temp_chunks.Length);
                Assert.All(temp_chunks, c => Assert.Equal(LayerMask.NameToLayer("Road"), c.gameObject.layer));
                Assert.Equal(new[] { Vector2.zero, new Vector2(60f, 0f) }, new[] { temp_chunks[0].points.First(), temp_chunks[0].points.Last() });
                Assert.Equal(new Vector2(120f, 0f), temp_chunks[1].points.Last());
                var temp_road = temp_chunks[0].points;
                int temp_after = temp_road.ToList().FindIndex(p => p.x >= 50f);
                float temp_roadY = Mathf.Lerp(temp_road[temp_after - 1].y, temp_road[temp_after].y, (50f - temp_road[temp_after - 1].x) / (temp_road[temp_after].x - temp_road[temp_after - 1].x));
                var temp_clone = temp_map.GetComponentInChildren<LostPackageSpawnPoint>().transform.position;
                Assert.Equal(50f, temp_clone.x, 1);
                Assert.Equal(temp_roadY + 1f, temp_clone.y, 1);
                var temp_bridge = temp_map.GetComponentInChildren<Bridge>();
                Assert.Equal(new Vector3(30f, 0f, 0f), temp_bridge.transform.position);
                Assert.Equal(5, temp_bridge.GetComponentsInChildren<BoxCollider2D>(true).Length);
                Assert.Equal(Vector3.zero, Player.Find("StartPoint(Clone)").transform.position);
                Assert.Equal(new Vector3(120f, 0f, 0f), temp_map.GetRunEndPosition());
                Assert.Equal(Player.Find("EndPoint(Clone)").transform.position, temp_map.GetRunEndPosition());
                Assert.Equal(temp_map.GetRunEndPosition(), temp_game.Get<DistanceCounter>().TargetPosition);
                Assert.Equal(new Vector3(0f, 5f, 10f), Player.Find("backgroundRepeatTexture").transform.localPosition);
                Assert.Equal(new Vector3(0f, 2f, 5f), Player.Find("midgroundRepeatTexture").transform.localPosition);
                var temp_first = Built(temp_map);

                RunTests.Crash(temp_game);
                temp_game.Tap("yesButton");
                temp_game.Wait(3f);

                Assert.Equal(temp_first, Built(temp_map));
                Assert.True(temp_bridge == null && temp_chunks.All(c => c == null));
                Assert.Single(Object.FindObjectsOfType<Bridge>());
                Assert.Empty(temp_game.Exceptions);
            }
        }
    }
}
