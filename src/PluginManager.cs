using UnityEngine;
using System;
using System.Collections;
using System.Globalization;
using Services;

/// <summary>
/// The game's bridge to the phone's services: promotion, ads and rewarded videos, the store,
/// sharing, the games service, the network state and the dates the daily missions use. Instance
/// is set in Awake. The links are set on the object in the scene; an empty link opens nothing.
/// </summary>
public class PluginManager : MonoBehaviour
{
    public static PluginManager Instance;

    public string StorePageUrl       = "";
    public string FacebookPageUrl    = "";
    public string TutorialVideoUrl   = "";

    const string Product_Coins_1  = "coins_pack_1";
    const string Product_Coins_2  = "coins_pack_2";
    const string Product_Coins_3  = "coins_pack_3";
    const string Product_Ads_Free = "remove_ads";
    const string Date_Format      = "yyyy-MM-dd";

    // The same amount UserPopUp.OnClick_CollectFreeCoins gives.
    const int Video_Reward_Coins = 500;

    enum VideoReward { ContinueGame, FreeCoins, FreeHealthKits }

    void Awake()
    {
        Instance = this;
    }

#region Promo
    /// <summary>Empty when there is no promotion.</summary>
    public string getPromoTitle()
    {
        return PromoFeed.Title;
    }

    public string getPromoDesc()
    {
        return PromoFeed.Description;
    }

    public string getPromoIconUrl()
    {
        return PromoFeed.IconUrl;
    }

    public string getPromoClickUrl()
    {
        return PromoFeed.ClickUrl;
    }

    public void openUrl(string url)
    {
        if (string.IsNullOrEmpty(url))
        {
            Debug.Log("PluginManager: no link to open");
            return;
        }
        Application.OpenURL(url);
    }
#endregion Promo

#region Ads
    /// <summary>Banners and full-screen ads are not shown once the game is ads free.</summary>
    bool IsAdsFree()
    {
        return GameManager.Instance != null && GameManager.Instance.getAdsFree() > 0;
    }

    public void ShowTopBannerAd()
    {
        if (IsAdsFree())
            return;
        AdNetwork.ShowBanner(Banner.Top);
    }

    public void HideTopBannerAd()
    {
        AdNetwork.HideBanner(Banner.Top);
    }

    public void HideBottomBannerAd()
    {
        AdNetwork.HideBanner(Banner.Bottom);
    }

    public void ShowFullScreenAd()
    {
        if (IsAdsFree())
            return;
        AdNetwork.ShowFullScreenAd();
    }

    public bool isVideoReady_ForFreeCoins()
    {
        return AdNetwork.VideoReady;
    }

    public bool isVideoReady_ForFreeHealthKits()
    {
        return AdNetwork.VideoReady;
    }

    public bool isVideoReady_ForContinueGame()
    {
        return AdNetwork.VideoReady;
    }

    public void ShowRewardVideo_ForContinueGame()
    {
        ShowRewardVideo(VideoReward.ContinueGame);
    }

    public void ShowRewardVideo_ForFreeCoins()
    {
        ShowRewardVideo(VideoReward.FreeCoins);
    }

    public void ShowRewardVideo_ForFreeHealthKit()
    {
        ShowRewardVideo(VideoReward.FreeHealthKits);
    }

    /// <summary>A video that is not ready gives nothing; a shown one gives its reward once watched.</summary>
    void ShowRewardVideo(VideoReward reward)
    {
        VideoRequest request = AdNetwork.ShowRewardedVideo();
        if (request == null)
            return;
        StartCoroutine(WaitForVideoWatched(request, reward));
    }

    IEnumerator WaitForVideoWatched(VideoRequest request, VideoReward reward)
    {
        while (!request.IsWatched)
            yield return null;
        GiveVideoReward(reward);
    }

    void GiveVideoReward(VideoReward reward)
    {
        Debug.Log("PluginManager: video watched, reward " + reward);
        switch (reward)
        {
            case VideoReward.ContinueGame:
                RestartChance_Controller.Instance.VideoWatchedSuccessfully_ContinueGame();
                break;

            case VideoReward.FreeCoins:
                // The coins go to the screen that is open: the buy dialog, then the game-over
                // screen, else the main menu.
                if (Buy_Controller.Instance != null && Buy_Controller.Instance.IsBuyCoinsVisible)
                    Buy_Controller.Instance.AddVideoRewardCoins(Video_Reward_Coins);
                else if (GameOver_Controller.Instance != null && GameOver_Controller.Instance.isGameOverVisible)
                    GameOver_Controller.Instance.FreezeFreeCoinsButton(Video_Reward_Coins);
                else
                    MainUI_Controller.Instance.FreezeFreeCoinsButton(Video_Reward_Coins);
                break;

            case VideoReward.FreeHealthKits:
                UserPopUp.Instance.OnClick_RewardHealthKitsButton();
                break;
        }
    }
#endregion Ads

#region Store
    public void buy_coins_1()
    {
        BuyCoins(Product_Coins_1, Buy_Controller.Instance.Purchase_Buy_Coins_1_Successfull);
    }

