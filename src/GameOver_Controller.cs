/*
 * Runs the game-over screen. InitiateGameOver shows the menu, copies the run's numbers from
 * GameManager, saves the new totals and high score at once and shows ads, then half a second later
 * starts a count-up animation of those numbers. Counts advance in eased steps from
 * UpdateIncrimentValues, each a share of what remains scaled by frame time. LateUpdate pulses or
 * shows the high-score label while visible, and the click handlers route to home, replay, share,
 * leaderboard, promo links and reward videos. Reset_SO hides the screen and zeroes the counters,
 * and Start calls it so the menu begins hidden.
 */
using UnityEngine;
using System.Collections;

public class GameOver_Controller : MonoBehaviour 
{
	public GameObject	MainObject;
	public Transform	LabelTotalCoins;
	public Transform	LabelLocalScore;
	public Transform	LabelLocalCoins;
	public Transform	NewHighScore;
	public Transform 	Confetti;
	
	public int Coins_Total;
	public int Stars_Total;
	public int Score_Local;
	public int Coins_Local;	
	public int Stars_Local;
	public int Keys_Total;
	
	public Transform Ad_Title;
	public Transform Ad_Desc;
	public Transform Ad_Icon;
	
	
	/// <summary>
	/// Amounts still waiting to be counted up; the animations drain them to zero.
	/// </summary>
	int Coins_Local_Earned	= 0;
	int Stars_Local_Earned	= 0;
	/// <summary>
	/// Step array shared by both count-up coroutines: index 0 holds coins, 1 stars and 2 score.
	/// </summary>
	int [] Inc_Values;
	bool IsNewHighScore = false;
	
	
	public bool 	isGameOverVisible 		= false;
	public static	GameOver_Controller 	Instance;
	
	public bool ShowingPromoAd	= false;
	private bool ShareScoreInProgress	= false;
	private string	Ad_Click_Url_1 		= "market://details?id=com.zalsavel.android.cars.traffic.city";
	private string	Ad_Click_Url_2 		= "market://details?id=com.zalsavel.android.bravo.pandora";
	private string	Ad_Click_Url_Grandpa 		= "market://details?id=com.fennenia.grandpaonwheel";
	
	void Awake()
	{
		Instance = this;
	}
	
	// Use this for initialization
	void Start () {
		Reset_SO();
	}
	
	void OnDisable()
	{
		StopAllCoroutines();
	}
	
	public void CheckForPromoAd()
	{
		ShowingPromoAd = false;
		
		if (PluginManager.Instance == null) {
			return;
		}
		if ( !PluginManager.Instance.isNetwrokAvailable() ) {
			return ;
		}
		string PromoTitle 	= PluginManager.Instance.getPromoTitle(); 
		// A null or empty title leaves ShowingPromoAd false and the ad widgets untouched.
		if (PromoTitle != null && PromoTitle.Length > 0) {
			
			ShowingPromoAd = true;
			Ad_Title.GetComponent<dfLabel>().Text = PromoTitle;
			
			string desc		= PluginManager.Instance.getPromoDesc();
			// Descriptions are cut to 60 chars; only an empty one is replaced by the fixed text.
			if (desc.Length > 0) {
				desc 		= desc.Substring(0,System.Math.Min(desc.Length,60));
				Ad_Desc.GetComponent<dfLabel>().Text = desc;
			}else {				
				Ad_Desc.GetComponent<dfLabel>().Text = "We launched a new Game in Google Play. Click to Download and Play.";
			}			
			
			// The texture is cleared before the new URL loads, so the previous icon does not
			// linger.
			Ad_Icon.GetComponent<dfWebSprite>().enabled = true;
			Ad_Icon.GetComponent<dfWebSprite>().Texture = null;		
			Ad_Icon.GetComponent<dfWebSprite>().URL = PluginManager.Instance.getPromoIconUrl();
			Ad_Icon.GetComponent<dfWebSprite>().LoadImage();
			
			// The first promo button then opens the fetched link instead of its default.
			Ad_Click_Url_1	= PluginManager.Instance.getPromoClickUrl();
			
		}
	}
	
