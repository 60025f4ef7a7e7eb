/*
 * Runs a chain of five daily star-collection missions. Each mission's star count is saved in
 * PlayerPrefs, along with the date a mission was last completed. When a mission's target is
 * reached, the player gets coins or keys through GameManager. Start builds the mission table, then
 * CheckIsTodaysMissionOn finds the first incomplete mission and uses PluginManager's network and
 * date helpers to decide whether it is playable today. UpdateStarCount is called once per star
 * and, on completion, saves today's date, pays the reward and re-runs that check. A slide-in popup
 * is animated by a small state machine, and UpdateDailyMissionValues redraws a mission panel from
 * the same state.
 */
using UnityEngine;
using System.Collections;

public class Mgr_DailyMissions : MonoBehaviour {

	/// <summary>
	/// Set in Awake, so the most recently awakened instance is the one other scripts reach.
	/// </summary>
	public static Mgr_DailyMissions Instance;
	/// <summary>
	/// Always five entries after Construct_DailyMissions; the UI and reward code hardcode indices 0
	/// to 4 to match.
	/// </summary>
	DailyMissions [] DailyMissionSet;
	/// <summary>
	/// Recomputed by ReCheckMissionIndex as the first incomplete mission, so it stays within 0 to
	/// 4.
	/// </summary>
	int MissionIndex; //index for missions
	public Transform MissionPopUp;

	/// <summary>
	/// Holds the date string saved by UpdateStarCount; CheckIsTodaysMissionOn compares it with
	/// today to allow one mission per day.
	/// </summary>
	static string KEY_MISSION_COMPLETED_DATE  = "KEY_MISSION_COMPLETED_DATE";
	
	/// <summary>
	/// False when there is no network or no date; it blocks star counting and makes the panel show
	/// the data-connection label.
	/// </summary>
	bool IsDailyMissionOn;

	enum PopUpState {Idle, Show, Hide, GONE}
	/// <summary>
	/// Transitions go Show, then Idle, then Hide, then GONE; in GONE the animation step does
	/// nothing.
	/// </summary>
	PopUpState PState = PopUpState.GONE;

	/// <summary>
	/// Both positions are set in Start: the hidden y comes from the panel's editor placement, and
	/// the visible y is 250 less.
	/// </summary>
	float Pos_PopUp_Visible;
	float Pos_PopUp_Hidden;
	/// <summary>
	/// Interpolation factor from 0 to 1; it grows by deltaTime*3, so each slide takes about a third
	/// of a second.
	/// </summary>
	float PopUpTime;
	/// <summary>
	/// Time.time when the slide-in finished; the popup starts hiding 2 seconds after this.
	/// </summary>
	float PopUpStartTime;
	bool IsPopUpVisible;

	/// <summary>
	/// DailyMissions is a struct, so fields must be changed through DailyMissionSet[i]; changing a
	/// local copy would not update the array.
	/// </summary>
	public struct DailyMissions{
		
		public string MissionName;
		public string PopUpText;
		public string Key_Save_Coins;
		public int  Total_Stars;
		public bool IsMissionComplete;
		public bool IsMissionOn;
		public int Mission_Total_Stars_To_Collect;
		
	}

	void Awake(){

		Instance = this;

	}

	/// <summary>
	/// Construct_DailyMissions must run before CheckIsTodaysMissionOn, which indexes the array.
	/// MissionPopUp must be assigned, because it is dereferenced here without a null check.
	/// </summary>
	void Start () {
	
		Construct_DailyMissions ();
		
		CheckIsTodaysMissionOn ();

		Pos_PopUp_Hidden = MissionPopUp.GetComponent<dfPanel> ().Position.y;
		Pos_PopUp_Visible = Pos_PopUp_Hidden - 250f;
	}

