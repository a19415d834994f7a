using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The level editor: MapGenerator's editing calls written back into MapData by Save (and read
    /// again by Load), and the editor's booster buttons launching boosters.
    /// </summary>
    public class LevelEditorTests
    {
        /// <summary>Sets a serialized field, as the scene file does.</summary>
        static void Set(object a_target, string a_field, object a_value)
        {
            a_target.GetType().GetField(a_field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(a_target, a_value);
        }

        static void AssertNear(Vector3 a_expected, Vector3 a_actual)
        {
            Assert.True(Vector3.Distance(a_expected, a_actual) < 0.001f, "expected " + a_expected + " got " + a_actual);
        }

        /// <summary>A start or end point prefab: its StartEndMaterialUpdater's renderers.</summary>
        static GameObject EndPrefab(Transform a_holder, string a_name)
        {
            var temp_prefab = new GameObject(a_name);
            temp_prefab.transform.SetParent(a_holder, false);
            var temp_renderer = temp_prefab.AddComponent<MeshRenderer>();
            var temp_updater = temp_prefab.AddComponent<StartEndMaterialUpdater>();
            foreach (var temp_field in new[] { "m_topMeshRenderer", "m_frontMeshRenderer", "m_topStartEndMeshRenderer" })
            {
                Set(temp_updater, temp_field, temp_renderer);
            }
            return temp_prefab;
        }

        /// <summary>
        /// A map generator as the scene holds it (main camera, bridge and background generators,
        /// snow, start and end prefabs), an environment, and a map of one straight curve from
        /// (0,0) to (3,0) with one tree 2 above x = 1.5 at offset 0.25.
        /// </summary>
        static MapGenerator MakeMap(out EnvironmentData a_environment, out MapData a_map, out GameObject a_tree)
        {
            Engine.Reset();
            new GameObject("Main Camera", typeof(Camera)).tag = "MainCamera";
            var temp_prefabs = new GameObject("Prefabs");
            temp_prefabs.SetActive(false);
            a_tree = new GameObject("Tree");
            a_tree.transform.SetParent(temp_prefabs.transform, false);

            var temp_generator = new GameObject("MapGenerator").AddComponent<MapGenerator>();
            Set(temp_generator, "m_snowParticles", new GameObject("Snow"));
            Set(temp_generator, "m_bridgeGenerator", new GameObject("BridgeGenerator").AddComponent<BridgeGenerator>());
            Set(temp_generator, "m_scrollingBackgroundGenerator", new GameObject("ScrollingBackgroundGenerator").AddComponent<ScrollingBackgroundGenerator>());
            temp_generator.m_startPointPrefab = EndPrefab(temp_prefabs.transform, "StartPoint");
            temp_generator.m_endPointPrefab = EndPrefab(temp_prefabs.transform, "EndPoint");

            a_environment = ScriptableObject.CreateInstance<EnvironmentData>();
            a_environment.EnvironmentType = EnvironmentType.CITY;
            a_environment.TerrainData = new TerrainData();
            a_environment.ScrollingBackgroundsData = new List<BackgroundData>();

            a_map = ScriptableObject.CreateInstance<MapData>();
            a_map.SplineData = new SplineData
            {
                controlPoints = new List<Vector3> { new Vector3(0, 0, 0), new Vector3(1, 0, 0), new Vector3(2, 0, 0), new Vector3(3, 0, 0) },
                controlPointModes = new List<ControlPointMode> { ControlPointMode.Free, ControlPointMode.Free },
            };
            var temp_trees = new PrefabData { prefabToClone = a_tree };
            temp_trees.clonesData.Add(new CloneData { position = new Vector3(1.5f, 2f, 0f), offset = 0.25f });
            a_map.PrefabPoolData = new PrefabPoolData();
            a_map.PrefabPoolData.prefabsData.Add(temp_trees);
            a_map.BridgesData = new List<BridgeData>();

            temp_generator.Load(a_environment, a_map);
            return temp_generator;
        }

        [Fact]
        public void LevelEditorEditsOfSplineAndClonesAreSavedIntoMapDataAndLoadedBack()
        {
            EnvironmentData temp_environment;
            MapData temp_map;
            GameObject temp_tree;
            MapGenerator temp_generator = MakeMap(out temp_environment, out temp_map, out temp_tree);
            // Loaded onto the road, at its offset above it.
            AssertNear(new Vector3(1.5f, 0.25f, 0f), temp_generator.GetPrefabCloneLocalPosition(0, 0));

            // Raise the end point (its handle follows), add a curve after it, place a tree on
            // that curve and scale it.
            temp_generator.SetControlPoint(3, new Vector2(3f, 1f));
            temp_generator.InsertChunk(1);
            temp_generator.InsertPrefabClone(0, new Vector3(4.5f, 5f, 0f), Quaternion.identity, 0.5f);
            temp_generator.SetPrefabCloneLocalScale(0, 1, new Vector3(2f, 2f, 2f));
            temp_generator.Save();

            var temp_expected = new[] { new Vector3(0, 0, 0), new Vector3(1, 0, 0), new Vector3(2, 1, 0), new Vector3(3, 1, 0), new Vector3(4, 1, 0), new Vector3(5, 1, 0), new Vector3(6, 1, 0) };
            Assert.Equal(temp_expected, temp_map.SplineData.controlPoints);
            Assert.Equal(Enumerable.Repeat(ControlPointMode.Free, 3), temp_map.SplineData.controlPointModes);
            PrefabData temp_saved = Assert.Single(temp_map.PrefabPoolData.prefabsData);
            Assert.Same(temp_tree, temp_saved.prefabToClone);
            Assert.Equal(2, temp_saved.clonesData.Count);
            AssertNear(new Vector3(1.5f, 0.25f, 0f), temp_saved.clonesData[0].position);
            AssertNear(new Vector3(4.5f, 1.5f, 0f), temp_saved.clonesData[1].position);
            Assert.Equal(0.5f, temp_saved.clonesData[1].offset);
            Assert.Equal(new Vector3(2f, 2f, 2f), temp_saved.clonesData[1].scale);

            // Loading the saved map rebuilds the same road and clones (and writes the same back).
            temp_generator.Load(temp_environment, temp_map);
            Assert.Equal(2, temp_generator.GetCurveCount());
            Assert.Equal(temp_expected, temp_map.SplineData.controlPoints);
            AssertNear(new Vector3(4.5f, 1.5f, 0f), temp_generator.GetPrefabCloneLocalPosition(0, 1));
            Assert.Equal(new Vector3(2f, 2f, 2f), temp_generator.GetPrefabCloneLocalScale(0, 1));
            Assert.Equal(new Vector3(2f, 2f, 2f), temp_map.PrefabPoolData.prefabsData[0].clonesData[1].scale);
        }

        /// <summary>
        /// Deleting a curve deletes the clones on it and moves the later curves and their clones
        /// back by its width; a copied curve of another width moves them by that width.
        /// </summary>
        [Fact]
        public void LevelEditorDeletingACurveDropsItsClonesAndMovesTheRestBack()
        {
            EnvironmentData temp_environment;
            MapData temp_map;
            GameObject temp_tree;
            MapGenerator temp_generator = MakeMap(out temp_environment, out temp_map, out temp_tree);
            temp_generator.InsertChunk(1);
            temp_generator.InsertPrefabClone(0, new Vector3(4.5f, 0f, 0f), Quaternion.identity, 0f);

            temp_generator.DeleteChunk(0);
            temp_generator.Save();

            Assert.Equal(new[] { new Vector3(0, 0, 0), new Vector3(1, 0, 0), new Vector3(2, 0, 0), new Vector3(3, 0, 0) }, temp_map.SplineData.controlPoints);
            Assert.Equal(2, temp_map.SplineData.controlPointModes.Count);
            CloneData temp_clone = Assert.Single(temp_map.PrefabPoolData.prefabsData[0].clonesData);
            AssertNear(new Vector3(1.5f, 0f, 0f), temp_clone.position);
            Assert.Equal(1, temp_generator.GetChunksCount());

            temp_generator.InsertCopiedChunk(0, new[] { new Vector3(0, 0, 0), new Vector3(0.5f, 0, 0), new Vector3(1, 0, 0), new Vector3(1.5f, 0, 0) });
            Assert.Equal(3f, temp_generator.GetPrefabCloneLocalPosition(0, 0).x, 3);
            temp_generator.DeleteChunk(0);
            Assert.Equal(1.5f, temp_generator.GetPrefabCloneLocalPosition(0, 0).x, 3);
        }

        /// <summary>
        /// The editor's buttons launch the booster each holds (none is assigned a type, so the
        /// first, TURBO_BOOST) through the BoosterLauncher.
        /// </summary>
        [Fact]
        public void LevelEditorBoosterButtonLaunchesTheBooster()
        {
            Engine.Reset();
            // Not awake: the launcher reads only the vehicle's body, and an audio player with no
            // audio service plays nothing (as in the LevelEditor scene).
            var temp_asleep = new GameObject("Asleep");
            temp_asleep.SetActive(false);
            var temp_vehicle = temp_asleep.AddComponent<VehicleManager>();
            Set(temp_vehicle, "m_rigidbody2D", temp_asleep.AddComponent<Rigidbody2D>());
            var temp_audio = temp_asleep.AddComponent<AudioPlayer>();

            var temp_turboObject = new GameObject("TurboBoost");
            temp_turboObject.SetActive(false);
            var temp_turbo = temp_turboObject.AddComponent<TurboBoost>();
            var temp_animator = temp_turboObject.AddComponent<Animator>();
            temp_animator.AddBehaviour("TurboIn", ScriptableObject.CreateInstance<AnimationCompleteStateBehaviour>());
            Set(temp_turbo, "m_vehicleManager", temp_vehicle);
            Set(temp_turbo, "m_boosterParticles", new GameObject("Particles"));
            Set(temp_turbo, "m_particleSystem", temp_turboObject.AddComponent<ParticleSystem>());
            Set(temp_turbo, "m_animator", temp_animator);
            Set(temp_turbo, "m_audioPlayer", temp_audio);
            Set(temp_turbo, "m_gameBalanceData", ScriptableObject.CreateInstance<GameBalanceData>());
            temp_turboObject.SetActive(true);

            var temp_launcher = new GameObject("BoosterLauncher").AddComponent<BoosterLauncher>();
            var temp_stack = new GameObject("StackManager").AddComponent<StackManager>();
            Set(temp_launcher, "m_stackManager", temp_stack);
            Set(temp_launcher, "m_vehicleManager", temp_vehicle);
            Set(temp_launcher, "m_turboBoost", temp_turbo);
            var temp_input = new GameObject("LevelEditorBoosterPlayerInput").AddComponent<LevelEditorBoosterPlayerInput>();
            Set(temp_input, "m_boosterLauncher", temp_launcher);

            temp_input.ActivateBooster2();

            Assert.True(temp_turbo.IsActive());
            Assert.Equal(2.3f, temp_turbo.GetDuration());
            Assert.True(temp_stack.IsStackEnhanced);
        }
    }
}
