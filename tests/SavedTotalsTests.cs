/*
 * Tests GameManager's saved totals across a reset that keeps PlayerPrefs, the check against plain
 * values changed in PlayerPrefs, and the first launch that finds only plain values. Totals reads
 * the four totals as one tuple.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class SavedTotalsTests : SceneTest
    {
        static (int, int, int, int) Totals(GameManager game) =>
            (game.GetTotalCoins(), game.GetTotalStars(), game.GetTotalKeys(), game.GetMaxScore());

        /// <summary>Totals survive a restart; a plain value changed without its encoded copy is reset to 1; off Android the menu stays locked.</summary>
        [Fact]
        public void TotalsSurviveARestartAndAChangedValueIsCaught()
        {
            ToMenu();
            GameManager.Instance.SetCoinCount(1234);
            GameManager.Instance.SetStarCount(7);
            GameManager.Instance.SetKeyCount(3);
            GameManager.Instance.SetMaxScore(5678);

            // The reset keeps PlayerPrefs, so the second ToMenu must read back the four values set
            // above.
            EngineHost.Reset(keepPrefs: true);
            ToMenu();
            var game = GameManager.Instance;
            Assert.Equal((1234, 7, 3, 5678), Totals(game));
            Assert.True(game.GameFollowingPlayer);
            Assert.False(MainUI_Controller.Instance.MainObject.activeSelf);
            Assert.True(UserPopUp.Instance.UserDialog_List[7].activeSelf);

            // Writing 9000 to the plain keys without their encoded copies makes every total read
            // 1, and the stored coin value is rewritten to 1.
            foreach (string key in new[] { "Coins_Total", "Stars_Total", "Keys_Total", "Score_Max" })
                PlayerPrefs.SetInt(key, 9000);
            Assert.Equal((1, 1, 1, 1), Totals(game));
            Assert.Equal(1, PlayerPrefs.GetInt("Coins_Total"));
            AssertNoExceptions();
        }

        /// <summary>The first launch that keeps encoded copies keeps the totals saved before them.</summary>
        [Fact]
        public void FirstEncodingLaunchKeepsEarlierTotals()
        {
            // These values are written before any launch, so no encoded copies exist yet, and they
            // must be kept.
            PlayerPrefs.SetInt("Coins_Total", 800);
            PlayerPrefs.SetInt("Stars_Total", 20);
            PlayerPrefs.SetInt("Keys_Total", 3);
            PlayerPrefs.SetInt("Score_Max", 5000);
            ToMenu();
            Assert.Equal((800, 20, 3, 5000), Totals(GameManager.Instance));
        }
    }
}
