using System;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class RunWiringTests : SceneTest
    {
        /// <summary>A star picked in the run counts, also for the day's mission (network and a date).</summary>
        [Fact]
        public void PickedStarCountsForTheDailyMission()
        {
            Services.TimeSource.Set(new DateTime(2026, 3, 2, 18, 0, 0));
            StartRun();
            Way.Ahead(Way.Pooled("Star"));
            Do("wait 0.5");
            Assert.Equal(1, GameManager.Instance.Stars_Local);
            Assert.Equal(1, Mgr_DailyMissions.Instance.DailyMissionCoinsCollection());
        }

        /// <summary>A picked health kit adds a key and the daily pop-up slides in and back out.</summary>
        [Fact]
        public void HealthKitSlidesTheDailyPopUpInAndOut()
        {
            StartRun();
            dfPanel popUp = Mgr_DailyMissions.Instance.MissionPopUp.GetComponent<dfPanel>();
            float hidden = popUp.Position.y, highest = hidden;
            Way.Ahead(Way.Power(5));
            for (int i = 0; i < 150; i++)
            {
                EngineHost.Step();
                highest = Mathf.Min(highest, popUp.Position.y);
            }
            Assert.Equal(2, GameManager.Instance.GetTotalKeys());
            Assert.Equal(hidden - 250f, highest, 2);
            Assert.Equal(hidden, popUp.Position.y, 2);
            AssertNoExceptions();
        }

        /// <summary>The chaser plays her run clip behind the runner.</summary>
        [Fact]
        public void ChaserPlaysHerRunClip()
        {
            StartRun();
            Do("wait 1");
            Animation chaser = Female_Controller.Instance.GetComponent<Animation>();
            Assert.True(chaser.IsPlaying("Run"));
        }
    }
}
