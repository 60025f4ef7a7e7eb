/*
 * Runs the main menu. It shows or hides the menu panel, restores the sound setting, picks one
 * pop-up or full-screen ad a few seconds after launch, spends coins to unlock players, and manages
 * a free-coins button with a 15-minute cooldown. The cooldown is kept in PlayerPrefs as the
 * rewarding day and hour plus a minute mark. CheckForFreeCoinButton reads it to choose between the
 * free-coins button and a wait button, and WaitForFreeCoinsEnable counts down each second and
 * calls back into it when time is up. A reward saves the new coin total at once through
 * GameManager, while AnimateFreeCoin raises the shown TotalCoin over many short steps.
 */
using UnityEngine;
using System.Collections;
using Services;

public class MainUI_Controller : MonoBehaviour
{
    /// <summary>
    /// PlayerPrefs key for the minute mark at which free coins come back. It holds the rewarding
    /// minute plus 15, which can pass 59, or 0 once the button has been enabled again.
    /// </summary>
    const string Key_Min = "Key_Min";
    const string Key_Hour = "Key_Hr";
    const string Key_Day = "Key_Day";
    /// <summary>
    /// Written as 1 in every Start, so a returning player is flagged only on the first launch that
    /// finds this key missing.
    /// </summary>
    const string Key_Old_User = "Key_Old_User_Version_8";
    /// <summary>
    /// Set to 1 by User_ClickedOnRating, and while it is above 0 ShowPromoAd skips its
    /// every-third-launch rating branch.
    /// </summary>
    const string Key_Rate_Game = "Request_Rating_Version_8";

    // Reference of Objects
    public GameObject MainObject;
    public GameObject AllPlayerObject;
    public Transform Icon_Sound;
    /// <summary>
    /// Set in Awake to the latest instance, and other scripts reach the menu through it.
    /// </summary>
    public static MainUI_Controller Instance;
    public GameObject Remove_Ads_Button;
    public Transform TopPanel;

    public dfButton FreeCoinsButton;
    public dfButton WaitButton;
    /// <summary>
    /// Cleared when the menu is hidden. The countdown reads it each second and stops once it is
    /// false.
    /// </summary>
    public bool IsMainMenu = true;
    // Value Holder
    public int TotalStar;
    /// <summary>
    /// Coin count shown on the menu. During a reward animation it lags the saved total by
    /// Coins_Local_Earned.
    /// </summary>
    public int TotalCoin;
    /// <summary>
    /// Coin prices for the unlock buttons. Player N uses Player_Button_List index N minus 2, so
    /// player 2 uses index 0.
    /// </summary>
    int Amount_Player_2_Lisa = 5000;
    int Amount_Player_3_Jackson = 5000;
    int Amount_Player_4_Gorge = 10000;
    int Amount_Player_5_NinjaKid = 15000;
    int Amount_Player_6_Grandpa = 20000;

    public System.Collections.Generic.List<PlayerBtn_Controller> Player_Button_List;
    bool OldUser_Who_UpdatedGame;


    // Free Coin Animation Values
    int Coins_Local_Earned;
    int[] Inc_Values;

    void Awake()
    {
        Instance = this;
    }

    // Use this for initialization
    void Start()
    {
        ShowHide_MainUI(false, false);
        CheckForSoundStatus();
        Remove_Ads_Button.SetActive(false);

        // A player counts as returning only when launches are above one and the flag key was never
        // written. The key is set right after, so later launches skip this.
        if (GameManager.Instance.GameLaunches > 1 && PlayerPrefs.GetInt(Key_Old_User, 0) == 0)
        {
            // Should do OldUser Actions;
            OldUser_Who_UpdatedGame = true;
        }
        PlayerPrefs.SetInt(Key_Old_User, 1);

        if (GameManager.Instance.GameLaunches > 1)
        {
            // First launches get neither a pop-up nor an ad; later launches get one after seven
            // seconds.
            Invoke("ShowPromoAd", 7);
        }
    }