	void Update () {
		// A new coroutine is started every frame. Each one waits briefly, then performs a single
		// animation step, so the popup moves about once per frame.
		StartCoroutine(ManagePopUpVisibility());
	}
	void Construct_DailyMissions(){
		
		// Star counts are loaded from PlayerPrefs here, but IsMissionComplete stays false until
		// ReCheckMissionIndex compares those counts with the targets.
		DailyMissionSet = new DailyMissions[5];
		
		DailyMissionSet [0].MissionName = "Collect 20 stars and Earn bonus 500 coins";
		DailyMissionSet [0].PopUpText 	= "Collect 20 stars and Earn bonus 500 coins.";
		DailyMissionSet [0].Key_Save_Coins = "Key_Save_Coins_0";
		DailyMissionSet [0].Total_Stars		 = PlayerPrefs.GetInt(DailyMissionSet [0].Key_Save_Coins, 0);
		DailyMissionSet [0].IsMissionComplete = false;
		DailyMissionSet [0].IsMissionOn = false;
		DailyMissionSet [0].Mission_Total_Stars_To_Collect = 20;
		
		DailyMissionSet [1].MissionName		 = "Collect 40 stars and Earn bonus 2 Healthkit";
		DailyMissionSet [1].PopUpText 		 = "Collect 40 stars and Earn bonus 2 Healthkit.";
		DailyMissionSet [1].Key_Save_Coins 	 = "Key_Save_Coins_1";
		DailyMissionSet [1].Total_Stars		 = PlayerPrefs.GetInt(DailyMissionSet [1].Key_Save_Coins, 0);
		DailyMissionSet [1].IsMissionComplete = false;
		DailyMissionSet [1].IsMissionOn 	 = false;
		DailyMissionSet [1].Mission_Total_Stars_To_Collect = 40;
		
		DailyMissionSet [2].MissionName = "Collect 60 stars and Earn bonus 2000 coins";
		DailyMissionSet [2].PopUpText = "Collect 60 stars and Earn bonus 2000 coins.";
		DailyMissionSet [2].Key_Save_Coins = "Key_Save_Coins_2";
		DailyMissionSet [2].Total_Stars		 = PlayerPrefs.GetInt(DailyMissionSet [2].Key_Save_Coins, 0);
		DailyMissionSet [2].IsMissionComplete = false;
		DailyMissionSet [2].IsMissionOn 	 = false;
		DailyMissionSet [2].Mission_Total_Stars_To_Collect = 60;
		
		DailyMissionSet [3].MissionName = "Collect 80 stars and Earn bonus 4 Healthkits";
		DailyMissionSet [3].PopUpText = "Collect 80 stars and Earn bonus 4 Healthkits.";
		DailyMissionSet [3].Key_Save_Coins = "Key_Save_Coins_3";
		DailyMissionSet [3].Total_Stars		 = PlayerPrefs.GetInt(DailyMissionSet [3].Key_Save_Coins, 0);
		DailyMissionSet [3].IsMissionComplete = false;
		DailyMissionSet [3].IsMissionOn 	 = false;
		DailyMissionSet [3].Mission_Total_Stars_To_Collect = 80;
		
		DailyMissionSet [4].MissionName = "Collect 100 stars and Earn bonus 5000 coins";
		DailyMissionSet [4].PopUpText = "Collect 100 stars and Earn bonus 5000 coins.";
		DailyMissionSet [4].Key_Save_Coins = "Key_Save_Coins_4";
		DailyMissionSet [4].Total_Stars		 = PlayerPrefs.GetInt(DailyMissionSet [4].Key_Save_Coins, 0);
		DailyMissionSet [4].IsMissionComplete = false;
		DailyMissionSet [4].IsMissionOn 	 = false;
		DailyMissionSet [4].Mission_Total_Stars_To_Collect = 100;
	}

