using Services;
using Xunit;

namespace Game.Tests
{
    public class ShopTests : SceneTest
    {
        /// <summary>Behind the lock: the shop opens and goes back to the locked menu, its button opens the buy dialog and dims it, each pack asks for its own product, an unpaid purchase adds nothing and a paid one the pack, the free-coins button's video adds its reward, the no-coins pop-up shows and hides.</summary>
        [Fact]
        public void ShopSellsCoinsAndGoesBack()
        {
            ToMenu();
            var shop = Shop_Controller.Instance;
            var panel = shop.MainObject.GetComponent<dfPanel>();
            var buy = Buy_Controller.Instance;
            var game = GameManager.Instance;
            Do("click MainUI_Controller OnClick_ShopButton");
            Assert.True(shop.IsShopVisible && panel.gameObject.activeSelf && panel.IsVisible);

            Do("click Shop_Controller OnClick_BuyCoins");
            Assert.Equal((0.6f, "Online Store - Purchase Coins"), (panel.Opacity, buy.MainObject.transform.Find("Lbl_Desc").GetComponent<dfLabel>().Text));
            Do("click Buy_Controller OnClick_Buy_2");
            Assert.False(buy.MainObject.activeSelf);
            Assert.Equal((1f, 0), (panel.Opacity, game.GetTotalCoins()));
            Do("click Shop_Controller OnClick_BuyCoins");
            AppStore.NextPurchasePaid = true;
            Do("click Buy_Controller OnClick_Buy_3");
            Assert.False(buy.MainObject.activeSelf);
            Assert.Equal(75000, game.GetTotalCoins());
            Assert.Equal(new[] { "coins_pack_2", "coins_pack_3" }, AppStore.Requested);
            Do("click Shop_Controller OnClick_BuyCoins");
            Do("video on");
            Do("click Buy_Controller OnClikc_FreeCoins");
            Do("wait 0.1");
            Assert.False(buy.MainObject.activeSelf);
            Assert.Equal(75500, game.GetTotalCoins());

            var noCoins = No_Coins_Controller.Instance;
            noCoins.ShowHide_No_Coins(true);
            Assert.True(noCoins.MainObject.activeSelf);
            Do("click No_Coins_Controller OnClick_Cancel");
            Assert.False(noCoins.MainObject.activeSelf);

            int shown = game.GameReplayCount;
            Do("click Shop_Controller OnClick_BackButton");
            Assert.False(shop.IsShopVisible || panel.gameObject.activeSelf);
            Assert.False(MainUI_Controller.Instance.MainObject.activeSelf);
            Assert.True(GameOver_Controller.Instance.isGameOverVisible && UserPopUp.Instance.UserDialog_List[7].activeSelf);
            Assert.Equal(shown + 1, game.GameReplayCount);
            AssertNoExceptions();
        }

        /// <summary>A purchase a test pays for is paid: a paid ads-free purchase is not asked again and stops the full-screen ads.</summary>
        [Fact]
        public void StorePaysThePurchaseATestPaysFor()
        {
            ToMenu();
            AppStore.NextPurchasePaid = true;
            Do("click MainUI_Controller OnClick_Remove_Ads");
            Do("click MainUI_Controller OnClick_Remove_Ads");
            Do("back");
            Assert.Equal(0, AdNetwork.FullScreenAdsShown);
            Assert.Equal(new[] { "remove_ads" }, AppStore.Requested);
            AssertNoExceptions();
        }
    }
}
