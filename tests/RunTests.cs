using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class RunTests : SceneTest
    {
        /// <summary>Job 5: the runner speeds up, steers, jumps and rolls, counts, and the world is laid ahead and put away behind.</summary>
        [Fact]
        public void RunGoesOnThroughALaidWorld()
        {
            StartRun();
            var runner = Player_Controller.Instance;
            Do("wait 11");
            Do("swipe left");
            Do("swipe left");
            Do("swipe up");
            Do("wait 0.2");
            Assert.True(runner.transform.position.y > 2f);
            Do("wait 1");
            Do("swipe down");
            Assert.True(runner.isRoll && runner.CharController.height < 2f);
            Do("wait 9");

            float z = runner.transform.position.z;
            Assert.Equal(-5f, runner.transform.position.x);
            Assert.True(runner.MoveSpeed > runner.StartSpeed && z > 400f);
            Assert.True(GameManager.Instance.Score_Local > 200 && GameManager.Instance.DistanceTravelled > 20f);
            var tracks = Object.FindObjectsOfType(typeof(Ctrl_Track)).Select(t => ((Ctrl_Track)t).transform.position.z).ToList();
            Assert.Equal(4, tracks.Count);
            Assert.True(tracks.Min() > z - 42f && tracks.Max() > z + 36f);
            var sets = Object.FindObjectsOfType(typeof(ObstaclePrefab_Controller)).Select(s => ((ObstaclePrefab_Controller)s).transform.position.z).ToList();
            Assert.Equal(2, sets.Count);
            Assert.All(sets, s => Assert.InRange(s, z - 75f, z + 72f));
            var pooled = Object.FindObjectsOfType(typeof(ObjectNode)).Select(n => ((ObjectNode)n).GetPrefabObject()).Where(p => p != null).ToList();
            Assert.NotEmpty(pooled);
            Assert.All(pooled, p => Assert.Same(ObjectManager.Instance.ParentGamePrefab, p.transform.parent));
            var vehicle = Object.FindObjectsOfType(typeof(DynamicLocomotive_Controller)).Cast<DynamicLocomotive_Controller>()
                .First(d => d.LocomotiveActivated).PrefabNode.GetPrefabObject().transform;
            float vehicleZ = vehicle.position.z;
            Do("wait 0.5");
            Assert.True(vehicle.position.z < vehicleZ - 5f);
            var world = (Material)Resources.Load("InGame/Materials/1_Mat_Diff_World", typeof(Material));
            Assert.NotEqual(0f, world.GetVector("_BendOffset").x);
            AssertNoExceptions();
        }

        /// <summary>Lane bounds: swipes take the runner to either footpath and no further.</summary>
        [Fact]
        public void LanesStopAtTheFootpaths()
        {
            StartRun();
            var runner = Player_Controller.Instance;
            for (int i = 0; i < 3; i++)
                Do("swipe left");
            Do("wait 0.5");
            Assert.Equal(Player_Controller.LanePosition.FootPath_1, runner.CurrentLane);
            Assert.Equal(-5f, runner.transform.position.x);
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
            float top = 0f;
            for (int i = 0; i < 30; i++)
            {
                EngineHost.Step();
                top = Mathf.Max(top, runner.transform.position.y);
            }
            Assert.InRange(top, 2.5f, 1f + Player_Controller.JumpHeight);
            Do("swipe up");
            Do("wait 0.2");
            Assert.True(runner.transform.position.y > 2f);
        }
    }
}
