using System;
using System.Diagnostics;
using System.IO;
using Services;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class PopUpTests : SceneTest
    {
        /// <summary>Behind the lock: a later launch's promo, kept up once loading re-shows the lock's dialog (back opens the quit dialog, Cancel hides the lock's dialog); back closing a pop-up and opening and closing the quit dialog; rate, share, no thanks, the refused remove-ads purchase, health kits for a video at the lock's game-over screen, and Yes quitting.</summary>
        [Fact]
        public void PopUpsAndTheBackKey()
        {
            ToMenu();
            EngineHost.Reset(keepPrefs: true);
            PromoFeed.Set("Night Drive", "Race the night", "https://example.com/icon.png", "https://example.com/night-drive");
            ToMenu();
            var dialogs = UserPopUp.Instance.UserDialog_List;
            var quit = QCD_Controller.Instance;
            Assert.Equal("Night Drive", dialogs[6].GetComponent<PromoController>().Ad_Title.GetComponent<dfLabel>().Text);
            Do("click PromoController OnClick_Install");
            Do("back");
            Assert.True(quit.transform.FindChild("UI_QCD_0").gameObject.activeSelf && dialogs[6].activeSelf);
            Assert.Equal(1, AdNetwork.FullScreenAdsShown);
            Do("back");
            Assert.False(quit.IsQCDVisible);
            Do("click UserPopUp OnClick_Cancel_PromoAd");
            Assert.True(dialogs[6].activeSelf && !dialogs[7].activeSelf);
            Assert.Equal(2, AdNetwork.FullScreenAdsShown);
            Do("click MainUI_Controller OnClick_FreeCoinsButton");
            Do("back");
            Assert.False(dialogs[1].activeSelf || quit.IsQCDVisible);

            Do("click UserPopUp OnClick_RateGame");
            Do("click UserPopUp OnClick_ShareGame");
            Assert.Equal(new[] { "https://example.com/night-drive", PluginManager.Instance.StorePageUrl }, EngineHost.OpenedURLs);
            Assert.Single(ShareService.Shared);
            Do("click MainUI_Controller OnClick_FreeCoinsButton");
            Do("click UserPopUp OnClick_NoThanks");
            Assert.False(dialogs[1].activeSelf);
            Do("click MainUI_Controller OnClick_Remove_Ads");
            Assert.Equal((0, "remove_ads"), (GameManager.Instance.getAdsFree(), Assert.Single(AppStore.Requested)));

            Do("video on");
            Do("click GameOver_Controller OnClickVideoAd_For_HealthKit");
            Do("wait 0.1");
            Assert.Equal(3, GameManager.Instance.GetTotalKeys());
            Do("back");
            Assert.True(quit.IsQCDVisible);
            Do("click QCD_Controller OnClick_Yes");
            Assert.True(EngineHost.QuitRequested);
            AssertNoExceptions();
        }

        /// <summary>Yes ends the program before it moves the quit dialog's index; the index is still kept, so the next launch shows the next quit dialog.</summary>
        [Fact]
        public void QuitDialogMovesOnAcrossLaunches()
        {
            string dataHome = Path.Combine(Path.GetTempPath(), "runner-launch-" + Guid.NewGuid().ToString("N"));
            try
            {
                Launch(dataHome, "wait 12\nback\nclick QCD_Controller OnClick_Yes\n");
                string screen = Launch(dataHome, "wait 12\nback\nscreen\n");
                Assert.Contains("QCD_Controller/UI_QCD_1", screen);
                Assert.DoesNotContain("UI_QCD_0", screen);
            }
            finally
            {
                Directory.Delete(dataHome, true);
            }
        }

        /// <summary>A launch of the start as a user runs it, with piped commands and its own data folder.</summary>
        static string Launch(string dataHome, string input)
        {
            var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Example.dll")) { RedirectStandardInput = true, RedirectStandardOutput = true };
            start.Environment["XDG_DATA_HOME"] = dataHome;
            using var launch = Process.Start(start);
            launch.StandardInput.Write(input);
            launch.StandardInput.Close();
            string output = launch.StandardOutput.ReadToEnd();
            launch.WaitForExit();
            return output;
        }
    }
}
