using System;
using Services;
using Xunit;

namespace Game.Tests
{
    public class FreeCoinsTests : SceneTest
    {
        internal static void WatchVideo()
        {
            Do("click UserPopUp OnClick_WatchRewardVideo_For_Coins");
            Do("wait 3");
        }

        /// <summary>Behind the lock: the pop-up shuffles, a tap draws a reward that Collect gives the game-over screen up at the menu, with a video ready the button offers it (watching: the next test), the menu's collect saves its unloaded count plus 500 and starts the wait countdown, which runs on past the hour and gives the button back after 15 minutes.</summary>
        [Fact]
        public void FreeCoinsFromThePopUpAVideoAndTheCountdown()
        {
            ToMenu();
            var menu = MainUI_Controller.Instance;
            var over = GameOver_Controller.Instance;
            var game = GameManager.Instance;
            var popUp = UserPopUp.Instance.UserDialog_List[1].GetComponent<FreeCoinPopUp>();
            Do("click MainUI_Controller OnClick_FreeCoinsButton");
            Do("wait 1.5");
            Assert.Equal((3f, 0f), (popUp.Btn_1.transform.position.x, popUp.Btn_4.transform.position.x));
            Do("click FreeCoinPopUp OnClick_FreeCoinButton");
            Do("click FreeCoinPopUp OnClick_CollectButton");
            Do("wait 3");
            int coins = game.GetTotalCoins();
            Assert.Contains("You Earned " + coins + " Free Coins", popUp.Congrats_Label.Text);
            Assert.False(popUp.gameObject.activeSelf);
            Assert.Equal((coins, 0), (over.Coins_Total, menu.TotalCoin));

            Do("video on");
            Do("click MainUI_Controller OnClick_FreeCoinsButton");
            Assert.True(UserPopUp.Instance.UserDialog_List[0].activeSelf);

            Do("video off");
            TimeSource.Set(new DateTime(2027, 1, 4, 10, 50, 0));
            Do("click UserPopUp OnClick_CollectFreeCoins");
            Assert.Equal(500, game.GetTotalCoins());
            Assert.False(menu.FreeCoinsButton.gameObject.activeSelf);
            Assert.True(menu.WaitButton.gameObject.activeSelf);
            Assert.Matches(@"^\d+:\d+$", menu.WaitButton.Text);
            TimeSource.Set(new DateTime(2027, 1, 4, 11, 2, 0));
            Do("wait 1");
            Assert.Equal("3:60", menu.WaitButton.Text);
            TimeSource.Set(new DateTime(2027, 1, 4, 11, 5, 0));
            Do("wait 2");
            Assert.True(menu.FreeCoinsButton.gameObject.activeSelf);
            Assert.False(menu.WaitButton.gameObject.activeSelf);
            AssertNoExceptions();
        }

        /// <summary>Video coins go to the open buy dialog, else the game-over screen (up at the locked menu), else the menu's count (in a run).</summary>
        [Fact]
        public void VideoCoinsGoToTheScreenThatIsOpen()
        {
            ToMenu();
            var menu = MainUI_Controller.Instance;
            var over = GameOver_Controller.Instance;
            var game = GameManager.Instance;
            Do("video on");
            WatchVideo();
            Assert.Equal((500, 500, 0), (game.GetTotalCoins(), over.Coins_Total, menu.TotalCoin));
            Do("click MainUI_Controller OnClick_ShopButton");
            Buy_Controller.Instance.ShowHide_Buy_Coins(true, true);
            WatchVideo();
            Assert.False(Buy_Controller.Instance.IsBuyCoinsVisible);
            Assert.Equal((1000, 500, 0), (game.GetTotalCoins(), over.Coins_Total, menu.TotalCoin));
            Do("click Shop_Controller OnClick_BackButton");
            Do("click MainUI_Controller OnClick_PlayButton");
            Do("click Tutorials_Controller OnClick_Continue_to_Play");
            WatchVideo();
            Assert.Equal((500, 500, 500), (game.GetTotalCoins(), over.Coins_Total, menu.TotalCoin));
            AssertNoExceptions();
        }
    }
}
