/*
 * Walks one run through pause, the 3-2-1 resume countdown, a second pause and going home. At each
 * step it checks time scale, runner position, Time.time, the UI containers, the mission label and
 * a saved per-run score.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class PauseTests : SceneTest
    {
        /// <summary>Pause freezes the run under the pause menu, resume counts 3-2-1 in real time, Home resets the run.</summary>
        [Fact]
        public void PauseResumeAndHome()
        {
            StartRun();
            Do("wait 1");
            var game = GameManager.Instance;
            var runner = Player_Controller.Instance.transform;
            // The mission label is empty while running and fills with "remaining" text once
            // paused.
            var label = game.MissionSetParent.Find("Mission_01/Mission_Label").GetComponent<dfLabel>();
            Assert.Equal("", label.Text);
            Do("click GameManager PauseGame");
            float z = runner.position.z, time = Time.time;
            Do("wait 1");
            // With timeScale 0, neither the runner's z nor Time.time moves over a waited second.
            Assert.Equal((0f, z, time), (Time.timeScale, runner.position.z, Time.time));
            Assert.False(game.Container_InGame.activeSelf);
            Assert.Contains("remaining", label.Text);

            Do("click GameManager ResumeGame");
            Do("wait 0.5");
            // The counter reads 3 at 0.5 s, 2 at 1.0 s and 1 at 1.6 s, with timeScale held at 0;
            // play has resumed by 2.5 s.
            Assert.Contains("Container_ResumeCounter/LBL_Counter: \"3\"", Do("screen"));
            Do("wait 0.5");
            Assert.Contains("Container_ResumeCounter/LBL_Counter: \"2\"", Do("screen"));
            Assert.True(Time.timeScale == 0f && !game.Container_PauseMenu.activeSelf);
            Do("wait 0.6");
            Assert.Contains("Container_ResumeCounter/LBL_Counter: \"1\"", Do("screen"));
            Do("wait 0.9");
            Assert.True(!game.IsGamePaused && game.Container_InGame.activeSelf && runner.position.z > z);

            Do("pause");
            Assert.True(game.IsGamePaused && game.Container_PauseMenu.activeSelf && Time.timeScale == 0f);
            // This saved key is nonzero during the run, and going home sets it back to 0.
            Assert.NotEqual(0, PlayerPrefs.GetInt("M03_SingleScores_1000"));
            Do("click GameManager GoHome");
            Do("wait 0.1");
            Assert.Equal(0, PlayerPrefs.GetInt("M03_SingleScores_1000"));
            Assert.Equal((1f, false, false), (Time.timeScale, game.IsGamePaused, game.IsPlayerRunning));
            // Home puts the runner back at z 0, zeroes the run's coins and score, swaps to the
            // menu camera and removes every obstacle set.
            Assert.Equal((0f, 0, 0), (runner.position.z, game.Coins_Local, game.Score_Local));
            Assert.True(game.MainMenuCamera.gameObject.activeSelf && !game.PlayerCamera.gameObject.activeSelf);
            Assert.Empty(Object.FindObjectsOfType(typeof(ObstaclePrefab_Controller)));
            AssertNoExceptions();
        }
    }
}
