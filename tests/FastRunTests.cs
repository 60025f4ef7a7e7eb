/*
 * Runs both fast-run modes in the live scene. It checks that each one raises Time.timeScale,
 * clears obstacles, and then restores scale 1, clears FastRunActive and lets obstacle sets appear
 * ahead again.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class FastRunTests : SceneTest
    {
        /// <summary>
        /// This is true when any obstacle set lies farther along z than the runner, meaning the
        /// road ahead has been refilled.
        /// </summary>
        static bool ObstaclesAhead() => Object.FindObjectsOfType(typeof(ObstaclePrefab_Controller)).Cast<Component>()
            .Any(set => set.transform.position.z > Player_Controller.Instance.transform.position.z);

        /// <summary>FastRun's button runs 2x for 20 s, GameManager's 5x over 500 cleared units; then normal time and obstacles again.</summary>
        [Fact]
        public void FastRunsSpeedUpOverAClearRoadThenEnd()
        {
            StartRun();
            Do("wait 1");
            var game = GameManager.Instance;
            Assert.True(game.Fast_Panel_Button.activeSelf);
            Do("click FastRun OnClickFastRunButton");
            Do("wait 1");
            Assert.False(game.Fast_Panel_Button.activeSelf);
            Assert.Empty(Object.FindObjectsOfType(typeof(Obstacle_Controller)));
            // The two waits bracket the end: scale 2 still holds 9.5 waited seconds after the
            // click, and scale 1 is back after 1.5 more.
            Do("wait 8.5");
            Assert.Equal(2f, Time.timeScale);
            Do("wait 1.5");
            Assert.Equal((1f, false), (Time.timeScale, Player_Controller.Instance.FastRunActive));
            Assert.True(ObstaclesAhead());

            var runner = Player_Controller.Instance.transform;
            // The start z is recorded so the GameManager run can be shown to cover more than 500
            // units.
            float z = runner.position.z;
            Do("click GameManager OnClickFastRunActivate");
            Do("wait 1");
            Assert.Equal(5f, Time.timeScale);
            Assert.Empty(Object.FindObjectsOfType(typeof(Obstacle_Controller)));
            Do("wait 4");
            Assert.Equal((1f, false), (Time.timeScale, Player_Controller.Instance.FastRunActive));
            Assert.True(runner.position.z > z + 500f);
            Assert.True(ObstaclesAhead());
            AssertNoExceptions();
        }
    }
}
