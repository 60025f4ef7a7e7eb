/*
 * Tests power-up pickups during a run. RunInLeftLane starts a run and moves the runner into the
 * left lane. Pick lays the given power-up straight ahead and waits half a second for the runner to
 * reach it. The tests then check the score rate, a nearby coin, an obstacle, the time scale, the
 * shield mesh and PowerUp_Manager's progress bars. The constants are the indices handed to
 * Way.Power.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class PowerUpTests : SceneTest
    {
        const int Turbo = 0, DoubleX = 1, Shield = 2, Magnet = 3;

        /// <summary>Into the left lane, which the scene's sets keep free of power-ups and obstacles early on.</summary>
        static void RunInLeftLane()
        {
            StartRun();
            Do("swipe left");
            Do("wait 0.5");
        }

        static void Pick(int power)
        {
            // The half-second wait gives the runner time to reach the pickup, so every check after
            // Pick sees its effect already applied.
            Way.Ahead(Way.Power(power));
            Do("wait 0.5");
        }

        /// <summary>Each timed power-up picked in the lane starts its bar and does its work until the bars run out (the health kit: RunWiringTests).</summary>
        [Fact]
        public void EachPowerUpStartsItsBarAndDoesItsWork()
        {
            RunInLeftLane();
            GameManager game = GameManager.Instance;
            // Rate measures the score gained over one second of play, so the score with and
            // without DoubleX can be compared.
            int Rate()
            {
                int before = game.Score_Local;
                Do("wait 1");
                return game.Score_Local - before;
            }
            int plain = Rate();
            Pick(DoubleX);
            // The gap of two points either way allows for uneven frames: a plain rate of 20
            // accepts 38 to 42.
            Assert.InRange(Rate(), 2 * plain - 2, 2 * plain + 2);

            // The coin is laid before the magnet is picked, so it is only gone if the magnet
            // pulled it in within Pick's half second.
            GameObject coin = Way.Ahead(Way.Pooled("Coin"), 8f, 2.5f);
            Pick(Magnet);
            Assert.False(coin.activeSelf);

            Pick(Shield);
            MeshRenderer shield = GameObject.Find("Shield_Mesh").GetComponent<MeshRenderer>();
            Assert.True(shield.enabled);
            // With the shield up, the bus ahead must vanish on contact while the run goes on.
            GameObject bus = Way.Ahead(Way.Pooled("Loco_Bus"));
            Do("wait 0.5");
            Assert.False(bus.activeSelf);
            Assert.True(game.IsPlayerRunning);

            Pick(Turbo);
            Assert.Equal(1.1f, Time.timeScale);
            Transform[] bars = PowerUp_Manager.Instance.ProgressBarList;
            // The bars fill in pickup order: DoubleX, shown by the star icon, then Magnet, Shield
            // and Turbo.
            Assert.Equal(new[] { "Icon_Star", "Icon_Magnet", "Icon_Shield", "Icon_Turbo" }, bars.Select(b => b.Find("Icon").GetComponent<dfSprite>().SpriteName));
            Assert.All(bars, b => Assert.True(b.GetComponent<dfProgressBar>().IsVisible));

            // Ten seconds outlast all four bars, so every effect must have ended: time scale back
            // to 1 and shield hidden.
            Do("wait 10");
            Assert.All(bars, b => Assert.False(b.GetComponent<dfProgressBar>().IsVisible));
            Assert.Equal(1f, Time.timeScale);
            Assert.False(shield.enabled);
            // With every bar free again, a new pickup takes the first slot.
            Pick(Magnet);
            Assert.True(bars[0].GetComponent<dfProgressBar>().IsVisible);
            Assert.True(game.IsPlayerRunning);
            AssertNoExceptions();
        }

        /// <summary>Bar slots: a power-up picked again refills its own bar, another takes the next free one.</summary>
        [Fact]
        public void PickedAgainRefillsItsOwnBar()
        {
            RunInLeftLane();
            Pick(DoubleX);
            Do("wait 3");
            Pick(Magnet);
            Pick(DoubleX);
            // Bar 0 was refilled after Magnet's pick, so it holds more than Magnet's bar, which
            // has drained for half a second longer. Bar 2 stays hidden because no third kind was
            // picked.
            dfProgressBar[] bars = PowerUp_Manager.Instance.ProgressBarList.Select(b => b.GetComponent<dfProgressBar>()).ToArray();
            Assert.True(bars[0].Value > bars[1].Value);
            Assert.Equal("Icon_Magnet", bars[1].transform.Find("Icon").GetComponent<dfSprite>().SpriteName);
            Assert.False(bars[2].IsVisible);
        }
    }
}