	public void DisableMissionPopUp() {
	
		if(MissionPopUp.gameObject.activeSelf)
			MissionPopUp.gameObject.SetActive(false);
	}
	/// <summary>
	/// Performs one step of the popup animation. The popup slides between the hidden and visible y,
	/// then idles for 2 seconds before hiding.
	/// </summary>
	IEnumerator ManagePopUpVisibility(){
		
		yield return new WaitForSeconds(0.001f);
		
		if(MissionPopUp == null)
			yield break;
		
		if(PState == PopUpState.GONE)
			yield break;
		
		switch(PState){
			
		case PopUpState.Show:
			Vector3 C_ShowPos = MissionPopUp.GetComponent<dfPanel>().Position;
			// For example, a PopUpTime of 0.5 puts the panel halfway between the hidden and
			// visible y.
			C_ShowPos.y   = Mathf.Lerp(Pos_PopUp_Hidden, Pos_PopUp_Visible, PopUpTime);
			MissionPopUp.GetComponent<dfPanel>().Position = C_ShowPos;
			
			// PopUpTime can overshoot 1 on the last frame, but Mathf.Lerp clamps it, so the panel
			// lands exactly on the target.
			if(PopUpTime < 1)
				PopUpTime += Time.deltaTime*3;
			else{
				PopUpStartTime = Time.time;
				IsPopUpVisible = true;
				PState = PopUpState.Idle;
			}
			
			break;
			
		case PopUpState.Hide:
			
			Vector3 C_Pos_PopUp_Hidden = MissionPopUp.GetComponent<dfPanel>().Position;
			C_Pos_PopUp_Hidden.y   = Mathf.Lerp( Pos_PopUp_Visible, Pos_PopUp_Hidden, PopUpTime);
			MissionPopUp.GetComponent<dfPanel>().Position = C_Pos_PopUp_Hidden;
			
			if(PopUpTime < 1)
				PopUpTime += Time.deltaTime*3;
			else{
				PState = PopUpState.GONE;
				IsPopUpVisible = false;
			}
			
			break;
		}
		
		// The "Null" message is never displayed, because ShowOrHidePopUp writes the label text
		// only for Show.
		if(IsPopUpVisible)
			if(Time.time > PopUpStartTime + 2){
				ShowOrHidePopUp(PopUpState.Hide, "Null");
				IsPopUpVisible = false;
			}
	}
	/// <summary>
	/// Resetting PopUpTime makes every transition start from its beginning. Only Show activates the
	/// panel; a finished hide leaves it active but at the hidden position.
	/// </summary>
	void ShowOrHidePopUp(PopUpState Visibility, string Message){
		
		PopUpTime = 0f;
		PState = Visibility;
		
		if(MissionPopUp != null)
			if(PState == PopUpState.Show){
				
				MissionPopUp.gameObject.SetActive(true);
				MissionPopUp.FindChild("PopUp_Label").GetComponent<dfLabel>().Text = Message;
			}
	}

	/// <summary>
	/// Reloads every saved count and recomputes the completion flags and the index of the mission
	/// to play.
	/// </summary>
	void ReCheckMissionIndex(){
		
		MissionIndex = 0;

		//after every update check which are the completed job and set them to completed

		for (int i = 0; i < DailyMissionSet.Length; i++) {

			DailyMissionSet[i].Total_Stars = PlayerPrefs.GetInt(DailyMissionSet[i].Key_Save_Coins, 0);

			if(DailyMissionSet[i].Total_Stars >= DailyMissionSet[i].Mission_Total_Stars_To_Collect){
				DailyMissionSet[i].IsMissionComplete = true;
			}
			else{
				DailyMissionSet[i].IsMissionComplete = false;
			}
			
		}

		//check index in which mission needs to be played
		for (int i = 0; i < DailyMissionSet.Length; i++) {
			// For example, saved counts 20, 40, 12, 0, 0 mark missions 0 and 1 complete, which
			// gives MissionIndex 2.
			if(!DailyMissionSet[i].IsMissionComplete){
				MissionIndex = i;
				break;
			}
		}

		//if mission is finsihed start from zero
		if (MissionIndex == 0 
			&& DailyMissionSet [ (DailyMissionSet.Length - 1) ].IsMissionComplete == true) {
			// Only the saved PlayerPrefs counts are zeroed here. Total_Stars and IsMissionComplete
			// in the array keep their old values until the next ReCheckMissionIndex reloads them.
			Reset_All_Missions();
		}
	}

