/*
 * Tests of the mission sets that seed PlayerPrefs keys before StartRun or ToMenu, so the saved
 * state is in place when the scene starts, then drive play with Do and EngineHost.Step. They check
 * pop-up labels, GameManager's multiplier, achievements reported to GamesService, skip prices and
 * the saved goal counters. CompleteSets moves the current set forward by marking earlier sets
 * done.
 */
using System.Linq;
using Services;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class MissionTests : SceneTest
    {
        /// <summary>
        /// Writes 1 to goals A, B and C of sets 0 to count-1; for example, count 2 writes MC_0_A,
        /// MC_0_B, MC_0_C, MC_1_A, MC_1_B and MC_1_C, and count 0 writes nothing.
        /// </summary>
        static void CompleteSets(int count)
        {
            for (int set = 0; set < count; set++)
                foreach (char goal in "ABC")
                    PlayerPrefs.SetInt("MC_" + set + "_" + goal, 1);
        }

        /// <summary>
        /// Find takes a slash path below parent, such as "Mission_01/Mission_Label"; a missing
        /// child makes the call throw.
        /// </summary>
        static string Text(Transform parent, string path) => parent.Find(path).GetComponent<dfLabel>().Text;

        /// <summary>Coins and power-ups finish set 0's goals with their pop-ups; the set levels up to x2 and the menu shows set 1.</summary>
        [Fact]
        public void PlayFeedsTheGoalsAndAFinishedSetLevelsUp()
        {
            // The counter is left a few coins short, so the coins picked up in the first 1.5 s
            // must finish the goal for the asserted pop-up to appear.
            PlayerPrefs.SetInt("M01_TotalCoins_400", 495);
            // Goal C of set 0 is already done, so finishing A and B during the run completes the
            // set.
            PlayerPrefs.SetInt("MC_0_C", 1);
            StartRun();
            var popUp = Mgr_Missions.Instance.MissionPopUp;
            Do("wait 1.5");
            Assert.True(popUp.gameObject.activeInHierarchy);
            Assert.Equal("Collect 500 Coins complete.", Text(popUp, "PopUp_Label"));
            Assert.Equal(1, GameManager.Instance.Multiplier_Local);

            Do("wait 6");
            Assert.Equal("Pick Two PowerUp complete.", Text(popUp, "PopUp_Label"));
            Assert.Equal(2, GameManager.Instance.Multiplier_Local);
            Assert.Equal(new[] { "achievement_mission_set_1" }, GamesService.ReportedAchievements);

            Do("swipe up");
            Do("click MainUI_Controller OnClick_MissionButton");
            var menu = MissionUI_Controller.Instance.MissionSetParent;
            Assert.True(MissionUI_Controller.Instance.IsMissionMenuVisible);
            // "49 remaining" of 50 means the swipe up above is the one jump counted.
            Assert.Equal("Jump 50 times in total. 49 remaining", Text(menu, "Mission_01/Mission_Label"));
            Assert.Equal("Missions to Level up - x3", Text(menu, "LBL_NxtScoreLevel"));
            AssertNoExceptions();
        }

        /// <summary>Goal A finishing the last set, its other goals done, completes them all: x21 and the last achievement.</summary>
        [Fact]
        public void FinishingTheLastSetCompletesEverySet()
        {
            // Only goal A of set 19 is left open; ToMenu alone is expected to finish it from the
            // seeded magnet total, giving x21 and only the last achievement.
            CompleteSets(19);
            PlayerPrefs.SetInt("MC_19_B", 1);
            PlayerPrefs.SetInt("MC_19_C", 1);
            PlayerPrefs.SetInt("M58_TotalMagnets_20", 10000000);
            ToMenu();
            Assert.Equal(21, GameManager.Instance.Multiplier_Local);
            Assert.Equal(new[] { "achievement_mission_set_10" }, GamesService.ReportedAchievements);
            AssertNoExceptions();
        }

        /// <summary>Skipping marks a goal done; the price is 1500 + 200 a set, capped at 4400, plus 300 for B and 500 for C.</summary>
        [Fact]
        public void SkipCompletesAGoalAtItsPrice()
        {
            CompleteSets(14);
            ToMenu();
            var missions = Mgr_Missions.Instance;
            int[] Prices() => new[] { 0, 1, 2 }.Select(missions.NextMissionSkipCoinCount).ToArray();
            // With 14 sets done the current set is 14: A costs 1500 + 200 × 14 = 4300, B 4300 +
            // 300 = 4600, and C 4300 + 500 = 4800.
            Assert.Equal(new[] { 4300, 4600, 4800 }, Prices());

            missions.SkipCurrentMission(1);
            Do("click MainUI_Controller OnClick_MissionButton");
            var second = MissionUI_Controller.Instance.MissionSetParent.Find("Mission_02");
            Assert.True(second.Find("Misson_OK").GetComponent<dfSprite>().IsVisible);
            Assert.Equal("Jump over 500 barriers.", Text(second, "Mission_Label"));
            // Skipping goal 1 must leave goal 0 untouched.
            Assert.False(missions.GetMissionStatus(0));

            missions.SkipCurrentMission(0);
            missions.SkipCurrentMission(2);
            // One short wait lets a frame run before the multiplier and pop-up are read.
            Do("wait 0.1");
            Assert.Equal(16, GameManager.Instance.Multiplier_Local);
            Assert.Equal("Score Level Up - 16x Missions Complete", Text(missions.MissionPopUp, "PopUp_Label"));
            // Set 15 gives 1500 + 3000 = 4500, which is capped at 4400, so B is 4700 and C 4900.
            Assert.Equal(new[] { 4400, 4700, 4900 }, Prices());
        }

        /// <summary>Rolls, slides under barriers, jumps over them and stumbles each feed the goal of the set that counts them.</summary>
        [Theory]
        [InlineData(4, "M14_SinglSlides_30", "swipe down")]
        [InlineData(8, "M26_TotalBarriers_10", "swipe down")]
        [InlineData(7, "M22_TotalBarrierJumps_10", "swipe down")]
        [InlineData(3, "M12_TotalStumbles_10", "swipe left")]
        public void PlayFeedsEachKindOfGoal(int set, string counter, string onHighBarrier)
        {
            CompleteSets(set);
            StartRun();
            var runner = Player_Controller.Instance;
            // Runs at most 2400 frames, stopping as soon as the counter moves or the runner dies.
            for (int frame = 0; frame < 2400 && PlayerPrefs.GetInt(counter) == 0 && runner.PlayerAlive(); frame++)
            {
                // The next obstacle or jump detector counts only within 1 unit of the runner
                // sideways and between 0 and 5 units ahead.
                var next = Object.FindObjectsOfType(typeof(Collider)).Cast<Collider>().FirstOrDefault(c =>
                    (c.GetComponent<Obstacle_Controller>() || c.GetComponent<JumpOverDetector_Controller>())
                    && Mathf.Abs(c.transform.position.x - runner.transform.position.x) < 1f
                    && c.transform.position.z - runner.transform.position.z is > 0f and < 5f);
                // Acts only when grounded and not rolling, so each obstacle gets one move: a
                // duckable barrier gets the case's move and anything else gets a jump.
                if (next != null && runner.CharController.isGrounded && !runner.isRoll)
                    Do(next.GetComponent<Obstacle_Controller>()?.OBC_Type == Obstacle_Controller.ObstacleType.Duckable ? onHighBarrier : "swipe up");
                else
                    EngineHost.Step();
            }
            Assert.Equal(1, PlayerPrefs.GetInt(counter));
        }

        /// <summary>Set 17's score goal adds to its saved total; a slide voids it and it counts again from zero.</summary>
        [Fact]
        public void ScoreGoalAddsToItsTotalUntilASlideVoidsIt()
        {
            CompleteSets(17);
            PlayerPrefs.SetInt("M53_TotalScoresWR_25000", 1000);
            StartRun();
            Do("swipe left");
            Do("wait 1");
            // From a seeded 1000, one second of running is expected to add between 100 and 500.
            Assert.InRange(PlayerPrefs.GetInt("M53_TotalScoresWR_25000"), 1100, 1500);
            Do("swipe down");
            Assert.InRange(PlayerPrefs.GetInt("M53_TotalScoresWR_25000"), 0, 100);
        }

        /// <summary>A shield picked up in set 18 counts for its goal C.</summary>
        [Fact]
        public void ShieldsCountForSet18sGoalC()
        {
            CompleteSets(18);
            StartRun();
            Do("swipe left");
            Do("wait 0.5");
            Way.Ahead(Way.Power(2));
            Do("wait 0.5");
            Assert.Equal(1, PlayerPrefs.GetInt("M57_MiddleLane_50"));
        }

        /// <summary>Set 18's lane goal counts whole seconds of the current middle-lane stretch; leaving the lane clears it.</summary>
        [Fact]
        public void LaneTimeCountsTheCurrentStretch()
        {
            CompleteSets(18);
            StartRun();
            Do("swipe left");
            Do("wait 1");
            // While the runner is in the left lane, the lane counter stays at zero.
            Assert.Equal(0, PlayerPrefs.GetInt("M55_TotalSlidesC_200"));
            Do("swipe right");
            Do("wait 2.6");
            // 2.6 s in the middle lane counts as 2 whole seconds.
            Assert.Equal(2, PlayerPrefs.GetInt("M55_TotalSlidesC_200"));
        }
    }
}