    void ShowPromoAd()
    {
        // Cancels every pending Invoke on this component, not only this one.
        CancelInvoke();
        // Skipped entirely while GameManager reports the player running.
        if (!GameManager.Instance.IsPlayerRunning)
        {
            var promoTitle = PluginManager.Instance.getPromoTitle();

            // Checks run in priority order and only the first match shows anything: a promo title
            // first, then the returning-player dialog, then the rating branch, else a full-screen
            // ad.
            if (promoTitle != null && promoTitle.Length > 0)
            {
                UserPopUp.Instance.Show_User_Dialog(true, 6);
            }
            else if (OldUser_Who_UpdatedGame)
            {
                UserPopUp.Instance.Show_User_Dialog(true, 11);
            }
            else if (GameManager.Instance.GameLaunches % 3 == 0 && PlayerPrefs.GetInt(Key_Rate_Game, 0) <= 0)
            {
                if (GameAttributes.Instance.Grandpa_Enabled)
                    UserPopUp.Instance.Show_User_Dialog(true, 11);
                else
                {
                    if (GameManager.Instance.GameLaunches % 9 == 0)
                        UserPopUp.Instance.Show_User_Dialog(true, 11);
                    else
                        UserPopUp.Instance.Show_User_Dialog(true, 10);
                }
            }
            else
            {
                PluginManager.Instance.ShowFullScreenAd();
            }
        }
    }


    public void User_ClickedOnRating()
    {
        PlayerPrefs.SetInt(Key_Rate_Game, 1);
    }

    void OnDisable()
    {
        StopAllCoroutines();
    }


    #region PRIVATE METHODS

    void CheckForSoundStatus()
    {
        // A missing key reads as 0, so sound defaults to on. Only this branch starts the game
        // music; the toggle button only updates the managers.
        if (PlayerPrefs.GetInt("SoundDisabled") == 0)
        {
            Icon_Sound.GetComponent<dfSprite>().SpriteName = "Icon_SoundON";
            SoundManager.Instance.SoundDisabled = false;
            MusicManager.Instance.UpdateMusicManager(false);
            MusicManager.Instance.SetGameMusicInBG();
            MusicManager.Instance.PlayGameMusic();
        }
        else
        {
            Icon_Sound.GetComponent<dfSprite>().SpriteName = "Icon_SoundOFF";
            SoundManager.Instance.SoundDisabled = true;
            MusicManager.Instance.UpdateMusicManager(true);
        }
    }

    void CheckForFreeCoinButton(bool fromWaitTimer)
    {
        // A -1 default means no reward yet. It never matches a real hour or day, so in that case
        // the button is enabled.
        int LastRewardedMin = PlayerPrefs.GetInt(Key_Min, -1);
        int LastRewardedHour = PlayerPrefs.GetInt(Key_Hour, -1);
        int LastRewardedDay = PlayerPrefs.GetInt(Key_Day, -1);
        System.DateTime Now = TimeSource.Now.Value;
        int CurDay = Now.Day;
        int CurHour = Now.Hour;
        int CurMin = Now.Minute;
        // In the hour after the rewarded one, the time reads on from it: 11:02 as 10:62.
        System.DateTime HourAgo = Now.AddHours(-1);
        if (HourAgo.Hour == LastRewardedHour && HourAgo.Day == LastRewardedDay)
        {
            CurDay = HourAgo.Day;
            CurHour = HourAgo.Hour;
            CurMin += 60;
        }
        // CurMin now holds the minutes left. Example: a stored 40 at minute 31 leaves 9, and a
        // stored 65 at minute 2 of the next hour leaves 3.
        CurMin = LastRewardedMin - CurMin;



        // A ready reward video overrides the cooldown. Writing 0 to the minute mark makes later
        // checks also find no time left until the next reward.
        if(PluginManager.Instance.isVideoReady_ForFreeCoins())
        {
            // Stops every coroutine on this component, which ends any running countdown.
            StopAllCoroutines();
            // Button is Active, nothing to do
            // Save All Minimum values
            PlayerPrefs.SetInt(Key_Min, 0);
            FreeCoinsButton.gameObject.SetActive(true);
            WaitButton.gameObject.SetActive(false);
        }
        else if (CurMin <= 0 || CurHour != LastRewardedHour || CurDay != LastRewardedDay || fromWaitTimer)
        {
            StopAllCoroutines();
            // Button is Active, nothing to do
            // Save All Minimum values
            PlayerPrefs.SetInt(Key_Min, 0);
            FreeCoinsButton.gameObject.SetActive(true);
            WaitButton.gameObject.SetActive(false);
        }
        else
        {
            // Disable Button and start waiting
            FreeCoinsButton.gameObject.SetActive(false);
            WaitButton.gameObject.SetActive(true);
            StartCoroutine(WaitForFreeCoinsEnable());
        }
    }