	/// <summary>
	/// Recomputes MissionIndex first. It then switches the mission off when there is no network or
	/// date, or when a mission was already completed today. The mission switches on when nothing
	/// was ever completed, when the chain is at mission 0, or when PluginManager's isDateAfter
	/// accepts the saved date. Otherwise all saved counts are zeroed.
	/// </summary>
	public void CheckIsTodaysMissionOn(){
		
		ReCheckMissionIndex ();
		
		string LastDate 	 = PlayerPrefs.GetString (KEY_MISSION_COMPLETED_DATE, string.Empty);
		// An empty string from this call is treated as "date unavailable" below.
		string TodaysDate 	 = PluginManager.Instance.getTodaysDateStr ();
		IsDailyMissionOn = PluginManager.Instance.isNetwrokAvailable ();
		
		if (!IsDailyMissionOn) { 
			return;
		}

		if (TodaysDate.Length == 0) {
			IsDailyMissionOn = false;
			return;
		}
			
		// Completing a mission today stores today's date, so the next mission stays off until the
		// date changes.
		if (PluginManager.Instance.isDateEquals (LastDate)) {
			DailyMissionSet [MissionIndex].IsMissionOn = false;
			return;
		}
			
		
		// An empty LastDate means no mission was ever completed, so the first mission starts right
		// away.
		if (LastDate.Length == 0 || MissionIndex == 0) {
			DailyMissionSet [MissionIndex].IsMissionOn = true;
			return;
		}
		
		
		if (PluginManager.Instance.isDateAfter (LastDate)) {
			DailyMissionSet [MissionIndex].IsMissionOn = true;
		}
		else {
			
			// Only the saved counts and MissionIndex are reset here; the current entry's
			// IsMissionOn is not set, so star counting stays blocked.
			Reset_All_Missions ();

		}	
	}
	/// <summary>
	/// Leaves the completion-date key and the in-memory Total_Stars values unchanged; the array
	/// catches up on the next ReCheckMissionIndex.
	/// </summary>
	void Reset_All_Missions(){ //Resets all Local Data
		
		MissionIndex = 0;
		
		for (int i = 0; i < DailyMissionSet.Length; i++) {
			PlayerPrefs.SetInt(DailyMissionSet[i].Key_Save_Coins, 0);
		}
	}

	public void Reset_SO(){ //Resets SO
		return;
	}
	/// <summary>
	/// Counts a star only when missions are on today, the current mission is active, and that
	/// mission is not yet complete.
	/// </summary>
	public void UpdateStarCount() { //To be Called whenever the Star is Collected
		
		if(!IsDailyMissionOn)
			return;
		
		if(!DailyMissionSet [MissionIndex].IsMissionOn)
			return;
		
		if(DailyMissionSet [MissionIndex].IsMissionComplete)
			return;
		
		//update collected star count
		DailyMissionSet [MissionIndex].Total_Stars++;
		// The count is saved on every star, so progress survives a restart.
		PlayerPrefs.SetInt (DailyMissionSet [MissionIndex].Key_Save_Coins , DailyMissionSet [MissionIndex].Total_Stars );

		//check is the mission complete
		if(DailyMissionSet [MissionIndex].Total_Stars  >= DailyMissionSet [MissionIndex].Mission_Total_Stars_To_Collect){
			DailyMissionSet [MissionIndex].IsMissionComplete = true;
			
			// The date is saved before the re-check, so the isDateEquals branch turns off the next
			// mission for the rest of the day.
			PlayerPrefs.SetString(KEY_MISSION_COMPLETED_DATE, PluginManager.Instance.getTodaysDateStr());

			//finally reward the user
			RewardUserWithBonus(MissionIndex);
			// For example, the 20th star of mission 0 pays 500 coins; the re-check then moves
			// MissionIndex to 1, and that mission stays off because the saved date equals today.
			CheckIsTodaysMissionOn();
		}
	}

