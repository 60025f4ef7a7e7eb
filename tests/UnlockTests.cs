using Services;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class UnlockTests : SceneTest
    {
        static bool Unlocked(int player)
        {
            var button = MainUI_Controller.Instance.Player_Button_List[player - 2];
            return button.UnlockedObject.activeSelf && !button.LockedObject.activeSelf && PlayerPrefs.GetInt(button.UnlockKey) == 1;
        }

        static void CollectTimes(int times)
        {
            for (int i = 0; i < times; i++)
            {
                Do("click UserPopUp OnClick_CollectFreeCoins");
                Do("wait 3");
            }
        }

        /// <summary>Behind the lock: ten collects of 500 raise the menu's count to a price it takes, a dearer one shows the not-enough-coins dialog, sharing unlocks the second character later, and the unlocks are kept.</summary>
        [Fact]
        public void UnlocksTakeThePriceOrShareAndAreKept()
        {
            ToMenu();
            var menu = MainUI_Controller.Instance;
            CollectTimes(10);
            Assert.Equal(5000, menu.TotalCoin);
            Do("click MainUI_Controller Onclick_Player_3_Unlock");
            Assert.True(Unlocked(3));
            Assert.Equal((0, 0), (menu.TotalCoin, GameManager.Instance.GetTotalCoins()));
            Do("click MainUI_Controller Onclick_Player_4_Unlock");
            Assert.False(Unlocked(4));
            Assert.True(UserPopUp.Instance.UserDialog_List[4].activeSelf);

            Do("click UserPopUp OnClick_ShareGameOnFB");
            Do("wait 20");
            Assert.False(Unlocked(2));
            Do("wait 3");
            Assert.True(Unlocked(2));
            Assert.Equal(2, ShareService.Shared.Count);

            EngineHost.Reset(keepPrefs: true);
            ToMenu();
            Assert.Equal((1, 1, 0), (PlayerPrefs.GetInt("Player_2_Unlocked"), PlayerPrefs.GetInt("Player_3_Unlocked"), PlayerPrefs.GetInt("Player_4_Unlocked")));
            AssertNoExceptions();
        }

        /// <summary>An unlock while a collect still counts up saves the rest of that collect too.</summary>
        [Fact]
        public void UnlockWhileACollectCountsUpKeepsItsRest()
        {
            ToMenu();
            CollectTimes(10);
            Do("click UserPopUp OnClick_CollectFreeCoins");
            Do("click MainUI_Controller Onclick_Player_3_Unlock");
            Assert.True(Unlocked(3));
            Do("wait 3");
            Assert.Equal((500, 500), (MainUI_Controller.Instance.TotalCoin, GameManager.Instance.GetTotalCoins()));
            AssertNoExceptions();
        }
    }
}