    /// <summary>
    /// Called with a reward amount. It saves the new total at once, animates TotalCoin up to it,
    /// and then starts the 15-minute cooldown from the current time unless another video is already
    /// ready.
    /// </summary>
    public void FreezeFreeCoinsButton(int rewardCoins)
    {
        Coins_Local_Earned = rewardCoins;
        // TotalCoin plus Coins_Local_Earned stays the same while the animation moves coins between
        // them, so the total saved here is final.
        SaveGameInitially();
        StartCoroutine(AnimateFreeCoin());


        System.DateTime Now = TimeSource.Now.Value;
        int CurMin = Now.Minute;

        // Save All Minimum values
        PlayerPrefs.SetInt(Key_Day, Now.Day);
        PlayerPrefs.SetInt(Key_Hour, Now.Hour);
        // Example: a reward at minute 50 stores 65, and the countdown reads 65 minus the current
        // minute, which counts on from 60 in the next hour.
        PlayerPrefs.SetInt(Key_Min, (CurMin + 15));


        if (PluginManager.Instance.isVideoReady_ForFreeCoins())
        {
            FreeCoinsButton.gameObject.SetActive(true);
            WaitButton.gameObject.SetActive(false);
        }
        else
        {
            FreeCoinsButton.gameObject.SetActive(false);
            WaitButton.gameObject.SetActive(true);
            StartCoroutine(WaitForFreeCoinsEnable());
        }
    }

    void SaveGameInitially()
    {
        GameManager.Instance.SetCoinCount(TotalCoin + Coins_Local_Earned);
     
    }
    /// <summary>
    /// Moves the reward into TotalCoin in steps every 0.01 seconds. While coins remain and the
    /// frame time is positive, the rounded-up step is at least 1, so the loop ends.
    /// </summary>
    IEnumerator AnimateFreeCoin()
    {
        if (Coins_Local_Earned > 0)
            SoundManager.Instance.Play_CounterSound(true);
        int Coins_Local = 0;
        while (Coins_Local_Earned > 0)
        {
            Inc_Values = UpdateIncrimentValues(Coins_Local_Earned);
            TotalCoin += Inc_Values[0];
            Coins_Local_Earned -= Inc_Values[0];
            Coins_Local += Inc_Values[0];
            yield return new WaitForSeconds(0.01f);
        }
        SoundManager.Instance.Play_CounterSound(false);
    }

    /// <summary>
    /// The step is the remaining coins times the frame time over half a second, rounded up,
    /// returned in a one-element array. Example: 300 left with a 0.02-second frame gives 300 × 0.04
    /// = 12.
    /// </summary>
    int[] UpdateIncrimentValues(int CollectedCoin)
    {
        int[] Temp = new int[1];

        float RateTime = Time.deltaTime / 0.5f;
        float CoinIncValue = CollectedCoin * RateTime;
        int Local_CoinInc = (int)Mathf.Ceil(CoinIncValue);
        Temp[0] = Local_CoinInc;
        return Temp;
    }