	/// <summary>
	/// Each branch reads a GameManager total, adds that mission's bonus, writes it back, calls
	/// CloseDailyMissionData and shows the popup. An index outside 0 to 4 does nothing.
	/// </summary>
	void RewardUserWithBonus(int missionCompletedIndex){

		if (missionCompletedIndex == 0) {
			//+500 coins added
			int TotalCoinCount = GameManager.Instance.GetTotalCoins();
			TotalCoinCount += 500;
			
			GameManager.Instance.SetCoinCount(TotalCoinCount);
			GameManager.Instance.CloseDailyMissionData();
			
			ShowOrHidePopUp(PopUpState.Show, "Day 1 Mission Complete, +500 coins added");

		} else if (missionCompletedIndex == 1) {
			//+2 health kit
			int TotalKeyCount = GameManager.Instance.GetTotalKeys();
			TotalKeyCount += 2;
			
			GameManager.Instance.SetKeyCount (TotalKeyCount);
			GameManager.Instance.CloseDailyMissionData();
			
			ShowOrHidePopUp(PopUpState.Show, "Day 2 Mission Complete. +2 Healthkit added");
		
		} else if (missionCompletedIndex == 2) {
			//+2000 coin
			int TotalCoinCount = GameManager.Instance.GetTotalCoins();
			TotalCoinCount += 2000;
			
			GameManager.Instance.SetCoinCount(TotalCoinCount);
			GameManager.Instance.CloseDailyMissionData();
			
			ShowOrHidePopUp(PopUpState.Show, "Day 3 Mission Complete. +2000 coins added");

		} else if (missionCompletedIndex == 3) {
			//+4 healthkit
			int TotalKeyCount = GameManager.Instance.GetTotalKeys();
			TotalKeyCount += 4;
			
			GameManager.Instance.SetKeyCount (TotalKeyCount);
			GameManager.Instance.CloseDailyMissionData();
			
			ShowOrHidePopUp(PopUpState.Show, "Day 4 Mission Complete. +4 Healthkit added");

		
		} else if (missionCompletedIndex == 4) {
			//+5000 coin
			int TotalCoinCount = GameManager.Instance.GetTotalCoins();
			TotalCoinCount += 5000;
			
			GameManager.Instance.SetCoinCount(TotalCoinCount);
			GameManager.Instance.CloseDailyMissionData();
			
			ShowOrHidePopUp(PopUpState.Show, "Day 5 Mission Complete. +5000 coins added");
		} else {
		
		}
	}

	/// <summary>
	/// Grants one key outside the mission chain, using the same GameManager calls and popup as the
	/// rewards.
	/// </summary>
	public void AddHealthKit() {
		
		int TotalKeyCount = GameManager.Instance.GetTotalKeys();
		TotalKeyCount++;
		
		GameManager.Instance.SetKeyCount (TotalKeyCount);
		GameManager.Instance.CloseDailyMissionData();
		
		ShowOrHidePopUp(PopUpState.Show, "+1 HealthKit added");
	}

	public bool isDailyMissionOn(){
		return true;
	}

	/// <summary>
	/// Returns the saved star count of the current mission.
	/// </summary>
	public int DailyMissionCoinsCollection() {
		
		return  DailyMissionSet[MissionIndex].Total_Stars;
	}

