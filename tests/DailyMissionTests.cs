using System;
using System.Linq;
using Services;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class DailyMissionTests : SceneTest
    {
        static void Launch(int month, int day)
        {
            EngineHost.Reset(keepPrefs: true);
            TimeSource.Set(new DateTime(2027, month, day, 18, 54, 30));
            ToMenu();
        }

        static void Stars(int count)
        {
            for (int i = 0; i < count; i++)
                GameManager.Instance.UpdateStarCount();
        }

        static Transform Panel()
        {
            Do("click MainUI_Controller OnClick_MissionButton");
            return MissionUI_Controller.Instance.DailyMissionSetParent;
        }

        /// <summary>The sprites a day shows on the status panel: "OK" done, "CD" playable, "PG" pending.</summary>
        static string Day(int day)
        {
            var mission = Panel().FindChild("D_Mission_0" + day);
            return string.Concat(new[] { "PG", "OK", "CD" }.Where(s => mission.FindChild("Mission_" + s).GetComponent<dfSprite>().IsVisible));
        }

        static string TimeLeft() => Panel().FindChild("LBL_Next_Mission").GetComponent<dfLabel>().Text;

        /// <summary>The day's stars finish its mission, which pays 500 coins and shows its pop-up; the panel shows the day done and the time to the next one.</summary>
        [Fact]
        public void StarsOfTheDayFinishItsMission()
        {
            TimeSource.Set(new DateTime(2027, 2, 28, 18, 54, 30));
            StartRun();
            Stars(20);
            var popUp = Mgr_DailyMissions.Instance.MissionPopUp;
            Assert.True(popUp.gameObject.activeSelf);
            Assert.Equal("Day 1 Mission Complete, +500 coins added", popUp.FindChild("PopUp_Label").GetComponent<dfLabel>().Text);
            Assert.Equal(500, GameManager.Instance.GetTotalCoins());
            Do("pause");
            Do("click GameManager GoHome");
            Assert.Equal("OK", Day(1));
            Assert.Equal("( Next mission starts after : 05:05 )", TimeLeft());
            AssertNoExceptions();
        }

        /// <summary>Date rules: no network or no date keeps the day off; a finished day stays closed until the next one (across a month end); a missed day starts the chain again, the later days pending.</summary>
        [Fact]
        public void DatesDecideWhichDayCounts()
        {
            Launch(1, 31);
            var daily = Mgr_DailyMissions.Instance;
            EngineHost.InternetReachability = NetworkReachability.NotReachable;
            Assert.True(Panel().FindChild("LBL_DataConnection").gameObject.activeSelf);
            Stars(1);
            EngineHost.InternetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            TimeSource.Set(null);
            Assert.True(Panel().FindChild("LBL_DataConnection").gameObject.activeSelf);
            Stars(1);
            Assert.Equal(0, daily.DailyMissionCoinsCollection());

            TimeSource.Set(new DateTime(2027, 1, 31, 18, 54, 30));
            Assert.Equal("CD", Day(1));
            Assert.Equal("( Complete mission in : 05:05 )", TimeLeft());
            Stars(21);
            Assert.Equal(0, daily.DailyMissionCoinsCollection());

            Launch(2, 1);
            Assert.Equal("CD", Day(2));
            Stars(40);
            Assert.Equal(3, GameManager.Instance.GetTotalKeys());

            TimeSource.Set(new DateTime(2027, 3, 1, 18, 54, 30));
            Panel(); // this look restarts the chain; the day states are read again from the next look on
            Assert.Equal(new[] { "CD", "PG", "PG", "PG", "PG" }, Enumerable.Range(1, 5).Select(Day));
            Stars(1);
            Assert.Equal(1, Mgr_DailyMissions.Instance.DailyMissionCoinsCollection());
            AssertNoExceptions();
        }
    }
}
