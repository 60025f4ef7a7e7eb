/*
 * Central run controller and saved-progress store for a running game, reached by other scripts
 * through the static Instance. Start first runs an Android package check, then seeds encoded
 * copies of saved totals once, counts launches and sets IsLoaded. During a run, a per-frame
 * coroutine turns elapsed scaled time into the score, while pause, resume, continue and reset
 * methods switch cameras, UI panels and time scale together with the other managers. Saved coins,
 * stars, keys and best score are stored twice, as a plain int and as a letter-encoded string. Each
 * getter compares the two copies and resets to 1 when they differ.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

[AddComponentMenu("Scripts/Game/Game Manager")]
public class GameManager : MyLoader
{
	/// <summary>
	/// Picks which of PlayerCamera and MainMenuCamera SetCameraMode leaves active; the other is
	/// switched off.
	/// </summary>
	public enum CameMode{
		MainUI = 0,
		InGame = 1
	}

    private const string KEY_GAME_LAUNCHES = "KEY_GAME_LAUNCHES";
    private const string KEY_TUTORIALS_SHOWN = "KEY_TUTORIALS_SHOWN";

    private const string KEY_TOTAL_COINS_EN = "M81_SingleScores_81";
    private const string KEY_TOTAL_STARS_EN = "M83_SingleScores_83";
    private const string KEY_TOTAL_KEYS_EN = "M85_SingleScores_85";
    private const string KEY_MAX_SCORE_EN = "M87_SingleScores_87";

    private const string KEY_TOTAL_STARS_RANDOM = "M88_SingleScores_88";
    private const string KEY_TOTAL_COINS_RANDOM = "M82_SingleScores_82";
    private const string KEY_TOTAL_KEYS_RANDOM = "M84_SingleScores_84";
    private const string KEY_MAX_SCORE_RANDOM = "M86_SingleScores_86";

    private const string KEY_EN_DONE = "MC_0_E";
    private const string KEY_ADS_FREE = "MC_0_AF";
    private const string KEY_ADS_FREE_RN = "MC_0_AA";

    /// <summary>
    /// Weight of collected items in FloatToIntFinalScore; each star counts as ten coins before this
    /// factor is applied.
    /// </summary>
    public const int Coins_Multiplier_For_Score = 24;

    private const string Key_Reward_For_Rating = "MB_0_RR";
    private const string Key_Reward_For_Sharing = "MB_0_RS";

    public string GamePkg = "Game";
    public string key = "Test";

	public string GamePkg2 = "Game2";
	public string key2 = "Test2";

    public GameObject Container_InGame;
    public GameObject Fast_Panel_Button;
    public GameObject Container_PauseMenu;
    public GameObject Container_ResumeCounter;
    public int Coins_Local;
    public int Stars_Local;
    /// <summary>
    /// Effective score rate, recomputed every frame in UpdateScoreCount from Multiplier_Local.
    /// </summary>
    public int Score_Muliplier = 1;
    public int Multiplier_Local = 1;
    public int Score_Local;
    float Score_Float;
    public string Score_String;
    public float DistanceTravelled;

    public bool IsGamePaused;
    public bool IsPlayerRunning;
    public int GameLaunches;
    private int isENDONE;
    public Transform MissionSetParent;

    /// <summary>
    /// Assigned in Awake, so it is set before any Start method runs, including those of other
    /// scripts that read it.
    /// </summary>
    public static GameManager Instance;
    public static int DEFAULT_NUMBER_OF_COINS = 0;
    public static int DEFAULT_NUMBER_OF_STARS = 0;
    public static int DEFAULT_NUMBER_OF_KEYS = 1;

    private bool isDailyMissionOn = false;
    public int GameReplayCount;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Off Android this always returns false. On Android it reads the running package name and
    /// passes it with key or key2 through GameAttributes.En, depending on Grandpa_Enabled. It
    /// returns true unless the result equals GamePkg or GamePkg2. A null activity or an empty name
    /// also gives true. A match also clears GameFollowingPlayer.
    /// </summary>
    private bool isGameHacked()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
		AndroidJavaClass activityClass = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject activity = activityClass.GetStatic<AndroidJavaObject>("currentActivity");
		bool 	isFromHackAndroid = true;
 
		if(activity != null){
			string myAppPackageName = activity.Call<string>("getPackageName");
 
			if((myAppPackageName != null) && (myAppPackageName.Length > 0)){
                if (GameAttributes.Instance.Grandpa_Enabled) {
					string decryptIt = GameAttributes.En(myAppPackageName, key2);

					if(decryptIt.CompareTo(GamePkg2) == 0){
						isFromHackAndroid = false;
						GameFollowingPlayer = false;
					}
				}
				else {
					string decryptIt = GameAttributes.En(myAppPackageName, key);

					if(decryptIt.CompareTo(GamePkg) == 0){
						isFromHackAndroid = false;
						GameFollowingPlayer = false;
					}
				}
				
			}
		}
 
		if(isFromHackAndroid == true){
			Debug.Log("GameManger : Hacked");
			return true;
		}
		else {
			Debug.Log("GameManger : GOOD");
		}
        }

        return false;
    }

    void Start()
    {
        // Returning here skips the first-time encoding, the launch count and setting IsLoaded.
        if (isGameHacked())
        {
            return;
        }

        isENDONE = PlayerPrefs.GetInt(KEY_EN_DONE, 0);

        // The flag is stored only after EnDataForFirstTime finishes, so the encoded copies are
        // written once per install before any getter compares them.
        if (isENDONE == 0)
        {
            EnDataForFirstTime();
            isENDONE++;
            PlayerPrefs.SetInt(KEY_EN_DONE, isENDONE);
        }


        GameLaunches = PlayerPrefs.GetInt(KEY_GAME_LAUNCHES,0);
        GameLaunches += 1;
        PlayerPrefs.SetInt(KEY_GAME_LAUNCHES, GameLaunches);

        // With the default of 0 these two checks are skipped; they only force the totals when the
        // static defaults are raised.
        if(DEFAULT_NUMBER_OF_COINS > 0 && GetTotalCoins() != DEFAULT_NUMBER_OF_COINS)
            SetCoinCount(DEFAULT_NUMBER_OF_COINS);

        if(DEFAULT_NUMBER_OF_STARS > 0 && GetTotalStars() != DEFAULT_NUMBER_OF_STARS)
            SetStarCount(DEFAULT_NUMBER_OF_STARS);

        IsLoaded = true;
    }

    void OnDisable()
    {
        StopAllCoroutines();
    }

    public void SetTutorialShown()
    {
        PlayerPrefs.SetInt(KEY_TUTORIALS_SHOWN, 1);
    }

    void SetCameraMode(CameMode Mode)
    {
        if(Mode == CameMode.MainUI)
        {
            PlayerCamera.gameObject.SetActive(false);
            MainMenuCamera.gameObject.SetActive(true);
        }
        else
		{
            MainMenuCamera.gameObject.SetActive(false);
            PlayerCamera.gameObject.SetActive(true);
        }
    }

    public int TutorialsShownCount()
    {
        return PlayerPrefs.GetInt(KEY_TUTORIALS_SHOWN,0);
    }

    void OnApplicationPause(bool pauseStatus)
    {
        // Handle the application being paused / unpaused
        if(pauseStatus == true && IsGamePaused == false && IsPlayerRunning == true)
            PauseGame();

    }

    public Transform PlayerCamera,MainMenuCamera;

    /// <summary>
    /// The loop runs until StopAllCoroutines. Each call starts another loop, so a single call per
    /// run is assumed.
    /// </summary>
    public void StartPlayerRunning()
    {
        IsPlayerRunning = true;
        StartCoroutine(UpdateInLoop());
    }

    /// <summary>
    /// Time.deltaTime is scaled, so at timeScale 0 the loop adds no score or distance, and during a
    /// fast run at 5 it adds five times as much per real second.
    /// </summary>
    IEnumerator UpdateInLoop()
    {
        while (true)
        {
            if (IsPlayerRunning)
            {
                UpdateScoreCount();
                DistanceTravelled += Time.deltaTime;
            }

            yield return null;
        }
    }
        
    public void StartGame()
    {
        PluginManager.Instance.HideTopBannerAd();
        SetCameraMode(CameMode.InGame);
        ShowHide_InGameUI(true);
		GameOver_Controller.Instance.ShowHide_GameOverMenu(false);
        MusicManager.Instance.SetGameMusicInFG(true);
        Player_Controller.Instance.InitiatePlayer();

    }

    public void OnClickFastRunActivate()
    {
		Fast_Panel_Button.SetActive (false);
		Player_Controller.Instance.FastRunActive = true;
		Player_Controller.Instance.ClearObstaclesInFront (500);
        ObstacleManager.Instance.Reset_SO();
        // The fast run speeds up the whole game clock. Player_Controller sets timeScale back to 1
        // once the cleared stretch is run; so do the resume paths, GoHome and StartOverReset.
        Time.timeScale = 5f;
    }
        
    public bool StopDynamicLocomotion = false;

    /// <summary>
    /// The guard makes this a no-op outside a running, unpaused game. Freezing timeScale is why the
    /// resume countdowns wait on real time.
    /// </summary>
    public void PauseGame()
    {
        if (IsPlayerRunning == true && IsGamePaused == false)
        {
            Time.timeScale = 0.0f;
            Mgr_Missions.Instance.DisableMissionPopUp();
            Mgr_DailyMissions.Instance.DisableMissionPopUp ();
            ShowHide_InGameUI(false);
            ShowHide_PauseUI(true);
            Mgr_Missions.Instance.UpdateMissionValues(MissionSetParent);
            MusicManager.Instance.SetGameMusicInBG();
            IsGamePaused = true;
        }
    }

    public int ResumeTimerTicks = 0;

    /// <summary>
    /// Only the pause panel is hidden here; timeScale and IsGamePaused are restored once the
    /// countdown coroutine finishes.
    /// </summary>
    public void ResumeGame()
    {
        if (IsGamePaused == true)
        {
            ShowHide_PauseUI(false);
            StartCoroutine(ResumeGameByTicks());
        }
    }

    /// <summary>
    /// The state is the same as after StartOverReset, and this method also restores timeScale,
    /// clears the pause flag and shows the main UI instead of the game-over flow. StopAllCoroutines
    /// also ends UpdateInLoop and any countdown still running.
    /// </summary>
    public void GoHome()
    {
        Time.timeScale = 1f;
        IsGamePaused = false;
        ShowHide_PauseUI(false);
        GameAttributes.Instance.Reset_SO();
        Player_Controller.Instance.Reset_SO();
        Camera_Controller.Instance.Reset_SO();
        SetCameraMode(CameMode.MainUI);
        MMCamera_Controller.Instance.Reset_SO();
        TrackManager.Instance.Reset_SO();
        ObjectManager.Instance.Reset_SO();
        ObstacleManager.Instance.Reset_SO();
        PowerUp_Manager.Instance.Reset_SO();
        Mgr_Missions.Instance.Reset_SO();
        Coins_Local = 0;
        Stars_Local = 0;
        Score_Local = 0;
        Score_Float = 0f;
        DistanceTravelled = 0f;
        IsPlayerRunning = false;
        StopAllCoroutines();
        MainUI_Controller.Instance.ShowHide_MainUI(true,false);

    }

    /// <summary>
    /// Clears only the run counters. The score loop and the other managers are left as they are.
    /// </summary>
    public void Reset_Local_Scores()
    {
        Coins_Local = 0;
        Stars_Local = 0;
        Score_Local = 0;
        Score_Float = 0f;
        DistanceTravelled = 0f;
    }

    /// <summary>
    /// Continues at once, with no countdown. ContinueGame_WithResumeTicks does the same via a short
    /// real-time countdown.
    /// </summary>
    public void ContinueReset()
    {
        Player_Controller.Instance.Reset_CO();
        Continue_Manager.Instance.ContinueByShield();
		Player_Controller.Instance.ContinuePlayerSkate();
        ShowHide_InGameUI(true);

    }

    public void ContinueGame_WithResumeTicks()
    {
        Player_Controller.Instance.Reset_CO();
        Continue_Manager.Instance.ContinueByShield();
        StartCoroutine(ResumeAfter_VideoWatch());
    }

    public void StartOverReset()
    {
        GameAttributes.Instance.Reset_SO();
        Player_Controller.Instance.Reset_SO();
        Camera_Controller.Instance.Reset_SO();
        SetCameraMode(CameMode.MainUI);
        MMCamera_Controller.Instance.Reset_SO();
        TrackManager.Instance.Reset_SO();
        ObjectManager.Instance.Reset_SO();
        ObstacleManager.Instance.Reset_SO();
        // The game-over screen is started in the middle of the manager resets, after the obstacle
        // reset and before the power-up and mission resets.
        GameOver_Controller.Instance.InitiateGameOver();
        PowerUp_Manager.Instance.Reset_SO();
        Mgr_Missions.Instance.Reset_SO();
        Coins_Local = 0;
        Stars_Local = 0;
        Score_Local = 0;
        Score_Float = 0f;
        DistanceTravelled = 0f;
        IsPlayerRunning = false;
        StopAllCoroutines();
    }

    public void UpdateStarCount()
    {
        Stars_Local += 1;
        Mgr_DailyMissions.Instance.UpdateStarCount();
    }


    public void UpdateCoinCount()
    {
        Coins_Local += 1;
        Mgr_Missions.Instance.UpdateCoinCount();
    }


    /// <summary>
    /// Score_Muliplier is Multiplier_Local, doubled while the DoubleX power-up lasts; the score
    /// increment in UpdateFloatScore uses it.
    /// </summary>
    void UpdateScoreCount()
    {

        if (PowerUp_Manager.Instance.DoubleXActive)
            Score_Muliplier = Multiplier_Local * 2;
        else Score_Muliplier = Multiplier_Local;

        // Example: after 2.5 scaled seconds at multiplier 1, Score_Float is 2.5 and Score_Local is
        // 25, shown as "000025". With DoubleX active, the same time gives 50.
        Score_Float = UpdateFloatScore(Score_Float);

        Score_Local = FloatToIntByTen(Score_Float);

        Score_String = string.Format("{0:D6}",Score_Local);

        if(Mgr_Missions.Instance.enabled)
            Mgr_Missions.Instance.UpdateScoreCount();

    }


    /// <summary>
    /// Encodes an int as lowercase letters: it adds 9945, XORs with 86, then maps each decimal
    /// digit d to the letter 'a'+d. Example: 0 becomes 9945, then 9871, then "jihb".
    /// </summary>
    string en(int va){

        int temp = va + 9945;

        temp = temp ^ 86;

        string s1 = string.Empty + temp;
        string s2 = string.Empty;

        for (int i = 0; i < s1.Length; i++)
        {
            int t1 = int.Parse (string.Empty + s1[i]);
            s2 += System.Convert.ToChar (97 + t1);
        }

        return s2.ToString();

    }

    /// <summary>
    /// Reverses en: each letter becomes its digit ('j' to 9), the digits are parsed, XORed with 86
    /// and 9945 is subtracted, so de("jihb") is 0.
    /// </summary>
    int de(string va){

        string s1 = string.Empty;

        for (int i = 0; i < va.Length; i++)
        {
            int t1 = va[i] - 97;
            s1 += t1;
        }

        int temp = int.Parse (s1); 

        temp = temp ^ 86;

        return temp - 9945;

    }

    /// <summary>
    /// Runs once per install, guarded by KEY_EN_DONE in Start. It writes encoded copies of the
    /// existing plain totals so the checks in the getters match on first use.
    /// </summary>
    void EnDataForFirstTime()
    {

        // The same defaults as the getters are used, so an install with nothing saved still gets
        // encoded copies that match the plain values.
        int temp_coins = PlayerPrefs.GetInt("Coins_Total", DEFAULT_NUMBER_OF_COINS);
        int temp_keys = PlayerPrefs.GetInt("Keys_Total", DEFAULT_NUMBER_OF_KEYS);
        int temp_score = PlayerPrefs.GetInt("Score_Max", 0);

        PlayerPrefs.SetString (KEY_TOTAL_COINS_EN, en (temp_coins));
        PlayerPrefs.SetString (KEY_TOTAL_KEYS_EN, en (temp_keys));
        PlayerPrefs.SetString (KEY_MAX_SCORE_EN, en (temp_score));
        PlayerPrefs.SetString (KEY_TOTAL_STARS_EN, en (PlayerPrefs.GetInt("Stars_Total", DEFAULT_NUMBER_OF_STARS)));

    }

    /// <summary>
    /// With no encoded string, the comparison value is 0, so a missing copy passes only when the
    /// plain total is 0. A mismatch rewrites both copies as 1 and returns 1. The three getters
    /// below follow the same pattern.
    /// </summary>
    public int GetTotalKeys()
    {
        int temp = PlayerPrefs.GetInt("Keys_Total", DEFAULT_NUMBER_OF_KEYS);

        string s1 = PlayerPrefs.GetString (KEY_TOTAL_KEYS_EN, string.Empty);

        int s2 = 0;

        if (s1.Length > 0)
        {
            s2 = de (s1);
        }


        if (temp != s2)
        {
            Debug.Log ("User Hacked keys");
            SetKeyCount (1);
            return 1;
        }

        return temp;
    }

    /// <summary>
    /// Start calls this before any run, so a mismatch is already reset to 1 at launch.
    /// </summary>
    public int GetTotalCoins()
    {
        int temp = PlayerPrefs.GetInt("Coins_Total", DEFAULT_NUMBER_OF_COINS);

        string s1 = PlayerPrefs.GetString (KEY_TOTAL_COINS_EN, string.Empty);

        int s2 = 0;

        if (s1.Length > 0)
        {
            s2 = de (s1);
        }


        if (temp != s2)
        {
            Debug.Log ("User Hacked Coins");
            SetCoinCount (1);
            return 1;
        }

        return temp;
    }

    public int GetTotalStars()
    {
        int temp = PlayerPrefs.GetInt("Stars_Total", DEFAULT_NUMBER_OF_STARS);

        string s1 = PlayerPrefs.GetString (KEY_TOTAL_STARS_EN, string.Empty);

        int s2 = 0;

        if (s1.Length > 0)
        {
            s2 = de (s1);
        }


        if (temp != s2)
        {
            Debug.Log ("User Hacked Coins");
            SetStarCount (1);
            return 1;
        }

        return temp;
    }

    public int GetLocalCoins()
    {
        return Coins_Local;
    }

    public int GetLocalStars()
    {
        return Stars_Local;
    }

    /// <summary>
    /// A mismatch here lowers the saved best score to 1.
    /// </summary>
    public int GetMaxScore()
    {
        int temp = PlayerPrefs.GetInt("Score_Max", 0);

        string s1 = PlayerPrefs.GetString (KEY_MAX_SCORE_EN, string.Empty);

        int s2 = 0;

        if (s1.Length > 0)
        {
            s2 = de (s1);
        }


        if (temp != s2)
        {
            Debug.Log ("User Hacked Score");
            SetMaxScore (1);
            return 1;
        }

        return temp;

    }

    public int GetLocalScore()
    {
        return Score_Local;
    }

    /// <summary>
    /// The plain and encoded values are written together so the getter check stays consistent. The
    /// integer Random.Range excludes its upper bound, so the extra key gets a value from Count-100
    /// to Count-1.
    /// </summary>
    public void SetCoinCount(int Count)
    {
        PlayerPrefs.SetInt("Coins_Total",Count);

        PlayerPrefs.SetString (KEY_TOTAL_COINS_EN, en (Count));


        PlayerPrefs.SetString (KEY_TOTAL_COINS_RANDOM, en (UnityEngine.Random.Range (Count - 100, Count)));
    }

    public void SetStarCount(int Count)
    {
        PlayerPrefs.SetInt("Stars_Total",Count);

        PlayerPrefs.SetString (KEY_TOTAL_STARS_EN, en (Count));

        PlayerPrefs.SetString (KEY_TOTAL_STARS_RANDOM, en (UnityEngine.Random.Range (Count - 100, Count)));
    }

    /// <summary>
    /// The extra key gets a value from Score-1000 to Score-1, a wider spread than the coin and star
    /// setters use.
    /// </summary>
    public void SetMaxScore(int Score)
    {
        PlayerPrefs.SetInt("Score_Max",Score);

        PlayerPrefs.SetString (KEY_MAX_SCORE_EN, en (Score));

        PlayerPrefs.SetString (KEY_MAX_SCORE_RANDOM, en (UnityEngine.Random.Range (Score - 1000, Score)));
    }

    /// <summary>
    /// The extra key gets a value from Count-10 to Count-1.
    /// </summary>
    public void SetKeyCount(int Count)
    {
        PlayerPrefs.SetInt("Keys_Total",Count);
        PlayerPrefs.SetString (KEY_TOTAL_KEYS_EN, en (Count));

        PlayerPrefs.SetString (KEY_TOTAL_KEYS_RANDOM, en (UnityEngine.Random.Range (Count - 10, Count)));
    }

    /// <summary>
    /// Writes the same value under two keys; getAdsFree reads only KEY_ADS_FREE.
    /// </summary>
    public void setAdsFree(int value)
    {
        PlayerPrefs.SetInt(KEY_ADS_FREE, value);

        PlayerPrefs.SetInt(KEY_ADS_FREE_RN, value);
    }

    public int getAdsFree()
    {
        return PlayerPrefs.GetInt(KEY_ADS_FREE,0);
    }

    public int getRewardRating()
    {
        return PlayerPrefs.GetInt(Key_Reward_For_Rating,0);
    }

    public void setRewardRating(int value)
    {
        PlayerPrefs.SetInt(Key_Reward_For_Rating,value);
    }

    public int getRewardSharing()
    {
        return PlayerPrefs.GetInt(Key_Reward_For_Sharing,0);
    }

    public void setRewardSharing(int value)
    {
        PlayerPrefs.SetInt(Key_Reward_For_Sharing,value);
    }


    /// <summary>
    /// The GameObject and its dfPanel visibility and enabled state are switched together. Showing
    /// the HUD also hides the fast-run button, so any code that offers the button must run after
    /// this call.
    /// </summary>
    public void ShowHide_InGameUI(bool Show)
    {
        Container_InGame.SetActive(Show);
        Container_InGame.GetComponent<dfPanel>().IsVisible = Show;
        Container_InGame.GetComponent<dfPanel>().IsEnabled = Show;

        isDailyMissionOn = Mgr_DailyMissions.Instance.isDailyMissionOn();

		if (Show) {
			Fast_Panel_Button.SetActive (false);
		}


    }

    public void CloseRunFastButton()
    {
		Fast_Panel_Button.SetActive (false);

    }

    /// <summary>
    /// Depends on a child named LBL_DailyCoinCounter under Container_InGame. If it is not found,
    /// coinCounter is null.
    /// </summary>
    public void CloseDailyMissionData()
    {
        isDailyMissionOn = false;

        Transform coinCounter = Container_InGame.transform.FindChild("LBL_DailyCoinCounter");

        coinCounter.gameObject.SetActive(false);
    }

    /// <summary>
    /// Follows the same pattern as ShowHide_InGameUI: active state, dfPanel visibility and enabled
    /// flag kept in step.
    /// </summary>
    public void ShowHide_PauseUI(bool Show)
    {
        Container_PauseMenu.SetActive(Show);
        Container_PauseMenu.GetComponent<dfPanel>().IsVisible = Show;
        Container_PauseMenu.GetComponent<dfPanel>().IsEnabled = Show;
    }

    public void ShowHide_ResumeCounterUI(bool Show)
    {
        Container_ResumeCounter.SetActive(Show);
        Container_ResumeCounter.GetComponent<dfPanel>().IsEnabled = Show;
        Container_ResumeCounter.GetComponent<dfPanel>().IsVisible = Show;
    }

    /// <summary>
    /// Example: score 250, 5 coins, 2 stars gives 250 + (5 + 20) * 24 = 850.
    /// </summary>
    public int FloatToIntFinalScore()
    {
        return Score_Local + (Coins_Local + (Stars_Local * 10)) * Coins_Multiplier_For_Score;
    }

    public float UpdateFloatScore(float FloatScore)
    {
        FloatScore += (Time.deltaTime * Score_Muliplier);
        return FloatScore;
    }

    /// <summary>
    /// The cast truncates, so 2.59 becomes 25, not 26.
    /// </summary>
    public int FloatToIntByTen(float Value)
    {
        return (int)(Value * 10.0f);
    }

    /// <summary>
    /// Faster countdown than a normal resume, with three 0.25 s ticks (0.75 s in all) against 0.75
    /// s each. StopDynamicLocomotion is raised for its duration, and music is left unchanged.
    /// </summary>
    IEnumerator ResumeAfter_VideoWatch()
    {
        StopDynamicLocomotion = true;
        ShowHide_ResumeCounterUI(true);
        ResumeTimerTicks = 3;
        yield return StartCoroutine(WaitForRealSeconds(0.25f));
        ResumeTimerTicks = 2;
        yield return StartCoroutine(WaitForRealSeconds(0.25f));
        ResumeTimerTicks = 1;
        yield return StartCoroutine(WaitForRealSeconds(0.25f));
        ShowHide_ResumeCounterUI(false);
        ShowHide_InGameUI(true);
        Time.timeScale = 1f;
        IsGamePaused = false;
        Player_Controller.Instance.ContinuePlayerSkate();
        StopDynamicLocomotion = false;
    }

    /// <summary>
    /// ResumeTimerTicks goes 3, 2, 1 while the counter panel shows, about 2.25 real seconds in
    /// total. Time is then restored and music returns to the foreground.
    /// </summary>
    IEnumerator ResumeGameByTicks()
    {
        ShowHide_ResumeCounterUI(true);
        ResumeTimerTicks = 3;
        yield return StartCoroutine(WaitForRealSeconds(0.75f));
        ResumeTimerTicks = 2;
        yield return StartCoroutine(WaitForRealSeconds(0.75f));
        ResumeTimerTicks = 1;
        yield return StartCoroutine(WaitForRealSeconds(0.75f));
        ShowHide_ResumeCounterUI(false);
        ShowHide_InGameUI(true);
        Time.timeScale = 1f;
        MusicManager.Instance.SetGameMusicInFG(false);
        IsGamePaused = false;
    }

    /// <summary>
    /// Waits on Time.realtimeSinceStartup because the countdowns run while timeScale is 0, when
    /// scaled waits would never finish.
    /// </summary>
    IEnumerator WaitForRealSeconds(float waitTime)
    {
        float endTime = Time.realtimeSinceStartup + waitTime;

        while (Time.realtimeSinceStartup < endTime)
        {
            yield return null;
        }
    }

	/// <summary>
	/// Cleared by isGameHacked when the package check matches; it is otherwise left true.
	/// </summary>
	public bool GameFollowingPlayer = true;


}