	// Update is called once per frame
	void LateUpdate ()
	{
		if (isGameOverVisible) {
			if (IsNewHighScore) {
				NewHighScore.GetComponent<dfLabel>().Text = "New High Score";
				// PingPong with length 1 fades the label out and back in once every two seconds.
				NewHighScore.GetComponent<dfLabel>().Opacity = Mathf.PingPong(Time.time,1f);
				
			}else
			{
				NewHighScore.GetComponent<dfLabel>().Opacity = 1f;
				NewHighScore.GetComponent<dfLabel>().Text = " HighScore : " + GameManager.Instance.GetMaxScore()+" ";
			}
		}
		
	}
	
	private void SaveGameInitially()
	{
		// Totals are saved before the count-up runs, so the animation only changes what is
		// displayed.
		int TotalCoinsEarned	= Coins_Total + Coins_Local_Earned;
		int TotalStarsEarned	= Stars_Total + Stars_Local_Earned;
		// Stars weigh five coins each. With score 1000, 20 coins, 2 stars and a multiplier of 2,
		// the total is 1000 + (20 + 10) * 2 = 1060.
		int TotalScore			= Score_Local + ( Coins_Local_Earned + (Stars_Local_Earned*5) ) * GameManager.Coins_Multiplier_For_Score;
		
		GameManager.Instance.SetCoinCount(TotalCoinsEarned);
		GameManager.Instance.SetStarCount(TotalStarsEarned);
		
		// Only a strictly higher score sets the flag; a tie keeps the old record.
		if (TotalScore > GameManager.Instance.GetMaxScore()) {
			IsNewHighScore = true; 
			GameManager.Instance.SetMaxScore(TotalScore);
		}
		
		PluginManager.Instance.SubmitScoreToLeaderBoard(TotalScore);
	}
	
	private void WaitStartAnimateSnC()
	{	
		// Clears any other pending Invoke on this component before the count-up starts.
		CancelInvoke();
		StartCoroutine("AnimateScoreAndCoin");
	}
	
	private IEnumerator AnimateScoreAndCoin()
	{
		if(Coins_Local_Earned > 0)
			SoundManager.Instance.Play_CounterSound(true);
		
		Coins_Local = 0;
		
		// Runs until both coins and stars are counted.
		while(Coins_Local_Earned > 0 || Stars_Local_Earned > 0)
		{
			Inc_Values = UpdateIncrimentValues(Coins_Local_Earned,Stars_Local_Earned);	
			
			// The score step comes from the same coin and star steps, so Score_Local climbs
			// together with them.
			Coins_Total			+= Inc_Values[0];
			Score_Local			+= Inc_Values[2];
			Stars_Total			+= Inc_Values[1];
			
			Coins_Local_Earned	-= Inc_Values[0];
			Coins_Local			+= Inc_Values[0];
			Stars_Local_Earned	-= Inc_Values[1];
			Stars_Local			+= Inc_Values[1];
			
			yield return new WaitForSeconds(0.01f);	
		}
		SoundManager.Instance.Play_CounterSound(false);
		
		// Confetti plays only for a new record above 300.
		if(IsNewHighScore && GameManager.Instance.GetMaxScore() > 300 )
		{
			ShowHide_NewHighScore(true);
			 
		}
	}
	
	public void InitiateGameOver()
	{
		// Values are read before saving, and saving comes before any animation, so totals are
		// stored even if the screen closes mid-count.
		ShowHide_GameOverMenu(true);
		GetValuesFromGameManager();
		SaveGameInitially();
		PluginManager.Instance.ShowTopBannerAd();
		PluginManager.Instance.ShowFullScreenAd();
		Invoke("WaitStartAnimateSnC",0.5f);
	}
	
	private void GetValuesFromGameManager()
	{
		Keys_Total = GameManager.Instance.GetTotalKeys();
		Coins_Total = GameManager.Instance.GetTotalCoins();
		Stars_Total = GameManager.Instance.GetTotalStars();
		Score_Local = GameManager.Instance.GetLocalScore();
		Coins_Local_Earned = GameManager.Instance.GetLocalCoins(); 
		Stars_Local_Earned = GameManager.Instance.GetLocalStars();
	}
	