    /// <summary>
    /// Reads only the stored minute mark and hour. The hours since the reward are taken modulo 24,
    /// so hour 23 followed by hour 0 still counts as one hour.
    /// </summary>
    IEnumerator WaitForFreeCoinsEnable()
    {
        int lastMin = PlayerPrefs.GetInt(Key_Min, -1);
        int lastHour = PlayerPrefs.GetInt(Key_Hour, -1);
        int CurMin = lastMin;
        while (CurMin > 0)
        {
            // Each hour since the rewarded one counts 60 minutes more.
            System.DateTime Now = TimeSource.Now.Value;
            // Example: a mark of 65 stored at hour 10, checked at 11:02:15, gives 65 - 2 - 60 = 3
            // and the label 3:45.
            CurMin = lastMin - Now.Minute - (Now.Hour - lastHour + 24) % 24 * 60;
            WaitButton.Text = string.Empty + CurMin + ":" + (60 - Now.Second);
            // Ends without re-enabling the button once the menu is hidden. Showing the menu again
            // runs CheckForFreeCoinButton afresh.
            if (!IsMainMenu)
                yield break;
            yield return new WaitForSeconds(1);
        }

        // Reached when the minutes run out or the mark was already 0 or less. Passing true enables
        // the button.
        CheckForFreeCoinButton(true);
    }

    #endregion


    #region PUBLIC METHODS
    // UIButton Button Script Functions
    public void OnClick_SoundButton()
    {
        // Toggles the stored setting. Unlike CheckForSoundStatus, it does not start game music
        // when turning sound on.
        if (PlayerPrefs.GetInt("SoundDisabled") == 0)
        {
            PlayerPrefs.SetInt("SoundDisabled", 1);
            Icon_Sound.GetComponent<dfSprite>().SpriteName = "Icon_SoundOFF";
            SoundManager.Instance.SoundDisabled = true;
            MusicManager.Instance.UpdateMusicManager(true);
        }
        else
        {
            PlayerPrefs.SetInt("SoundDisabled", 0);
            Icon_Sound.GetComponent<dfSprite>().SpriteName = "Icon_SoundON";
            SoundManager.Instance.SoundDisabled = false;
            MusicManager.Instance.UpdateMusicManager(false);
        }
    }

    public void OnClick_PlayButton()
    {
        SoundManager.Instance.Play_ButtonClickSound();
        // A count of 0 sends the player to the tutorials instead of starting a run.
        if (GameManager.Instance.TutorialsShownCount() == 0)
        {
            ShowHide_MainUI(false, false);
            Tutorials_Controller.Instance.ShowHide_Tutorials(true);
        }
        else
        {
            ShowHide_MainUI(false, false);
            GameManager.Instance.StartGame();

            // Added for DailyMissions
            Mgr_DailyMissions.Instance.CheckIsTodaysMissionOn();
        }
    }

    public void OnClick_ShopButton()
    {
        SoundManager.Instance.Play_ButtonClickSound();
        ShowHide_MainUI(false, false);
        MMCamera_Controller.Instance.MoveToPoint(MMCamera_Controller.TargetCamPoint.TowardsShop);
    }

    public void OnClick_FreeCoinsButton()
    {
        SoundManager.Instance.Play_ButtonClickSound();
        // From the fifth launch a ready video plays straight away, while earlier launches show
        // dialog 0 first. With no video ready, both cases show dialog 1.
        if (GameManager.Instance.GameLaunches >= 5)
        {
            if (PluginManager.Instance.isVideoReady_ForFreeCoins())
            {
                PluginManager.Instance.ShowRewardVideo_ForFreeCoins();
            }
            else
            {
                UserPopUp.Instance.Show_User_Dialog(true, 1);
            }
        }
        else
        {
            if (PluginManager.Instance.isVideoReady_ForFreeCoins())
            {
                UserPopUp.Instance.Show_User_Dialog(true, 0);
            }
            else
            {
                UserPopUp.Instance.Show_User_Dialog(true, 1);
            }
        }
    }

    public void OnClick_LeaderBoard()
    {
        SoundManager.Instance.Play_ButtonClickSound();
        PluginManager.Instance.OnClickLeaderBoard();
    }



