using UnityEngine;
using Xunit;
using Type = Obstacle_Controller.ObstacleType;

namespace Game.Tests
{
    public class CrashTests : SceneTest
    {
        /// <summary>A roll passes a duckable barrier, a jump a jumpable one; a swerve into one is a stumble, a head-on hit a crash.</summary>
        [Fact]
        public void HitsStumbleThenCrash()
        {
            var runner = RunInLeftLane();
            var camera = Camera_Controller.Instance.transform;
            var chaser = Female_Controller.Instance.transform;
            Barrier(Type.Duckable, -2.5f, 8f);
            Do("swipe down");
            Do("wait 1");
            Barrier(Type.Jumpable, -2.5f, 6f);
            Do("swipe up");
            Do("wait 1");
            Assert.True(runner.PlayerAlive());

            Barrier(Type.Normal, 0f, 5f);
            Do("swipe right");
            Do("wait 0.2");
            Assert.Equal(Player_Controller.LanePosition.Lane_Left, runner.CurrentLane);
            int awayFromRunner = 0;
            for (int i = 0; i < 6; i++)
            {
                float x = camera.position.x;
                EngineHost.Step();
                if ((camera.position.x - x) * (runner.transform.position.x - x) < 0f)
                    awayFromRunner++;
            }
            Assert.True(awayFromRunner > 0);
            Do("wait 1");
            Assert.True(runner.PlayerAlive() && chaser.localPosition.z > -3f);

            Barrier(Type.Normal, -2.5f, 5f);
            Do("wait 0.5");
            Assert.False(runner.PlayerAlive() || GameManager.Instance.IsPlayerRunning);
            Assert.True(runner.GetComponentsInChildren<Animation>()[0].IsPlaying("Dead_Hit"));
            Assert.True(chaser.localPosition.z > 0f && chaser.GetComponent<Animation>().IsPlaying("Hit"));
            Do("wait 1");
            Assert.Equal(20f, camera.eulerAngles.x, 3);
            Assert.Equal(runner.transform.position.y + 2f, camera.position.y, 3);
            Assert.True(RestartChance_Controller.Instance.ContinueByKey.activeSelf);
            AssertNoExceptions();
        }

        /// <summary>Stumble then crash: once the chaser has fallen back a stumble is a stumble again; another while she is near is a crash, falling.</summary>
        [Fact]
        public void SecondStumbleWhileChasedCrashes()
        {
            var runner = RunInLeftLane();
            Swerve();
            Do("wait 4.5");
            Assert.True(Female_Controller.Instance.transform.localPosition.z < -5.5f);
            Swerve();
            Assert.True(runner.PlayerAlive());
            Swerve();
            Assert.False(runner.PlayerAlive());
            Assert.True(runner.GetComponentsInChildren<Animation>()[0].IsPlaying("Dead_Fall"));
        }

        /// <summary>Roll under a duckable barrier: a swipe down in the air drops to a slide under the scene's barrier; once the roll is over it is a hit.</summary>
        [Fact]
        public void RollPassesUnderOnlyWhileItLasts()
        {
            var runner = RunInLeftLane();
            Do("swipe up");
            Do("wait 0.1");
            Object.Instantiate(ObjectManager.Instance.Barricade_Large, Ahead(-2.5f, 8f), Quaternion.identity);
            Do("swipe down");
            Do("wait 0.6");
            Assert.True(runner.PlayerAlive());
            Do("wait 0.5");
            Object.Instantiate(ObjectManager.Instance.Barricade_Large, Ahead(-2.5f, 5f), Quaternion.identity);
            Do("wait 0.5");
            Assert.False(runner.PlayerAlive());
        }

        /// <summary>A lane change ends a bar slide: a duckable barrier in the new lane is a hit.</summary>
        [Fact]
        public void ALaneChangeEndsABarSlide()
        {
            var runner = RunInLeftLane();
            var entry = new GameObject("SliderEntry");
            entry.AddComponent<SliderEntry>();
            var box = entry.AddComponent<BoxCollider>();
            box.isTrigger = true;
            box.size = new Vector3(1.5f, 3f, 0.5f);
            entry.transform.position = Ahead(-2.5f, 3f);
            Do("wait 0.5");
            Assert.True(runner.isBarSlide);
            Do("swipe right");
            Do("wait 0.5");
            Barrier(Type.Duckable, 0f, 5f);
            Do("wait 0.5");
            Assert.False(runner.PlayerAlive());
        }

        /// <summary>Into the left lane, clear of the pickups the scene lays in the middle one.</summary>
        static Player_Controller RunInLeftLane()
        {
            StartRun();
            Do("swipe left");
            Do("wait 1");
            return Player_Controller.Instance;
        }

        static void Swerve()
        {
            Barrier(Type.Normal, 0f, 5f);
            Do("swipe right");
            Do("wait 0.5");
        }

        static Vector3 Ahead(float x, float distance) =>
            new Vector3(x, 0f, Player_Controller.Instance.transform.position.z + distance);

        /// <summary>A barrier as the scene's obstacles are made, three units high so the runner always meets its trigger.</summary>
        static GameObject Barrier(Type type, float x, float distance)
        {
            var barrier = new GameObject("Barrier");
            barrier.AddComponent<Obstacle_Controller>().OBC_Type = type;
            var box = barrier.AddComponent<BoxCollider>();
            box.isTrigger = true;
            box.center = new Vector3(0f, 1.5f, 0f);
            box.size = new Vector3(1.5f, 3f, 0.5f);
            barrier.transform.position = Ahead(x, distance);
            return barrier;
        }
    }
}