	public void UpdateTotalKeys()
	{
		Keys_Total = GameManager.Instance.GetTotalKeys();
	}
	
	public void ShowHide_GameOverMenu(bool Show)
	{
		isGameOverVisible =  Show;
		MainObject.SetActive(Show);
		// Both the GameObject and the panel's enabled, IsEnabled and IsVisible flags are set, so
		// the panel is fully on or fully off.
		MainObject.GetComponent<dfPanel>().enabled = Show;
		MainObject.GetComponent<dfPanel>().IsEnabled = Show;
		MainObject.GetComponent<dfPanel>().IsVisible = Show;
		if (Show) {
			// Only showing counts as a replay; the hide call in Reset_SO does not.
			GameManager.Instance.GameReplayCount++;
		}
	}
	
	public bool isGameOverScreenVisible()
	{
		return isGameOverVisible;
	}
	
	private void ShowHide_NewHighScore(bool Show)
	{
		// The label is always enabled; Show only toggles the confetti and plays or stops it.
		NewHighScore.GetComponent<dfLabel>().enabled 	= true;
		NewHighScore.GetComponent<dfLabel>().IsEnabled 	= true;
		NewHighScore.GetComponent<dfLabel>().IsVisible	= true;
		Confetti.gameObject.SetActive(Show);
		if (Show) {
			Confetti.GetComponent<ParticleSystem>().Play();
		}
		else {
			Confetti.GetComponent<ParticleSystem>().Stop();
		}		
			
	}
	
#region Onclick Events
	public void OnClick_GoHome()
	{
		SoundManager.Instance.Play_ButtonClickSound();
		Reset_SO();
		Mgr_Missions.Instance.DisableMissionPopUp();	
		Mgr_DailyMissions.Instance.DisableMissionPopUp();
		MainUI_Controller.Instance.ShowHide_MainUI(true,true);
	}
	
	public void OnClick_StartRun_Again()
	{
		SoundManager.Instance.Play_ButtonClickSound();
		// Same cleanup as going home, plus the daily mission check, before GameManager starts a
		// new run.
		Reset_SO();
		Mgr_Missions.Instance.DisableMissionPopUp();
		Mgr_DailyMissions.Instance.DisableMissionPopUp();
		Mgr_DailyMissions.Instance.CheckIsTodaysMissionOn();
		MainUI_Controller.Instance.ShowHide_MainUI(false,false);
		GameManager.Instance.StartGame();	
	}	
	
	public void OnClick_ShareScore()
	{
		SoundManager.Instance.Play_ButtonClickSound();
		
		PluginManager.Instance.HideTopBannerAd();
		PluginManager.Instance.HideBottomBannerAd();
		// The flag blocks a second share while one is still in its 1.1 s sequence.
		if (!ShareScoreInProgress) {
			StartCoroutine( ShareScore_with_GameImg());
		}
	}
	
	public void OnClick_Leaderboard()
	{
		SoundManager.Instance.Play_ButtonClickSound();
		PluginManager.Instance.OnClickLeaderBoard();
		
	}	
	
	public void OnClick_PromoAd_1()
	{
		SoundManager.Instance.Play_ButtonClickSound();
		PluginManager.Instance.openUrl(Ad_Click_Url_1);
	}
	
	public void OnClick_PromoAd_2()
	{
		SoundManager.Instance.Play_ButtonClickSound();
		PluginManager.Instance.openUrl(Ad_Click_Url_2);
	}
	
	public void OnClick_PromoAd_GrandPa()
	{
		SoundManager.Instance.Play_ButtonClickSound();
		PluginManager.Instance.openUrl(Ad_Click_Url_Grandpa);
	}
	
	public void OnClickVideoAd_For_HealthKit()
	{
		SoundManager.Instance.Play_ButtonClickSound();
		PluginManager.Instance.ShowRewardVideo_ForFreeHealthKit();
	}	
	