    public void OnClick_MissionButton()
    {
        SoundManager.Instance.Play_ButtonClickSound();
        ShowHide_MainUI(false, false);
        MMCamera_Controller.Instance.MoveToPoint(MMCamera_Controller.TargetCamPoint.TowardsMission);
    }

    public void OnClick_FB_Like_Us()
    {
        SoundManager.Instance.Play_ButtonClickSound();
        PluginManager.Instance.openFacebookLikePage();
    }
    public void OnClick_Rate_App()
    {
        SoundManager.Instance.Play_ButtonClickSound();
        PluginManager.Instance.RateApp();
    }

    public void OnClick_ShareButton()
    {
        SoundManager.Instance.Play_ButtonClickSound();
        PluginManager.Instance.shareGame();
    }

    public void OnClick_Remove_Ads()
    {
        // Plays no click sound. An ads-free value above 0 only logs; otherwise a purchase starts.
        if (GameManager.Instance.getAdsFree() > 0)
        {
            Debug.Log("Game is Ads Free");
        }
        else
        {
            PluginManager.Instance.buy_ads_free();
        }
    }



    // Unclock Playes

    public void Onclick_Player_2_Unlock()
    {
        SoundManager.Instance.Play_ButtonClickSound();
        // Example: 12000 coins against the 5000 price leaves 7000, saved together with any reward
        // still counting up. With too few coins, dialog 4 is shown and nothing changes.
        if (TotalCoin >= Amount_Player_2_Lisa)
        {
            Player_Button_List[0].SetPlayerUnLockSuccessFull();
            // Set Total Coins Deducted
            TotalCoin = TotalCoin - Amount_Player_2_Lisa;
            // Saved immediately so the spent coins persist, with a free-coin reward still counting up.
            GameManager.Instance.SetCoinCount(TotalCoin + Coins_Local_Earned);
        }
        else
        {
            // Not Enough Coins to active Lisa
            // Show Dialog here
            UserPopUp.Instance.Show_User_Dialog(true, 4);
        }
    }
    /// <summary>
    /// Same steps as player 2, with list index 1 and Amount_Player_3_Jackson.
    /// </summary>
    public void Onclick_Player_3_Unlock()
    {
        SoundManager.Instance.Play_ButtonClickSound();
        if (TotalCoin >= Amount_Player_3_Jackson)
        {
            Player_Button_List[1].SetPlayerUnLockSuccessFull();
            // Set Total Coins Deducted
            TotalCoin = TotalCoin - Amount_Player_3_Jackson;
            GameManager.Instance.SetCoinCount(TotalCoin + Coins_Local_Earned);
        }
        else
        {
            // Not Enough Coins to active Jackson
            // Show Dialog here
            UserPopUp.Instance.Show_User_Dialog(true, 4);
        }
    }
    public void Onclick_Player_4_Unlock()
    {
        SoundManager.Instance.Play_ButtonClickSound();
        if (TotalCoin >= Amount_Player_4_Gorge)
        {
            Player_Button_List[2].SetPlayerUnLockSuccessFull();
            // Set Total Coins Deducted
            TotalCoin = TotalCoin - Amount_Player_4_Gorge;
            GameManager.Instance.SetCoinCount(TotalCoin + Coins_Local_Earned);
        }
        else
        {
            // Not Enough Coins to active Gorge
            // Show Dialog here
            UserPopUp.Instance.Show_User_Dialog(true, 4);
        }
    }
    public void Onclick_Player_5_Unlock()
    {
        SoundManager.Instance.Play_ButtonClickSound();
        if (TotalCoin >= Amount_Player_5_NinjaKid)
        {
            Player_Button_List[3].SetPlayerUnLockSuccessFull();
            // Set Total Coins Deducted
            TotalCoin = TotalCoin - Amount_Player_5_NinjaKid;
            GameManager.Instance.SetCoinCount(TotalCoin + Coins_Local_Earned);
        }
        else
        {
            // Not Enough Coins to active NinjaKid
            // Show Dialog here
            UserPopUp.Instance.Show_User_Dialog(true, 4);
        }
    }
    /// <summary>
    /// Same steps with list index 4 and the highest price, 20000.
    /// </summary>
    public void Onclick_Player_6_Unlock()
    {
        SoundManager.Instance.Play_ButtonClickSound();
        if (TotalCoin >= Amount_Player_6_Grandpa)
        {
            Player_Button_List[4].SetPlayerUnLockSuccessFull();
            // Set Total Coins Deducted
            TotalCoin = TotalCoin - Amount_Player_6_Grandpa;
            GameManager.Instance.SetCoinCount(TotalCoin + Coins_Local_Earned);
        }
        else
        {
            // Not Enough Coins to active Grandpa
            // Show Dialog here
            UserPopUp.Instance.Show_User_Dialog(true, 4);
        }
    }