    public void buy_coins_2()
    {
        BuyCoins(Product_Coins_2, Buy_Controller.Instance.Purchase_Buy_Coins_2_Successfull);
    }

    public void buy_coins_3()
    {
        BuyCoins(Product_Coins_3, Buy_Controller.Instance.Purchase_Buy_Coins_3_Successfull);
    }

    /// <summary>A paid pack is added by its own answer; anything else closes the dialog with no coins.</summary>
    void BuyCoins(string product, Action paid)
    {
        if (AppStore.Purchase(product))
            paid();
        else
            Buy_Controller.Instance.Purchase_Buy_Coins_Error();
    }

    public void buy_ads_free()
    {
        if (AppStore.Purchase(Product_Ads_Free))
        {
            GameManager.Instance.setAdsFree(1);
            MainUI_Controller.Instance.Remove_Ads_Button.SetActive(false);
        }
        else
        {
            Debug.Log("PluginManager: ads-free purchase not completed");
        }
    }
#endregion Store

#region Sharing and pages
    public void RateApp()
    {
        openUrl(StorePageUrl);
    }

    public void CallFBShare()
    {
        ShareService.Share("facebook", ShareGameText());
    }

    public void shareGame()
    {
        ShareService.Share("share", ShareGameText());
    }

    public void shareGameOnFB()
    {
        ShareService.Share("facebook", ShareGameText());
    }

    public void shareMyScoreOnFB(int score)
    {
        ShareService.Share("facebook", WithStoreLink("I scored " + score + " running through the city streets! Can you beat it?"));
    }

    /// <summary>The score with the game's screenshot, through the share sheet.</summary>
    public void shareMyScoreWithImage(int score, string imagePath)
    {
        ShareService.Share("share", WithStoreLink("I scored " + score + " running through the city streets! Can you beat it?"), imagePath);
    }

    string ShareGameText()
    {
        return WithStoreLink("Run through the city streets with me!");
    }

    string WithStoreLink(string text)
    {
        return string.IsNullOrEmpty(StorePageUrl) ? text : text + " " + StorePageUrl;
    }

    public void openFacebookLikePage()
    {
        openUrl(FacebookPageUrl);
    }

    public void openYoutubeTutorialVideo()
    {
        openUrl(TutorialVideoUrl);
    }
#endregion Sharing and pages

#region Games service
    public void SubmitScoreToLeaderBoard(int score)
    {
        GamesService.SubmitScore(score);
    }

    public void OnClickLeaderBoard()
    {
        GamesService.ShowLeaderboard();
    }

    public void ReportAchievementComplete(string achievementId)
    {
        GamesService.ReportAchievement(achievementId);
    }
#endregion Games service

    public bool isNetwrokAvailable()
    {
        return Application.internetReachability != NetworkReachability.NotReachable;
    }

#region Dates
    // Dates are stored as "yyyy-MM-dd" strings (Mgr_DailyMissions keeps the last completion date
    // in PlayerPrefs) and read back with the same format.

    /// <summary>Empty when the time source has no date.</summary>
    public string getTodaysDateStr()
    {
        DateTime? now = TimeSource.Now;
        if (now == null)
            return string.Empty;
        return now.Value.ToString(Date_Format, CultureInfo.InvariantCulture);
    }

    /// <summary>True when dateStr is today; an empty or unreadable date is not.</summary>
    public bool isDateEquals(string dateStr)
    {
        DateTime date, today;
        if (!TryGetDates(dateStr, out date, out today))
            return false;
        return date == today;
    }

    /// <summary>
    /// True when dateStr is no more than one day before today, so a day missed in between starts
    /// the chain again. An empty or unreadable date is not.
    /// </summary>
    public bool isDateAfter(string dateStr)
    {
        DateTime date, today;
        if (!TryGetDates(dateStr, out date, out today))
            return false;
        return date >= today.AddDays(-1);
    }

    bool TryGetDates(string dateStr, out DateTime date, out DateTime today)
    {
        today = DateTime.MinValue;
        DateTime? now = TimeSource.Now;
        if (!DateTime.TryParseExact(dateStr, Date_Format, CultureInfo.InvariantCulture, DateTimeStyles.None, out date)
            || now == null)
            return false;
        today = now.Value.Date;
        return true;
    }

    /// <summary>Hours and minutes to the next midnight, e.g. "05:42"; empty when there is no time.</summary>
    public string remainingTimeForNextMission()
    {
        DateTime? now = TimeSource.Now;
        if (now == null)
            return string.Empty;
        TimeSpan left = now.Value.Date.AddDays(1) - now.Value;
        return ((int)left.TotalHours).ToString("00") + ":" + left.Minutes.ToString("00");
    }
#endregion Dates
}
