/*
 * Tests the second-chance popup. Crash places a copy of ObjectManager's first truck 8 units ahead
 * of the runner and waits for the popup. The test continues once for a key, once for a video after
 * the resume countdown, then fails to continue for lack of keys and ends at game over. Each
 * continue changes the price or the option shown at the next crash.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class SecondChanceTests : SceneTest
    {
        /// <summary>Lays one of ObjectManager's trucks ahead in the runner's lane and runs until the popup is up.</summary>
        internal static void Crash()
        {
            Object.Instantiate(ObjectManager.Instance.Loco_Truck_1, Player_Controller.Instance.transform.position + new Vector3(0f, -1f, 8f), Quaternion.identity);
            Do("wait 1.5");
        }

        /// <summary>Keys continue over a cleared road, a watched video after the countdown, the timer starts over.</summary>
        [Fact]
        public void ContinueForKeysOrVideoElseStartOver()
        {
            StartRun();
            var chance = RestartChance_Controller.Instance;
            var game = GameManager.Instance;
            var runner = Player_Controller.Instance.transform;
            Crash();
            Assert.True(chance.ContinueByKey.activeSelf);
            Assert.Equal("1", chance.LabelReqKey.GetComponent<dfLabel>().Text);
            Do("click RestartChance_Controller OnClick_Continue");
            // Paying the one key leaves 0 keys and raises the next price to 2.
            Assert.Equal((0, 2), (game.GetTotalKeys(), chance.NextKeyCount));
            // Continuing clears every node up to 50 units past the runner.
            Assert.DoesNotContain(Object.FindObjectsOfType(typeof(ObjectNode)).Cast<ObjectNode>(), node => node.transform.position.z < runner.position.z + 50f);
            float z = runner.position.z;
            Do("wait 0.5");
            Assert.True(game.IsPlayerRunning && runner.position.z > z + 5f);

            Do("video on");
            Crash();
            Assert.True(chance.ContinueByWatchingVideo.activeSelf && !chance.ContinueByKey.activeSelf);
            Do("click RestartChance_Controller OnClick_WatchVideo_ToContinue");
            Do("wait 0.7");
            // 0.7 seconds after the video, the resume counter shows with one tick left and the
            // runner still stopped. 0.3 seconds later the run goes on.
            Assert.True(game.Container_ResumeCounter.activeSelf && !game.IsPlayerRunning && game.ResumeTimerTicks == 1);
            Do("wait 0.3");
            Assert.True(game.IsPlayerRunning && !game.Container_ResumeCounter.activeSelf);

            Crash();
            // Once the video has been used, the third crash offers only the key option.
            Assert.True(chance.ContinueByKey.activeSelf && !chance.ContinueByWatchingVideo.activeSelf);
            Do("click RestartChance_Controller OnClick_Continue");
            // With 0 keys and a price of 2, Continue changes nothing: the popup stays and the
            // runner stays dead.
            Assert.True(chance.ContinueByKey.activeSelf && !Player_Controller.Instance.PlayerAlive());
            Do("wait 3");
            Assert.True(GameOver_Controller.Instance.isGameOverVisible);
            // After game over the price is back to 1 and the runner is back at z = 0.
            Assert.Equal((1, 0f), (chance.NextKeyCount, runner.position.z));
            AssertNoExceptions();
        }
    }
}
