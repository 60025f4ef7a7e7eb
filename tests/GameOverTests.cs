/*
 * Takes a run through game over and the screen's buttons in order, since each step depends on the
 * state the last one left. The run starts with 10 coins and 3 stars saved, and the later checks
 * cover totals, labels, score submission, leaderboard, share, run again and home. A second test
 * cycles the ad panel by hiding and showing the screen. Each cycle confirms that exactly one ad
 * button is active and identifies which.
 */
using System.IO;
using System.Linq;
using Services;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class GameOverTests : SceneTest
    {
        /// <summary>The run is added to the saved totals and counted up; Share, Run again and Home.</summary>
        [Fact]
        public void GameOverSavesCountsUpAndOffersItsButtons()
        {
            StartRun();
            var game = GameManager.Instance;
            var over = GameOver_Controller.Instance;
            game.SetCoinCount(10);
            game.SetStarCount(3);
            Do("wait 1");
            SecondChanceTests.Crash();
            // The final score is Score_Local plus 24 per coin taken; for example, a score of 100
            // with 5 coins gives 220.
            int coins = game.Coins_Local, score = game.FloatToIntFinalScore();
            Assert.True(coins > 0);
            Assert.Equal(game.Score_Local + coins * 24, score);
            Do("wait 3");
            Assert.True(over.isGameOverVisible);
            // The saved coins are the 10 seeded plus this run's, stars stay at 3, and the max
            // score becomes this run's score.
            Assert.Equal((10 + coins, 3, score), (game.GetTotalCoins(), game.GetTotalStars(), game.GetMaxScore()));
            Do("wait 1");
            // After three seconds the screen is up and totals are saved; the checks on the
            // high-score banner and count-up labels follow after one more second.
            Assert.Equal("New High Score", over.NewHighScore.GetComponent<dfLabel>().Text);
            string Shown(Transform label) => label.GetComponent<dfLabel>().Text;
            Assert.Equal(((10 + coins).ToString(), coins.ToString(), score.ToString()), (Shown(over.LabelTotalCoins), Shown(over.LabelLocalCoins), Shown(over.LabelLocalScore)));
            Assert.Equal(new[] { score }, GamesService.SubmittedScores);
            Do("click GameOver_Controller OnClick_Leaderboard");
            Assert.Equal(1, GamesService.LeaderboardShown);

            Do("click GameOver_Controller OnClick_ShareScore");
            Do("wait 0.2");
            // The screenshot must land in persistentDataPath, and the single shared message must
            // carry both the score and that file path.
            string shot = Path.Combine(Application.persistentDataPath, "ScreenShot.png");
            Assert.True(File.Exists(shot));
            Assert.Matches("^share: I scored " + score + " .* \\+ " + shot + "$", Assert.Single(ShareService.Shared));

            Do("click GameOver_Controller OnClick_StartRun_Again");
            Do("wait 0.5");
            Assert.True(game.IsPlayerRunning && !over.isGameOverVisible);
            // Run again starts a fresh run, with the run's coin count back at 0.
            Assert.Equal(0, game.Coins_Local);
            SecondChanceTests.Crash();
            Do("wait 3");
            // On the second game over, the banner shows the high score saved from the first run
            // instead of "New High Score".
            Assert.Equal(" HighScore : " + score + " ", over.NewHighScore.GetComponent<dfLabel>().Text);
            Do("click GameOver_Controller OnClick_GoHome");
            Assert.Equal((0, 0), (over.Coins_Total, over.Score_Local));
            AssertNoExceptions();
        }

        /// <summary>The ad panel, each time the game-over screen shows: a promotion first, then a video (health kits while keys are few), else the built-in promos in turn.</summary>
        [Fact]
        public void AdPanelPicksPromoVideoOrBuiltInInTurn()
        {
            ToMenu();
            var ads = AdPanelController.Instance;
            var over = GameOver_Controller.Instance;
            string Pick()
            {
                // Hiding and then showing the screen makes the panel pick again; Single fails
                // unless exactly one of the five buttons is active.
                over.ShowHide_GameOverMenu(false);
                over.ShowHide_GameOverMenu(true);
                return new[] { ads.PromoButton_1, ads.PromoButton_2, ads.GrandpaButton_3, ads.VideoAd_ForHealthKitButton, ads.VideoAd_ForCoinsButton }.Single(b => b.activeSelf).name;
            }
            // With no video or feed promotion, the built-in promos come in the order 2, 1, 3.
            Assert.Equal(new[] { "Btn_Promo_2", "Btn_Promo_1", "Btn_Promo_3" }, new[] { Pick(), Pick(), Pick() });
            Do("video on");
            Assert.Equal("Btn_Video_HealthKit", Pick());
            // With a video ready, the health-kit video is offered at the starting key count;
            // setting keys to 2 switches it to the coins video.
            GameManager.Instance.SetKeyCount(2);
            Assert.Equal("Btn_Video_Coins", Pick());
            // A feed promotion takes precedence over the video, shows its title, and its button
            // opens the feed's store link.
            PromoFeed.Set("Promo Title", "Race the city", "https://example.com/icon.png", "market://details?id=com.example.racer");
            Assert.Equal("Btn_Promo_1", Pick());
            Assert.Equal("Promo Title", over.Ad_Title.GetComponent<dfLabel>().Text);
            Do("click GameOver_Controller OnClick_PromoAd_1");
            Assert.Contains("market://details?id=com.example.racer", EngineHost.OpenedURLs);
        }
    }
}