	public void OnClickVideoAd_ForFreeCoins()
	{	
		SoundManager.Instance.Play_ButtonClickSound();
		PluginManager.Instance.ShowRewardVideo_ForFreeCoins();
	}
	
	public void FreezeFreeCoinsButton(int rewardCoins)
	{
		// Reuses the game-over save and count path for the popup reward, replacing any coins still
		// left to count.
		Coins_Local_Earned =  rewardCoins;
		SaveGameInitially();
		StartCoroutine(AnimateFreeCoin());
		AdPanelController.Instance.ShowBuildInPromo();
	}
	
	
#endregion Onclick Events
	
	private IEnumerator ShareScore_with_GameImg()
	{
		ShareScoreInProgress = true;
		AdPanelController.Instance.ShowInGameIconForScreehShot();
		// The short wait lets the in-game icon render before the screenshot; the longer one keeps
		// it up until AdPanelController.Reset runs.
		yield return new WaitForSeconds( 0.1f);
		TakeScreenShot.Instance.TakeHiResShot();
		yield return new WaitForSeconds( 1f);
		AdPanelController.Instance.Reset();		
		ShareScoreInProgress = false;
	}
	
	
	private IEnumerator AnimateFreeCoin()
	{
		if(Coins_Local_Earned > 0)
			SoundManager.Instance.Play_CounterSound(true);
		
		// This local variable shadows the field, so the Coins_Local field stays unchanged and only
		// Coins_Total and the remaining amount move.
		int Coins_Local	= 0;
		
		while(Coins_Local_Earned > 0)
		{
			Inc_Values = UpdateIncrimentValues(Coins_Local_Earned);	
			Coins_Total			+= Inc_Values[0];
			Coins_Local_Earned	-= Inc_Values[0];
			Coins_Local			+= Inc_Values[0];	
			yield return new WaitForSeconds(0.01f);	
		}
		SoundManager.Instance.Play_CounterSound(false);
	}	
	
	private int[] UpdateIncrimentValues(int CollectedCoin)
	{
		int [] Val = new int[1];
		// Single-value version used for the free-coin count, with the same rounding-up rule as the
		// three-value one.
		float timeMult	= Time.deltaTime / 0.5f;
		
		float tCoinVal = CollectedCoin * timeMult;		
		int tCoinSend		= (int)Mathf.Ceil(tCoinVal); 
		
		Val[0] = tCoinSend;
		
		return Val;
	}
	
	public void Reset_SO ()
	{
		ShowHide_GameOverMenu(false);
		ShowHide_NewHighScore(false);
		IsNewHighScore = false;
		// Every counter is zeroed, so the next InitiateGameOver starts from GameManager's values
		// alone.
		Coins_Local				= 0;
		Coins_Local_Earned		= 0;
		Coins_Total				= 0;
		Score_Local				= 0;
		
		Stars_Total			= 0;
		Stars_Local			= 0;
		Stars_Local_Earned	= 0;
	}
	
	private int[] UpdateIncrimentValues(int CollectedCoin, int CollectedStar)
	{
		int [] Val = new int[3];
		// Each step moves remaining * deltaTime / 0.5, rounded up. With 100 coins and a deltaTime
		// of 0.02, 4 move and 96 remain, so counting eases out, and rounding up keeps each step at
		// least 1 while deltaTime is positive.
		float timeMult	= Time.deltaTime / 0.5f;
		
		float tCoinVal = CollectedCoin * timeMult;
		float tStarVal = CollectedStar * timeMult;
		
		int tCoinSend		= (int)Mathf.Ceil(tCoinVal); 
		int tStarSend		= (int)Mathf.Ceil(tStarVal);
		
		Val[0] = tCoinSend;
		Val[1] = tStarSend;
		// With steps of 4 coins and 1 star and a multiplier of 2, the score step is (4 + 5) * 2 =
		// 18.
		Val[2]	= (Val[0]+( 5 * Val[1] )) * GameManager.Coins_Multiplier_For_Score;
		
		return Val;
	}
	
	
}