    /// <summary>
    /// Unlocks the first list entry 12 seconds after the share call, without checking how the share
    /// went.
    /// </summary>
    public void UnlockLisaForFree()
    {
        PluginManager.Instance.CallFBShare();
        Invoke("WaitForUnLock", 12f);
    }

    void WaitForUnLock()
    {
        Player_Button_List[0].SetPlayerUnLockForFree();
    }
    /// <summary>
    /// Changes only the enabled state, and only while the panel is visible; a hidden panel is left
    /// as it is.
    /// </summary>
    public void EnableorDisableMainUI(bool value)
    {
        if (MainObject.GetComponent<dfPanel>().IsVisible)
        {
            MainObject.GetComponent<dfPanel>().IsEnabled = value;
        }
    }
    /// <summary>
    /// While GameManager follows the player, Show is ignored: the menu is hidden and dialog 7, the
    /// pause UI and the game-over menu are shown.
    /// </summary>
    public void ShowHide_MainUI(bool Show, bool FromGameOverScreen)
    {
        if (GameManager.Instance.GameFollowingPlayer)
        {
            MainObject.SetActive(false);
            MainObject.GetComponent<dfPanel>().enabled = false;
            MainObject.GetComponent<dfPanel>().IsEnabled = false;
            MainObject.GetComponent<dfPanel>().IsVisible = false;
            UserPopUp.Instance.Show_User_Dialog(true, 7);
            GameManager.Instance.ShowHide_PauseUI(true);
            GameOver_Controller.Instance.ShowHide_GameOverMenu(true);
        }
        else
        {
            // The object, component and panel flags are set together, so a shown menu is active,
            // enabled and visible at once.
            MainObject.SetActive(Show);
            MainObject.GetComponent<dfPanel>().enabled = Show;
            MainObject.GetComponent<dfPanel>().IsEnabled = Show;
            MainObject.GetComponent<dfPanel>().IsVisible = Show;
            GameManager.Instance.ShowHide_PauseUI(false);
            GameOver_Controller.Instance.ShowHide_GameOverMenu(false);
            // Hiding clears IsMainMenu, which stops a running countdown on its next tick.
            IsMainMenu = Show;
            AllPlayerObject.SetActive(Show);
            if (Show && PluginManager.Instance != null)
            {
                PluginManager.Instance.HideTopBannerAd();
                var tmp = TopPanel.localPosition;
                tmp.y = 0.8125f;
                TopPanel.localPosition = tmp;
            }
            // Totals are reloaded on each show so coins changed elsewhere appear, and then the
            // free-coin button is rebuilt from the saved cooldown.
            if (Show)
            {
                TotalCoin = GameManager.Instance.GetTotalCoins();
                TotalStar = GameManager.Instance.GetTotalStars();
                CheckForFreeCoinButton(false);

                // Only a return from game over shows the promo dialog here; at launch, ShowPromoAd
                // does that.
                if (FromGameOverScreen)
                {
                    var promoTitle = PluginManager.Instance.getPromoTitle();

                    if (promoTitle != null && promoTitle.Length > 0)
                    {
                        UserPopUp.Instance.Show_User_Dialog(true, 6);
                    }
                }
            }
        }
    }

    #endregion
}
