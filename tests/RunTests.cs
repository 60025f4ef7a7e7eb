/*
 * Tests the run itself: Input_Manager's double-tap broadcast, lane bounds, jumping, the tracks,
 * obstacle sets and pooled pieces kept around the runner, reuse of an obstacle set, re-enabling
 * ObstacleManager, and ObjectManager's pools for each kind. Most tests start from StartRun and
 * drive the game with Do commands. The rest build bare components with Make and step EngineHost
 * frame by frame.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class RunTests : SceneTest
    {
        /// <summary>
        /// Counts the OnDoubleTap messages that Input_Manager broadcasts to scene objects.
        /// </summary>
        class DoubleTapCounter : MonoBehaviour
        {
            public int Taps;
            void OnDoubleTap() { Taps++; }
        }

        /// <summary>A second tap held down for some frames is broadcast as one double tap.</summary>
        [Fact]
        public void AHeldDoubleTapIsBroadcastOnce()
        {
            Make<Input_Manager>();
            var counter = Make<DoubleTapCounter>();
            EngineHost.StartScene();
            var at = new Vector2(100f, 100f);
            // The touch begins and then stays Moved on the same spot for three more frames. Taps
            // must still be 1, so holding the second tap must not repeat the broadcast on each
            // frame.
            EngineHost.Touch(0, TouchPhase.Began, at, 2);
            EngineHost.Step();
            for (int i = 0; i < 3; i++)
            {
                EngineHost.Touch(0, TouchPhase.Moved, at, 2);
                EngineHost.Step();
            }
            Assert.Equal(1, counter.Taps);
        }

        /// <summary>The runner speeds up, steers, jumps and rolls, counts, and the world is laid ahead and put away behind.</summary>
        [Fact]
        public void RunGoesOnThroughALaidWorld()
        {
            StartRun();
            var runner = Player_Controller.Instance;
            // Eleven seconds of running give the speed time to rise above StartSpeed, which is
            // checked further down.
            Do("wait 11");
            // Two swipes left are enough to reach x = -5, the position asserted later.
            Do("swipe left");
            Do("swipe left");
            Do("swipe up");
            Do("wait 0.2");
            // Two tenths of a second into the jump, the runner is already above y = 2.
            Assert.True(runner.transform.position.y > 2f);
            Do("wait 1");
            Do("swipe down");
            // Rolling shrinks the CharacterController below a height of 2.
            Assert.True(runner.isRoll && runner.CharController.height < 2f);
            Do("wait 9");

            float z = runner.transform.position.z;
            Assert.Equal(-5f, runner.transform.position.x);
            Assert.True(runner.MoveSpeed > runner.StartSpeed && z > 400f);
            Assert.True(GameManager.Instance.Score_Local > 200 && GameManager.Instance.DistanceTravelled > 20f);
            // Four tracks must exist: the rearmost less than 42 units behind the runner, and the
            // furthest more than 36 units ahead.
            var tracks = Object.FindObjectsOfType(typeof(Ctrl_Track)).Select(t => ((Ctrl_Track)t).transform.position.z).ToList();
            Assert.Equal(4, tracks.Count);
            Assert.True(tracks.Min() > z - 42f && tracks.Max() > z + 36f);
            var sets = Object.FindObjectsOfType(typeof(ObstaclePrefab_Controller)).Select(s => ((ObstaclePrefab_Controller)s).transform.position.z).ToList();
            // Only two obstacle sets are laid at a time, each between 75 units behind and 72 units
            // ahead.
            Assert.Equal(2, sets.Count);
            Assert.All(sets, s => Assert.InRange(s, z - 75f, z + 72f));
            var pooled = Object.FindObjectsOfType(typeof(ObjectNode)).Select(n => ((ObjectNode)n).GetPrefabObject()).Where(p => p != null).ToList();
            Assert.NotEmpty(pooled);
            // Every piece a node has taken from the pool sits under ObjectManager's
            // ParentGamePrefab.
            Assert.All(pooled, p => Assert.Same(ObjectManager.Instance.ParentGamePrefab, p.transform.parent));
            // The first activated locomotive's vehicle must drive toward negative z, covering more
            // than 5 units in half a second.
            var vehicle = Object.FindObjectsOfType(typeof(DynamicLocomotive_Controller)).Cast<DynamicLocomotive_Controller>()
                .First(d => d.LocomotiveActivated).PrefabNode.GetPrefabObject().transform;
            float vehicleZ = vehicle.position.z;
            Do("wait 0.5");
            Assert.True(vehicle.position.z < vehicleZ - 5f);
            var world = (Material)Resources.Load("InGame/Materials/1_Mat_Diff_World", typeof(Material));
            // A non-zero bend offset on the shared world material shows the bending is being set
            // during the run.
            Assert.NotEqual(0f, world.GetVector("_BendOffset").x);
            AssertNoExceptions();
        }

        /// <summary>Lane bounds: swipes take the runner to either footpath and no further.</summary>
        [Fact]
        public void LanesStopAtTheFootpaths()
        {
            StartRun();
            var runner = Player_Controller.Instance;
            // Three swipes left are one more than needed, so the runner must stop at FootPath_1.
            for (int i = 0; i < 3; i++)
                Do("swipe left");
            Do("wait 0.5");
            Assert.Equal(Player_Controller.LanePosition.FootPath_1, runner.CurrentLane);
            Assert.Equal(-5f, runner.transform.position.x);
            // Five swipes right from x = -5 must stop at x = 5.
            for (int i = 0; i < 5; i++)
                Do("swipe right");
            Do("wait 1");
            Assert.Equal(Player_Controller.LanePosition.FootPath_2, runner.CurrentLane);
            Assert.Equal(5f, runner.transform.position.x);
        }

        /// <summary>A jump starts only from the ground: a second swipe up in the air lifts no higher; once landed it jumps again.</summary>
        [Fact]
        public void JumpsOnlyFromTheGround()
        {
            StartRun();
            var runner = Player_Controller.Instance;
            Do("swipe up");
            Do("swipe up");
            // The two swipes up come before any step, so the second lands while the runner is
            // already rising. The highest point seen over 30 steps must stay within one jump's
            // height.
            float top = 0f;
            for (int i = 0; i < 30; i++)
            {
                EngineHost.Step();
                top = Mathf.Max(top, runner.transform.position.y);
            }
            Assert.InRange(top, 2.5f, 1f + Player_Controller.JumpHeight);
            // After the 30 steps the runner is back on the ground, so this swipe must start a new
            // jump.
            Do("swipe up");
            Do("wait 0.2");
            Assert.True(runner.transform.position.y > 2f);
        }

        /// <summary>An obstacle set put away and laid again, as the pooled mode reuses it: its nodes take their pieces again and its vehicle is fetched and drives.</summary>
        [Fact]
        public void AReusedObstacleSetLaysItsPiecesAgain()
        {
            StartRun();
            // The set is made directly from its prefab. Each pass deactivates it, moves it 40
            // units ahead of the runner and activates it again. Both passes must fetch the vehicle
            // afresh and drive it more than 3 units toward negative z.
            var set = (GameObject)Object.Instantiate(Resources.Load("InGame/Prefabs/Pf_Obstacles/Pf_Obstacle_09"));
            var loco = set.GetComponentsInChildren<DynamicLocomotive_Controller>(true)[0];
            for (int use = 0; use < 2; use++)
            {
                set.SetActive(false);
                set.transform.position = new Vector3(0f, 0f, Player_Controller.Instance.transform.position.z + 40f);
                set.SetActive(true);
                Do("wait 1.5");
                Transform vehicle = loco.PrefabNode.GetPrefabObject().transform;
                Assert.True(vehicle.gameObject.activeInHierarchy && loco.LocomotiveActivated);
                float z = vehicle.position.z;
                Do("wait 0.5");
                Assert.True(vehicle.position.z < z - 3f);
            }
            AssertNoExceptions();
        }

        /// <summary>ObstacleManager enabled again puts away what it laid before: the menu keeps one demo set.</summary>
        [Fact]
        public void ObstacleManagerEnabledAgainKeepsOneQueue()
        {
            ToMenu();
            // Disabling and re-enabling ObstacleManager in the menu must put away the earlier demo
            // set, leaving exactly one.
            ObstacleManager.Instance.enabled = false;
            ObstacleManager.Instance.enabled = true;
            Do("wait 0.1");
            Assert.Single(Object.FindObjectsOfType(typeof(ObstaclePrefab_Controller)));
        }

        /// <summary>Phonebooths, benches, short steel bars and short ramps get pools of their own.</summary>
        [Fact]
        public void EveryAssignedKindGetsAPool()
        {
            var objects = Make<ObjectManager>();
            var kinds = new[] { ObjectNode.Type.Barricade_Phonebooth, ObjectNode.Type.Bench, ObjectNode.Type.Steel_Bar_Short, ObjectNode.Type.Ramp_Short };
            foreach (var kind in kinds)
            {
                // Each kind gets a bare prefab, made an asset and set on the ObjectManager field
                // of the same name by reflection, before the scene starts and builds its pools.
                var prefab = new GameObject(kind.ToString());
                EngineHost.MakeAsset(prefab);
                typeof(ObjectManager).GetField(kind.ToString()).SetValue(objects, prefab);
            }
            EngineHost.StartScene();
            EngineHost.Run(0.1f);
            // The node stays inactive, so only its ObjType, changed for each kind, decides which
            // pool GetFreePrefab draws from. The name is Unity's clone name.
            var node = Make<ObjectNode>(active: false);
            foreach (var kind in kinds)
            {
                node.ObjType = kind;
                Assert.Equal(kind + "(Clone)", objects.GetFreePrefab(node).name);
            }
        }
    }
}