	/// <summary>
	/// Re-runs CheckIsTodaysMissionOn, so the panel always shows freshly reloaded state. The listed
	/// child names must exist, because FindChild results are used without null checks.
	/// </summary>
	public void UpdateDailyMissionValues(Transform dailyMissionSetParent){
		
		if (dailyMissionSetParent == null) {
			Debug.Log("UpdateDailyMissionValues - dailyMissionSetParent is NULL");
			return;
		}

		CheckIsTodaysMissionOn ();

		Transform DataConnection = dailyMissionSetParent.FindChild ("LBL_DataConnection");
		Transform NextMissionLbl 	 = dailyMissionSetParent.FindChild ("LBL_Next_Mission");

		if (!IsDailyMissionOn) {
			DataConnection.gameObject.SetActive	(true);
			NextMissionLbl.gameObject.SetActive	(false);
		} else {
			DataConnection.gameObject.SetActive	(false);
			NextMissionLbl.gameObject.SetActive	(true);
		}
		
		Transform D_Mission_01 = dailyMissionSetParent.FindChild ("D_Mission_01");
		Transform D_Mission_02 = dailyMissionSetParent.FindChild ("D_Mission_02");
		Transform D_Mission_03 = dailyMissionSetParent.FindChild ("D_Mission_03");
		Transform D_Mission_04 = dailyMissionSetParent.FindChild ("D_Mission_04");
		Transform D_Mission_05 = dailyMissionSetParent.FindChild ("D_Mission_05");
		
		// The days after the current one are pending.
		for (int i = MissionIndex + 1; i < 5; i++)
			setStatusPenidng (dailyMissionSetParent.FindChild ("D_Mission_0" + (i + 1)));
		
		// Missions before the current one are marked complete. The current one is marked complete
		// or playable; if it is neither, its icons keep their previous state.
		if (MissionIndex == 0) {
			
			if (DailyMissionSet [MissionIndex].IsMissionComplete == true) {
				setStatusComplete (D_Mission_01);
			} else if (DailyMissionSet [MissionIndex].IsMissionOn == true) {
				setStatusPlay (D_Mission_01);
			}
			
		} else if (MissionIndex == 1) {
			setStatusComplete(D_Mission_01);
			
			if (DailyMissionSet [MissionIndex].IsMissionComplete == true) {
				setStatusComplete (D_Mission_02);
			} else if (DailyMissionSet [MissionIndex].IsMissionOn == true) {
				setStatusPlay (D_Mission_02);
			}
			
		} else if (MissionIndex == 2) {
			setStatusComplete(D_Mission_01);
			setStatusComplete(D_Mission_02);
			
			if (DailyMissionSet [MissionIndex].IsMissionComplete == true) {
				setStatusComplete (D_Mission_03);
			} else if (DailyMissionSet [MissionIndex].IsMissionOn == true) {
				setStatusPlay (D_Mission_03);
			}
			
		} else if (MissionIndex == 3) {
			setStatusComplete(D_Mission_01);
			setStatusComplete(D_Mission_02);
			setStatusComplete(D_Mission_03);
			
			if (DailyMissionSet [MissionIndex].IsMissionComplete == true) {
				setStatusComplete (D_Mission_04);
			} else if (DailyMissionSet [MissionIndex].IsMissionOn == true) {
				setStatusPlay (D_Mission_04);
			}
			
		} else if (MissionIndex == 4) {
			setStatusComplete(D_Mission_01);
			setStatusComplete(D_Mission_02);
			setStatusComplete(D_Mission_03);
			setStatusComplete(D_Mission_04);
			
			if (DailyMissionSet [MissionIndex].IsMissionComplete == true) {
				setStatusComplete (D_Mission_05);
			} else if (DailyMissionSet [MissionIndex].IsMissionOn == true) {
				setStatusPlay (D_Mission_05);
			}
			
		} else {
			//All Mission Completed
			
			setStatusComplete(D_Mission_01);
			setStatusComplete(D_Mission_02);
			setStatusComplete(D_Mission_03);
			setStatusComplete(D_Mission_04);
			setStatusComplete(D_Mission_05);
			
			Transform LBL_NxtScoreLevel = dailyMissionSetParent.FindChild ("LBL_NxtScoreLevel");
			LBL_NxtScoreLevel.GetComponent<dfLabel> ().Text = "Daily Missions are Complete";
			
		}
		
		// The label text depends on IsMissionOn: it shows a deadline for an active mission,
		// otherwise a countdown to the next one.
		string RemainingTime = PluginManager.Instance.remainingTimeForNextMission ();
		if (DailyMissionSet [MissionIndex].IsMissionOn == true) {
			NextMissionLbl.GetComponent<dfLabel> ().Text = "( Complete mission in : " + RemainingTime + " )";
		} else {
			NextMissionLbl.GetComponent<dfLabel> ().Text = "( Next mission starts after : " + RemainingTime + " )";
		}
	}
	
	/// <summary>
	/// Each slot has three sprites: PG (pending), CD (playable) and OK (complete). Each of these
	/// three setters shows exactly one of them.
	/// </summary>
	void setStatusPenidng(Transform mission){
		mission.FindChild ("Mission_PG").GetComponent<dfSprite>().IsVisible = true;
		mission.FindChild ("Mission_OK").GetComponent<dfSprite>().IsVisible = false;
		mission.FindChild ("Mission_CD").GetComponent<dfSprite>().IsVisible = false;
	}
	
	void setStatusPlay(Transform mission){
		mission.FindChild ("Mission_PG").GetComponent<dfSprite>().IsVisible = false;
		mission.FindChild ("Mission_OK").GetComponent<dfSprite>().IsVisible = false;
		mission.FindChild ("Mission_CD").GetComponent<dfSprite>().IsVisible = true;
	}
	
	void setStatusComplete(Transform mission){
		mission.FindChild ("Mission_PG").GetComponent<dfSprite>().IsVisible = false;
		mission.FindChild ("Mission_OK").GetComponent<dfSprite>().IsVisible = true;
		mission.FindChild ("Mission_CD").GetComponent<dfSprite>().IsVisible = false;
	}


}
