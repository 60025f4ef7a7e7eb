/*
 * Tracks twenty mission sets of three goals each, keeping every goal's progress counter and
 * completion mark in PlayerPrefs. Gameplay events arrive through the public trigger methods. These
 * raise, overwrite or zero the counter of the current set's matching goal while that goal is still
 * open. A coroutine started in Start calls UpdateMissionStatus every frame: it compares each
 * counter with its threshold, saves the completion mark, shows a sliding pop-up and lets
 * CheckForMissionState move MissionSet_Current forward and report achievements. MissionSet_Current
 * is the state nearly every method reads, and it reaches MissionSet.Length once every set is done.
 * ResetStuff runs at Start and through ReloadMissionSets; it zeroes the per-run counters and score
 * accumulators before recomputing the current set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Derives from MyLoader and sets its IsLoaded flag only at the end of Start, after the mission
/// table is built and the current set is known.
/// </summary>
public class Mgr_Missions : MyLoader
{
	/// <summary>
	/// Assigned in Awake, so it is null until an instance has awoken and then refers to the most
	/// recently awoken one.
	/// </summary>
	public static Mgr_Missions Instance;

	//UI
	public struct Missions
	{
		/// <summary>
		/// Text shown in the mission list. GetMissionRemainingStatus checks it for the words "one
		/// run" to decide whether to append a remaining count.
		/// </summary>
		public string MissionName_A;
		public string MissionName_B;
		public string MissionName_C;

		/// <summary>
		/// Message placed on the pop-up label when the goal completes in UpdateMissionStatus.
		/// </summary>
		public string PopUpText_A;
		public string PopUpText_B;
		public string PopUpText_C;

		/// <summary>
		/// PlayerPrefs key of the goal's progress counter, written by the trigger methods and
		/// compared with MissionValue each frame.
		/// </summary>
		public string SaveName_A;
		public string SaveName_B;
		public string SaveName_C;

		/// <summary>
		/// PlayerPrefs key of the goal's completion mark; any value above zero counts as done when
		/// CheckForMissionState reloads the flags.
		/// </summary>
		public string MCString_A;
		public string MCString_B;
		public string MCString_C;

		/// <summary>
		/// Display text rebuilt by UpdateMissionRemainingValues: the name alone once the goal is
		/// done, otherwise the name plus a remaining count.
		/// </summary>
		public string PassMissionName_A;
		public string PassMissionName_B;
		public string PassMissionName_C;

		/// <summary>
		/// In-memory completion flags. Nothing in this class sets them back to false; they start
		/// false only because ConstructMissionSet allocates a new array.
		/// </summary>
		public bool MissionCompleted_A;
		public bool MissionCompleted_B;
		public bool MissionCompleted_C;

		/// <summary>
		/// Completion threshold; a counter equal to or above it completes the goal, so overshooting
		/// still counts.
		/// </summary>
		public int MissionValue_A;
		public int MissionValue_B;
		public int MissionValue_C;
	}

    /// <summary>
    /// Show slides the pop-up in, Idle holds it on screen, Hide slides it out, and GONE means there
    /// is nothing left to animate.
    /// </summary>
    public enum PopUpState { Idle, Show, Hide, GONE }
    /// <summary>
    /// Starts at GONE so ManagePopUpVisibility does nothing until the first ShowOrHidePopUp call.
    /// </summary>
    public PopUpState PState = PopUpState.GONE;

    /// <summary>
    /// Twenty sets, filled by ConstructMissionSet in Start; most methods index it with
    /// MissionSet_Current.
    /// </summary>
    Missions[] MissionSet;
	/// <summary>
	/// One past the highest-indexed set whose three goals are all complete, as computed by
	/// CheckForMissionState. It equals MissionSet.Length (20) after the last set, which is why
	/// several methods check it against the length before indexing.
	/// </summary>
	public int MissionSet_Current;

    /// <summary>
    /// The pop-up transform that is slid up and down. ManagePopUpVisibility and ShowOrHidePopUp
    /// skip their work when it is null.
    /// </summary>
    public Transform MissionPopUp;

	/// <summary>
	/// Lets UpdateStayInLane zero the middle-lane timer once on leaving the middle lane instead of
	/// on every frame spent outside it.
	/// </summary>
	bool IsPlayer_LaneCentre = true;

	//////////////////////////////////////////////////
	//////////////////////////////////////////////////
	public List<string> Google_Achievement_List;

	/// <summary>
	/// Runs before any Start, so other components can reach Instance in their own Start.
	/// </summary>
	void Awake()
	{
		Instance = this;
	}

	/// <summary>
	/// The order matters: the index must be zero and the table built before ResetStuff, because
	/// ResetStuff indexes MissionSet and ends in CheckForMissionState, which rebuilds the index
	/// from the saved marks.
	/// </summary>
	void Start()
	{
		MissionSet_Current = 0;

		ConstructMissionSet();
		ResetStuff();

        // World y positions for the pop-up: Show lerps from the hidden value to the visible one,
        // and Hide does the reverse.
        Pos_PopUp_Hidden = 101.28125f;
		Pos_PopUp_Visible = 100.921875f;

		// Set only after the table and the current set are ready.
		IsLoaded = true;
		// The per-frame mission check lives in this coroutine rather than in Update.
		StartCoroutine(UpdateInLoop());
	}

	/// <summary>
	/// Stops the per-frame loop. Start runs only once per object, so nothing in this class starts
	/// the loop again when the object is re-enabled.
	/// </summary>
	void OnDisable()
	{
		StopAllCoroutines();
	}

    /// <summary>
    /// Deactivates the pop-up object only; PState, PopUpTime and IsPopUpVisible keep their values.
    /// </summary>
    public void DisableMissionPopUp()
    {
        if (MissionPopUp.gameObject.activeSelf == true)
        {
            MissionPopUp.gameObject.SetActive(false);
        }
    }

	/// <summary>
	/// Public entry point used by Reset_SO and SkipCurrentMission. Besides recomputing the set, it
	/// zeroes the per-run counters and score accumulators.
	/// </summary>
	public void ReloadMissionSets()
	{
		// ResetStuff recomputes the index from the saved marks, starting from the current one, so
		// an advance reports the achievement of the set just finished.
		ResetStuff();
	}

	/// <summary>
	/// Fills the fixed table. Loops and bounds checks use MissionSet.Length, but the trigger
	/// methods and achievement branches name set indexes directly. A set gains progress only when
	/// some trigger branch writes its SaveName key.
	/// </summary>
	void ConstructMissionSet()
	{
		// Twenty elements whose strings start null, flags false and values zero until the
		// assignments below.
		MissionSet = new Missions[20];

		// Index 0 is the first set; the banner comments count from 1, so "Mission Set 02" is index
		// 1.
		MissionSet[0].MissionName_A = "Collect 500 coins in total.";
		MissionSet[0].MissionName_B = "Pick Two powerup.";
		MissionSet[0].MissionName_C = "Score 3,000 points in one run.";

		MissionSet[0].PopUpText_A = "Collect 500 Coins complete.";
		MissionSet[0].PopUpText_B = "Pick Two PowerUp complete.";
		MissionSet[0].PopUpText_C = "Score 3,000 points in one run complete.";

		// Progress for set 0 goal A: UpdateCoinCount adds one per coin while set 0 is current, and
		// UpdateMissionStatus compares it with MissionValue_A.
		MissionSet[0].SaveName_A = "M01_TotalCoins_400";
		MissionSet[0].SaveName_B = "M02_TotalPowerUps_01";
		MissionSet[0].SaveName_C = "M03_SingleScores_1000";

		// Completion marks follow the pattern MC_<set index>_<goal letter>. Each key must be
		// distinct, since CheckForMissionState loads every set's flags from them.
		MissionSet[0].MCString_A = "MC_0_A";
		MissionSet[0].MCString_B = "MC_0_B";
		MissionSet[0].MCString_C = "MC_0_C";

		// Thresholds for goals A, B and C, compared with the counters under SaveName_A, SaveName_B
		// and SaveName_C.
		MissionSet[0].MissionValue_A = 500;
		MissionSet[0].MissionValue_B = 2;
		MissionSet[0].MissionValue_C = 3000;

		//////////////////////// Mission Set 02 ////////////////////////
		MissionSet[1].MissionName_A = "Jump 50 times in total.";
		MissionSet[1].MissionName_B = "Collect 500 coins in one run.";
		MissionSet[1].MissionName_C = "Pickup 2 magnets.";

		MissionSet[1].PopUpText_A = "Jump 50 times in total complete.";
		MissionSet[1].PopUpText_B = "Collect 250 Coins in one run complete.";
		MissionSet[1].PopUpText_C = "Pickup 2 Magnets in total complete.";

		MissionSet[1].SaveName_A = "M04_TotalJumps_25";
		MissionSet[1].SaveName_B = "M05_SingleCoins_250";
		MissionSet[1].SaveName_C = "M06_TotalMagnets_02";

		MissionSet[1].MCString_A = "MC_1_A";
		MissionSet[1].MCString_B = "MC_1_B";
		MissionSet[1].MCString_C = "MC_1_C";

		MissionSet[1].MissionValue_A = 50;
		MissionSet[1].MissionValue_B = 500;
		MissionSet[1].MissionValue_C = 2;

		//////////////////////// Mission Set 03 ////////////////////////
		MissionSet[2].MissionName_A = "Pickup 2 Turbo.";
		// UpdateCoinCount counts these coins only while the player's lane is FootPath_1 or
		// FootPath_2.
		MissionSet[2].MissionName_B = "Collect 100 coins in pedestrian way.";
		MissionSet[2].MissionName_C = "Score 10,000 points in one run.";

		MissionSet[2].PopUpText_A = "Pickup 2 Turbo complete.";
		MissionSet[2].PopUpText_B = "Collect 100 coins in pedestrian way complete.";
		MissionSet[2].PopUpText_C = "Score 10,000 points in one run complete.";

		MissionSet[2].SaveName_A = "M07_TotalSlides_35";
		MissionSet[2].SaveName_B = "M08_TotalLeftCoins_200";
		MissionSet[2].SaveName_C = "M09_SingleScores_7000";

		MissionSet[2].MCString_A = "MC_2_A";
		MissionSet[2].MCString_B = "MC_2_B";
		MissionSet[2].MCString_C = "MC_2_C";

		MissionSet[2].MissionValue_A = 2;
		MissionSet[2].MissionValue_B = 100;
		MissionSet[2].MissionValue_C = 10000;

		//////////////////////// Mission Set 04 ////////////////////////
		MissionSet[3].MissionName_A = "Jump 50 times in one run.";
		MissionSet[3].MissionName_B = "Collect 5,000 coins in total.";
		MissionSet[3].MissionName_C = "Stumble into 25 automobiles.";

		MissionSet[3].PopUpText_A = "Jump 50 times in one run complete.";
		MissionSet[3].PopUpText_B = "Collect 5,000 coins complete.";
		MissionSet[3].PopUpText_C = "Stumble into 25 automobiles complete.";

		// A single-run counter: ResetStuff zeroes this key, so progress restarts whenever the sets
		// are reloaded.
		MissionSet[3].SaveName_A = "M10_SingleJumps_30";
		MissionSet[3].SaveName_B = "M11_TotalCoins_3000";
		MissionSet[3].SaveName_C = "M12_TotalStumbles_10";

		MissionSet[3].MCString_A = "MC_3_A";
		MissionSet[3].MCString_B = "MC_3_B";
		MissionSet[3].MCString_C = "MC_3_C";


		MissionSet[3].MissionValue_A = 50;
		MissionSet[3].MissionValue_B = 5000;
		MissionSet[3].MissionValue_C = 25;

		//////////////////////// Mission Set 05 ////////////////////////
		MissionSet[4].MissionName_A = "Collect 250 Magnet coins.";
		MissionSet[4].MissionName_B = "Slide down 50 times in one run.";
		MissionSet[4].MissionName_C = "Pickup 10 PowerUps.";

		MissionSet[4].PopUpText_A = "Collect 250 magnet coins complete.";
		MissionSet[4].PopUpText_B = "Slide down 50 times in one run complete.";
		MissionSet[4].PopUpText_C = "Pickup 10 PowerUps complete.";

		MissionSet[4].SaveName_A = "M13_TotalMagnetCoins_50";
		MissionSet[4].SaveName_B = "M14_SinglSlides_30";
		MissionSet[4].SaveName_C = "M15_TotalPowerUps_10";

		MissionSet[4].MCString_A = "MC_4_A";
		MissionSet[4].MCString_B = "MC_4_B";
		MissionSet[4].MCString_C = "MC_4_C";

		MissionSet[4].MissionValue_A = 250;
		MissionSet[4].MissionValue_B = 50;
		MissionSet[4].MissionValue_C = 10;

		//////////////////////// Mission Set 06 ////////////////////////
		MissionSet[5].MissionName_A = "Score 25,000 points in one run.";
		MissionSet[5].MissionName_B = "Pickup 15 PowerUps.";
		MissionSet[5].MissionName_C = "Pickup 5 Shields in total.";

		MissionSet[5].PopUpText_A = "Score 25,000 points in one run complete.";
		MissionSet[5].PopUpText_B = "Pickup 15 PowerUps complete.";
		MissionSet[5].PopUpText_C = "Pickup 5 Shields in total complete.";

		MissionSet[5].SaveName_A = "M16_SingleScores_15000";
		MissionSet[5].SaveName_B = "M17_TotalPowerUps_12";
		MissionSet[5].SaveName_C = "M18_TotalShields_02";

		MissionSet[5].MCString_A = "MC_5_A";
		MissionSet[5].MCString_B = "MC_5_B";
		MissionSet[5].MCString_C = "MC_5_C";

		MissionSet[5].MissionValue_A = 25000;
		MissionSet[5].MissionValue_B = 15;
		MissionSet[5].MissionValue_C = 5;

		//////////////////////// Mission Set 07 ////////////////////////
		MissionSet[6].MissionName_A = "Stumble into 50 automobiles.";
		// UpdateRollCount counts these slides only while the lane is Lane_Middle.
		MissionSet[6].MissionName_B = "Slide down 50 times in middle lane";
		MissionSet[6].MissionName_C = "Pickup 25 PowerUps.";

		MissionSet[6].PopUpText_A = "Stumble into 50 automobiles complete.";
		MissionSet[6].PopUpText_B = "Slide down 50 times in middle lane complete.";
		MissionSet[6].PopUpText_C = "Pickup 25 PowerUps in total complete.";

		MissionSet[6].SaveName_A = "M19_TotalStumbles_15";
		MissionSet[6].SaveName_B = "M20_TotalSlidesCL_50";
		MissionSet[6].SaveName_C = "M21_TotalPowerUps_05";

		MissionSet[6].MCString_A = "MC_6_A";
		MissionSet[6].MCString_B = "MC_6_B";
		MissionSet[6].MCString_C = "MC_6_C";

		MissionSet[6].MissionValue_A = 50;
		MissionSet[6].MissionValue_B = 50;
		MissionSet[6].MissionValue_C = 25;

		//////////////////////// Mission Set 08 ////////////////////////
		MissionSet[7].MissionName_A = "Jump over 50 barriers.";
		MissionSet[7].MissionName_B = "Collect 500 Magnet coins in total.";
		MissionSet[7].MissionName_C = "Slide down 50 times in one run.";

		MissionSet[7].PopUpText_A = "Jump over 50 barriers complete.";
		MissionSet[7].PopUpText_B = "Collect 500 magnet coins complete.";
		MissionSet[7].PopUpText_C = "Slide down 50 times in one run complete.";

		MissionSet[7].SaveName_A = "M22_TotalBarrierJumps_10";
		MissionSet[7].SaveName_B = "M23_TotalMagnetCoins_100";
		MissionSet[7].SaveName_C = "M24_SingleSlides_40";

		MissionSet[7].MCString_A = "MC_7_A";
		MissionSet[7].MCString_B = "MC_7_B";
		MissionSet[7].MCString_C = "MC_7_C";

		MissionSet[7].MissionValue_A = 50;
		MissionSet[7].MissionValue_B = 500;
		MissionSet[7].MissionValue_C = 50;

		//////////////////////// Mission Set 09 ////////////////////////
		MissionSet[8].MissionName_A = "Score 250,000 points in total.";
		MissionSet[8].MissionName_B = "Slide down under 50 barriers.";
		MissionSet[8].MissionName_C = "Stumble into 25 automobiles in one run.";

		MissionSet[8].PopUpText_A = "Score 250,000 points in total complete.";
		MissionSet[8].PopUpText_B = "Slide down under 50 barriers complete.";
		MissionSet[8].PopUpText_C = "Stumble into 25 automobiles in one run complete.";

		MissionSet[8].SaveName_A = "M25_TotalScores_100000";
		MissionSet[8].SaveName_B = "M26_TotalBarriers_10";
		MissionSet[8].SaveName_C = "M27SingleStumbles_02";

		MissionSet[8].MCString_A = "MC_8_A";
		MissionSet[8].MCString_B = "MC_8_B";
		MissionSet[8].MCString_C = "MC_8_C";

		MissionSet[8].MissionValue_A = 250000;
		MissionSet[8].MissionValue_B = 50;
		MissionSet[8].MissionValue_C = 25;

		//////////////////////// Mission Set 10 ////////////////////////
		MissionSet[9].MissionName_A = "Collect 5,000 coins in total.";
		MissionSet[9].MissionName_B = "Score 100,000 points in one run.";
		MissionSet[9].MissionName_C = "Pickup 15 magnets.";

		MissionSet[9].PopUpText_A = "Collect 5,000 coins in total complete.";
		MissionSet[9].PopUpText_B = "Score 100,000 in one run complete.";
		MissionSet[9].PopUpText_C = "Pickup 15 magnets in total complete.";

		MissionSet[9].SaveName_A = "M28_TotalCoins_5000";
		MissionSet[9].SaveName_B = "M29_SingleScores_25000";
		MissionSet[9].SaveName_C = "M30_TotalMagnets_10";

		MissionSet[9].MCString_A = "MC_9_A";
		MissionSet[9].MCString_B = "MC_9_B";
		MissionSet[9].MCString_C = "MC_9_C";

		MissionSet[9].MissionValue_A = 5000;
		MissionSet[9].MissionValue_B = 100000;
		MissionSet[9].MissionValue_C = 15;

		//////////////////////// Mission Set 11 ////////////////////////
		MissionSet[10].MissionName_A = "Pickup 3 magnets in one run.";
		MissionSet[10].MissionName_B = "Collect 500,000 points in total.";
		MissionSet[10].MissionName_C = "Jump 75 times in one run.";

		MissionSet[10].PopUpText_A = "Pickup 3 magnets in one run complete.";
		MissionSet[10].PopUpText_B = "Collect 500,000 points in total complete.";
		MissionSet[10].PopUpText_C = "Jump 75 times in one run complete.";

		MissionSet[10].SaveName_A = "M31_SingleMagnets_03";
		MissionSet[10].SaveName_B = "M32_TotalScores_250000";
		MissionSet[10].SaveName_C = "M33_SingleJumps_40";

		MissionSet[10].MCString_A = "MC_10_A";
		MissionSet[10].MCString_B = "MC_10_B";
		MissionSet[10].MCString_C = "MC_10_C";

		MissionSet[10].MissionValue_A = 3;
		MissionSet[10].MissionValue_B = 500000;
		MissionSet[10].MissionValue_C = 75;

		//////////////////////// Mission Set 12 ////////////////////////
		MissionSet[11].MissionName_A = "Pickup 15 2X powerups.";
		MissionSet[11].MissionName_B = "Collect 500 coins in pedestrian way.";
		MissionSet[11].MissionName_C = "Jump 200 times in pedestrian way.";

		MissionSet[11].PopUpText_A = "Pickup 10 2X PowerUps complete.";
		MissionSet[11].PopUpText_B = "Collect 500 coins in pedestrian way complete.";
		MissionSet[11].PopUpText_C = "Jump 200 times in pedestrian way complete.";

		MissionSet[11].SaveName_A = "M34_Total2XS_10";
		MissionSet[11].SaveName_B = "M35_TotalCoinsL_100";
		MissionSet[11].SaveName_C = "M36_TotalJumpsR_100";

		MissionSet[11].MCString_A = "MC_11_A";
		MissionSet[11].MCString_B = "MC_11_B";
		MissionSet[11].MCString_C = "MC_11_C";

		MissionSet[11].MissionValue_A = 10;
		MissionSet[11].MissionValue_B = 500;
		MissionSet[11].MissionValue_C = 200;

		//////////////////////// Mission Set 13 ////////////////////////
		MissionSet[12].MissionName_A = "Collect 20,000 coins in total.";
		// UpdateRollCount counts these slides only while the lane is Lane_Left or Lane_Right.
		MissionSet[12].MissionName_B = "Slide down 250 times in left or right lane.";
		MissionSet[12].MissionName_C = "Pickup 5 Shields in one run.";

		MissionSet[12].PopUpText_A = "Collect 20,000 coins in total complete.";
		MissionSet[12].PopUpText_B = "Slide down 250 times in left or right lane complete.";
		MissionSet[12].PopUpText_C = "Pickup 5 Shields in one run complete.";

		MissionSet[12].SaveName_A = "M37_TotalCoins_15000";
		MissionSet[12].SaveName_B = "M38_TotalSlidesL_200";
		MissionSet[12].SaveName_C = "M39_SingleShields_03";

		MissionSet[12].MCString_A = "MC_12_A";
		MissionSet[12].MCString_B = "MC_12_B";
		MissionSet[12].MCString_C = "MC_12_C";

		MissionSet[12].MissionValue_A = 20000;
		MissionSet[12].MissionValue_B = 250;
		MissionSet[12].MissionValue_C = 5;

		//////////////////////// Mission Set 14 ////////////////////////
		MissionSet[13].MissionName_A = "Jump 100 times in one run.";
		MissionSet[13].MissionName_B = "Score 250,000 points in one run.";
		MissionSet[13].MissionName_C = "Collect 2000 coins in one run.";

		MissionSet[13].PopUpText_A = "Jump 100 times in one run complete.";
		MissionSet[13].PopUpText_B = "Score 250,000 in one run complete.";
		MissionSet[13].PopUpText_C = "Collect 2000 coins in one run complete.";

		MissionSet[13].SaveName_A = "M40_SingleJumps_50";
		MissionSet[13].SaveName_B = "M41_SingleScores_50000";
		MissionSet[13].SaveName_C = "M42_SingleCoins_750";

		MissionSet[13].MCString_A = "MC_13_A";
		MissionSet[13].MCString_B = "MC_13_B";
		MissionSet[13].MCString_C = "MC_13_C";

		MissionSet[13].MissionValue_A = 100;
		MissionSet[13].MissionValue_B = 250000;
		MissionSet[13].MissionValue_C = 2000;

		//////////////////////// Mission Set 15 ////////////////////////
		MissionSet[14].MissionName_A = "Pickup 1000 magnet coins.";
		MissionSet[14].MissionName_B = "Jump over 500 barriers.";
		MissionSet[14].MissionName_C = "Pickup 5 2X in one run.";

		MissionSet[14].PopUpText_A = "Pickup 1000 magnet coins complete.";
		MissionSet[14].PopUpText_B = "Jump over 500 barriers complete.";
		MissionSet[14].PopUpText_C = "Pickup 5 2X in single run complete.";

		MissionSet[14].SaveName_A = "M43_TotalMagnetCoins_750";
		MissionSet[14].SaveName_B = "M44_TotalBarriers_50";
		MissionSet[14].SaveName_C = "M45_Single2XS_04";

		MissionSet[14].MCString_A = "MC_14_A";
		MissionSet[14].MCString_B = "MC_14_B";
		MissionSet[14].MCString_C = "MC_14_C";

		MissionSet[14].MissionValue_A = 1000;
		MissionSet[14].MissionValue_B = 500;
		MissionSet[14].MissionValue_C = 5;

		//////////////////////// Mission Set 16 ////////////////////////
		MissionSet[15].MissionName_A = "Slide down 1000 times in total.";
		MissionSet[15].MissionName_B = "Jump 500 times in single run.";
		MissionSet[15].MissionName_C = "Score 1,000,000 points in total.";

		MissionSet[15].PopUpText_A = "Slide down 1000 times in total complete.";
		MissionSet[15].PopUpText_B = "Jump 500 times in one run complete.";
		MissionSet[15].PopUpText_C = "Score 1,000,000 points in total.";

		MissionSet[15].SaveName_A = "M46_TotalScores_350";
		MissionSet[15].SaveName_B = "M47_SingleJumps_60";
		MissionSet[15].SaveName_C = "M48_TotalScoresWJ_10000";

		MissionSet[15].MCString_A = "MC_15_A";
		MissionSet[15].MCString_B = "MC_15_B";
		MissionSet[15].MCString_C = "MC_15_C";

		MissionSet[15].MissionValue_A = 1000;
		MissionSet[15].MissionValue_B = 500;
		MissionSet[15].MissionValue_C = 1000000;

		//////////////////////// Mission Set 17 ////////////////////////
		MissionSet[16].MissionName_A = "Score 5,000,000 points in one run.";
		MissionSet[16].MissionName_B = "Stumble into 100 automobiles.";
		MissionSet[16].MissionName_C = "Collect 3000 coins in one run.";

		MissionSet[16].PopUpText_A = "Score 5,000,000 points complete.";
		MissionSet[16].PopUpText_B = "Stumble into 100 automobiles complete.";
		MissionSet[16].PopUpText_C = "Collect 3000 coins in one run complete.";

		MissionSet[16].SaveName_A = "M49_TotalScores_5000000";
		MissionSet[16].SaveName_B = "M50_TotalStumbles_20";
		MissionSet[16].SaveName_C = "M51_SingleCoins_800";

		MissionSet[16].MCString_A = "MC_16_A";
		MissionSet[16].MCString_B = "MC_16_B";
		MissionSet[16].MCString_C = "MC_16_C";

		MissionSet[16].MissionValue_A = 5000000;
		MissionSet[16].MissionValue_B = 100;
		MissionSet[16].MissionValue_C = 3000;

		//////////////////////// Mission Set 18 ////////////////////////
		MissionSet[17].MissionName_A = "Collect 100 coins without jumping.";
		MissionSet[17].MissionName_B = "Score 25,000 without sliding.";
		MissionSet[17].MissionName_C = "Pickup 100 powerups in total.";

		MissionSet[17].PopUpText_A = "Collect 100 coins without jumping complete.";
		MissionSet[17].PopUpText_B = "Score 25,000 without sliding complete.";
		MissionSet[17].PopUpText_C = "Pickup 100 PowerUps complete.";

		// UpdateCoinCount raises this counter and UpdateJumpCount zeroes it on every jump, so it
		// holds only the coins since the last jump.
		MissionSet[17].SaveName_A = "M52_TotalCoinsWJ_100";
		// UpdateScoreCount builds this total and UpdateRollCount zeroes it on every slide.
		MissionSet[17].SaveName_B = "M53_TotalScoresWR_25000";
		MissionSet[17].SaveName_C = "M54_TotalPowerUps_40";

		MissionSet[17].MCString_A = "MC_17_A";
		MissionSet[17].MCString_B = "MC_17_B";
		MissionSet[17].MCString_C = "MC_17_C";

		MissionSet[17].MissionValue_A = 100;
		MissionSet[17].MissionValue_B = 25000;
		MissionSet[17].MissionValue_C = 100;
		//////////////////////// Mission Set 19 ////////////////////////
		MissionSet[18].MissionName_A = "Slide down 500 times in left or right lane.";
		MissionSet[18].MissionName_B = "Collect 5000 coins in single run.";
		MissionSet[18].MissionName_C = "Pickup 50 Shields in total.";

		MissionSet[18].PopUpText_A = "Slide down 500 times in left or right lane complete.";
		MissionSet[18].PopUpText_B = "Collect 5000 coins in one run complete.";
		MissionSet[18].PopUpText_C = "Pickup 50 Shields in total.";

		// Two methods write this key: UpdateRollCount adds one per slide in the left or right
		// lane, and UpdateStayInLane writes whole seconds spent in the middle lane or zeroes it on
		// leaving.
		MissionSet[18].SaveName_A = "M55_TotalSlidesC_200";
		MissionSet[18].SaveName_B = "M56_SingleCoins_1000";
		MissionSet[18].SaveName_C = "M57_MiddleLane_50";

		MissionSet[18].MCString_A = "MC_18_A";
		MissionSet[18].MCString_B = "MC_18_B";
		MissionSet[18].MCString_C = "MC_18_C";

		MissionSet[18].MissionValue_A = 500;
		MissionSet[18].MissionValue_B = 5000;
		MissionSet[18].MissionValue_C = 50;
		//////////////////////// Mission Set 20 ////////////////////////
		MissionSet[19].MissionName_A = "Score 10,000,000 points in total.";
		MissionSet[19].MissionName_B = "Score 100,000 without taking magnet.";
		MissionSet[19].MissionName_C = "Stumble into 100 automobiles in one run.";

		MissionSet[19].PopUpText_A = "Score 10,000,000 points in total complete.";
		MissionSet[19].PopUpText_B = "Score 100,000 without magnet complete.";
		MissionSet[19].PopUpText_C = "Stumble into 100 automobiles in a run complete.";

		MissionSet[19].SaveName_A = "M58_TotalMagnets_20";
		// UpdateScoreCount adds to this total only while no magnet is active, and
		// UpdateMagnetCount zeroes it on each magnet pickup.
		MissionSet[19].SaveName_B = "M59_TotalScoresWM_30000";
		MissionSet[19].SaveName_C = "M60_SingleStumbles_04";

		MissionSet[19].MCString_A = "MC_19_A";
		MissionSet[19].MCString_B = "MC_19_B";
		MissionSet[19].MCString_C = "MC_19_C";

		// The largest threshold in the table, still well inside the int range used by PlayerPrefs.
		MissionSet[19].MissionValue_A = 10000000;
		MissionSet[19].MissionValue_B = 100000;
		MissionSet[19].MissionValue_C = 100;
	}

	/// <summary>
	/// Zeroes the counters of the per-run goals and the in-memory score accumulators, then
	/// recomputes the current set. Completion lives under the MCString keys and in the
	/// MissionCompleted flags, so zeroing a counter never undoes a finished goal.
	/// </summary>
	void ResetStuff()
	{
		// The keys listed here are the counters that restart on each reload. Keys not listed, such
		// as set 0 goal A, keep their totals across reloads.
		PlayerPrefs.SetInt(MissionSet[0].SaveName_C, 0);
		PlayerPrefs.SetInt(MissionSet[1].SaveName_B, 0);
		PlayerPrefs.SetInt(MissionSet[2].SaveName_C, 0);
		PlayerPrefs.SetInt(MissionSet[3].SaveName_A, 0);
		PlayerPrefs.SetInt(MissionSet[4].SaveName_B, 0);
		PlayerPrefs.SetInt(MissionSet[5].SaveName_A, 0);
		PlayerPrefs.SetInt(MissionSet[7].SaveName_C, 0);
		PlayerPrefs.SetInt(MissionSet[8].SaveName_C, 0);
		PlayerPrefs.SetInt(MissionSet[9].SaveName_B, 0);
		PlayerPrefs.SetInt(MissionSet[10].SaveName_A, 0);
		PlayerPrefs.SetInt(MissionSet[10].SaveName_C, 0);
		PlayerPrefs.SetInt(MissionSet[12].SaveName_C, 0);
		PlayerPrefs.SetInt(MissionSet[13].SaveName_A, 0);
		PlayerPrefs.SetInt(MissionSet[13].SaveName_B, 0);
		PlayerPrefs.SetInt(MissionSet[13].SaveName_C, 0);
		PlayerPrefs.SetInt(MissionSet[14].SaveName_C, 0);
		PlayerPrefs.SetInt(MissionSet[15].SaveName_B, 0);
		PlayerPrefs.SetInt(MissionSet[16].SaveName_C, 0);
		PlayerPrefs.SetInt(MissionSet[18].SaveName_B, 0);
		PlayerPrefs.SetInt(MissionSet[19].SaveName_C, 0);

		// Single-run score floats restart at zero together with their saved counters above.
		Float_M03_SS = 0;
		Float_M09_SS = 0;
		Float_M16_SS = 0;

		// Clearing the seed flag makes the next UpdateScoreCount call read the saved total again
		// before adding to it. Without that, the accumulator would resume from its old in-memory
		// value.
		M25_TotalScores = 0;
		Float_M25_TS = 0;
		BL_M25_TS = false;

		Float_M29_SS = 0;

		M32_TotalScores = 0;
		Float_M32_TS = 0;
		BL_M32_TS = false;

		Float_M41_SS = 0;

		M48_TotalScoresWJ = 0;
		Float_M48_TSWJ = 0;
		BL_M48_TSWJ = false;

		M49_TotalScores = 0;
		Float_M49_TS = 0;
		BL_M49_TS = false;

		M53_TotalScoresWR = 0;
		Float_M53_TSWR = 0;
		BL_M53_TSWR = false;

		M59_TotalScoresWM = 0;
		Float_M59_TSWM = 0;
		BL_M59_TSWM = false;

		// Runs last so the recomputed set, and any achievement it reports, reflect the marks as
		// they now stand.
		CheckForMissionState();
	}

	/// <summary>
	/// Two passes: the first copies every saved completion mark into the flags (it only ever sets
	/// them true). The second places MissionSet_Current just past the highest set whose three flags
	/// are all true. With sets 0 and 1 complete and set 2 open, the index becomes 2; with sets 0
	/// and 3 complete but set 1 open, it becomes 4.
	/// </summary>
	void CheckForMissionState()
	{
		// The index before recomputation, kept to detect an advance and choose which achievement
		// to report.
		int CurrentState = MissionSet_Current;

		for (int _LoopCount = 0; _LoopCount < MissionSet.Length; _LoopCount++)
		{
			if (PlayerPrefs.GetInt(MissionSet[_LoopCount].MCString_A, 0) > 0)
			{
				MissionSet[_LoopCount].MissionCompleted_A = true;
			}

			if (PlayerPrefs.GetInt(MissionSet[_LoopCount].MCString_B, 0) > 0)
			{
				MissionSet[_LoopCount].MissionCompleted_B = true;
			}

			if (PlayerPrefs.GetInt(MissionSet[_LoopCount].MCString_C, 0) > 0)
			{
				MissionSet[_LoopCount].MissionCompleted_C = true;
			}
		}

		// The loop does not stop at the first open set, so a later fully complete set decides the
		// result.
		for (int _LoopCount = 0; _LoopCount < MissionSet.Length; _LoopCount++)
		{
			if(MissionSet[_LoopCount].MissionCompleted_A == true && MissionSet[_LoopCount].MissionCompleted_B == true && 
				MissionSet[_LoopCount].MissionCompleted_C == true)
			{
				MissionSet_Current= _LoopCount + 1;
			}
		}
		// The set moved. The early return below skips reporting but keeps the new index.
		if (CurrentState != MissionSet_Current)
		{
		    // With fewer than ten configured entries, the set still advances but no achievement
		    // is sent.
		    if (Google_Achievement_List.Count < 10)
		    {
                return;
		    }

			// Only exact single-step advances out of sets 0, 3, 5, 7, 9, 11, 13, 15, 17 and 19
			// report, using list entries 0 to 9 in order. For example, 3 to 4 reports entry 1,
			// while 1 to 2, or a jump from 3 to 5, reports nothing.
			if (CurrentState == 0 && MissionSet_Current == 1)
			{
				PluginManager.Instance.ReportAchievementComplete(Google_Achievement_List[0]);
			}
			else if (CurrentState == 3 && MissionSet_Current == 4)
			{
				PluginManager.Instance.ReportAchievementComplete(Google_Achievement_List[1]);
			}
			else if (CurrentState == 5 && MissionSet_Current == 6)
			{
				PluginManager.Instance.ReportAchievementComplete(Google_Achievement_List[2]);
			}
			else if (CurrentState == 7 && MissionSet_Current == 8)
			{
				PluginManager.Instance.ReportAchievementComplete(Google_Achievement_List[3]);
			}
			else if (CurrentState == 9 && MissionSet_Current == 10)
			{
				PluginManager.Instance.ReportAchievementComplete(Google_Achievement_List[4]);
			}
			else if (CurrentState == 11 && MissionSet_Current == 12)
			{
				PluginManager.Instance.ReportAchievementComplete(Google_Achievement_List[5]);
			}
			else if (CurrentState == 13 && MissionSet_Current == 14)
			{
				PluginManager.Instance.ReportAchievementComplete(Google_Achievement_List[6]);
			}
			else if (CurrentState == 15 && MissionSet_Current == 16)
			{
				PluginManager.Instance.ReportAchievementComplete(Google_Achievement_List[7]);
			}
			else if (CurrentState == 17 && MissionSet_Current == 18)
			{
				PluginManager.Instance.ReportAchievementComplete(Google_Achievement_List[8]);
			}
			else if (CurrentState == 19 && MissionSet_Current == 20)
			{
				PluginManager.Instance.ReportAchievementComplete(Google_Achievement_List[9]);
			}
		}
	}

	/// <summary>
	/// Runs UpdateMissionStatus once per frame until StopAllCoroutines in OnDisable.
	/// </summary>
	IEnumerator UpdateInLoop()
	{
		while (true)
		{
			UpdateMissionStatus();

			yield return null;
		}
	}

	/// <summary>
	/// Each frame this publishes the multiplier, then tests goals A, B and C of the current set in
	/// that order. A goal completes when its counter reaches its threshold. After that comes the
	/// middle-lane timer, and finally the pop-up animation runs even when every set is done.
	/// </summary>
	public void UpdateMissionStatus()
	{
		// The multiplier is always one above the index: set 0 gives 1, and after all twenty sets
		// it is 21.
		GameManager.Instance.Multiplier_Local = MissionSet_Current + 1;

		if (MissionSet_Current < MissionSet.Length)
		{
			if (MissionSet[MissionSet_Current].MissionCompleted_A == false)
			{
				// On completion the pop-up text is set first, then the mark is saved, then the
				// flag is set, so a reload after this point sees the goal as done.
				if (PlayerPrefs.GetInt(MissionSet[MissionSet_Current].SaveName_A, 0) >= MissionSet[MissionSet_Current].MissionValue_A)
				{
					ShowOrHidePopUp(PopUpState.Show, MissionSet[MissionSet_Current].PopUpText_A);
					PlayerPrefs.SetInt(MissionSet[MissionSet_Current].MCString_A, 1);
					MissionSet[MissionSet_Current].MissionCompleted_A = true;
					// This call may advance MissionSet_Current. The B and C checks below then read
					// the new set in the same frame, unless it was the last one.
					CheckForMissionState();
				}
			}

			// Checked again because the CheckForMissionState call above can push the index to
			// MissionSet.Length.
			if (MissionSet_Current < MissionSet.Length && MissionSet[MissionSet_Current].MissionCompleted_B == false)
			{
				if (PlayerPrefs.GetInt(MissionSet[MissionSet_Current].SaveName_B, 0) >= MissionSet[MissionSet_Current].MissionValue_B)
				{
					// When several goals complete in one frame, each ShowOrHidePopUp call restarts
					// the slide and replaces the label, so only the last message stays visible.
					ShowOrHidePopUp(PopUpState.Show, MissionSet[MissionSet_Current].PopUpText_B);
					PlayerPrefs.SetInt(MissionSet[MissionSet_Current].MCString_B, 1);
					MissionSet[MissionSet_Current].MissionCompleted_B = true;
					CheckForMissionState();
				}
			}

			if (MissionSet_Current < MissionSet.Length && MissionSet[MissionSet_Current].MissionCompleted_C == false)
			{
				if (PlayerPrefs.GetInt(MissionSet[MissionSet_Current].SaveName_C, 0) >= MissionSet[MissionSet_Current].MissionValue_C)
				{
					ShowOrHidePopUp(PopUpState.Show, MissionSet[MissionSet_Current].PopUpText_C);
					PlayerPrefs.SetInt(MissionSet[MissionSet_Current].MCString_C, 1);
					MissionSet[MissionSet_Current].MissionCompleted_C = true;
					CheckForMissionState();
				}
			}
			// Only reached while a set is still open, so the lane timer stops after the last set.
			UpdateStayInLane();
		}

		// Called outside the bounds check so a pop-up shown on the final completion can still
		// slide in and out.
		ManagePopUpVisibility();
	}

	/// <summary>
	/// Builds PassMissionName for the current set. For example, set 0 goal A with 120 saved coins
	/// becomes "Collect 500 coins in total. 380 remaining". A completed goal shows just its name.
	/// Returns early once every set is complete.
	/// </summary>
	void UpdateMissionRemainingValues()
	{
		if (MissionSet_Current >= MissionSet.Length)
		{
			return;
		}

		if (MissionSet[MissionSet_Current].MissionCompleted_A == false)
		{
			MissionSet[MissionSet_Current].PassMissionName_A = MissionSet[MissionSet_Current].MissionName_A + " " + (MissionSet[MissionSet_Current].MissionValue_A - 
				PlayerPrefs.GetInt(MissionSet[MissionSet_Current].SaveName_A, 0)) + " remaining";
		}
		else
		{
			MissionSet[MissionSet_Current].PassMissionName_A = MissionSet[MissionSet_Current].MissionName_A;
		}

		if (MissionSet[MissionSet_Current].MissionCompleted_B == false)
		{
			MissionSet[MissionSet_Current].PassMissionName_B = MissionSet[MissionSet_Current].MissionName_B + " " + 
					(MissionSet[MissionSet_Current].MissionValue_B - PlayerPrefs.GetInt(MissionSet[MissionSet_Current].SaveName_B, 0)) + " remaining";
		}
		else
		{
			MissionSet[MissionSet_Current].PassMissionName_B = MissionSet[MissionSet_Current].MissionName_B;
		}

		if (MissionSet[MissionSet_Current].MissionCompleted_C == false)
		{
			MissionSet[MissionSet_Current].PassMissionName_C = MissionSet[MissionSet_Current].MissionName_C + " " + 
				(MissionSet[MissionSet_Current].MissionValue_C - PlayerPrefs.GetInt(MissionSet[MissionSet_Current].SaveName_C, 0)) + " remaining";
		}
		else
		{
			MissionSet[MissionSet_Current].PassMissionName_C = MissionSet[MissionSet_Current].MissionName_C;
		}
	}

	/// <summary>
	/// Animates the pop-up each frame. Show raises PopUpTime by 1.5 per second, so the slide takes
	/// about two thirds of a second. Idle holds for two seconds. Hide raises PopUpTime by 3 per
	/// second, taking about a third of a second.
	/// </summary>
	void ManagePopUpVisibility()
	{
		if (MissionPopUp == null)
		{
			return;
		}

        if (PState == PopUpState.GONE)
        {
            return;
        }

        switch (PState)
        {
            // Position is set from PopUpTime before it is raised, and Mathf.Lerp clamps its factor
            // to 0..1, so the frame that sees PopUpTime at or above 1 places the pop-up exactly at
            // the visible height.
            case PopUpState.Show:
                {
                    // Only y changes; x and z keep their current values.
                    Vector3 PopUpVector = MissionPopUp.transform.position;
                    PopUpVector.y = Mathf.Lerp(Pos_PopUp_Hidden, Pos_PopUp_Visible, PopUpTime);
                    MissionPopUp.transform.position = PopUpVector;

                    if (PopUpTime < 1)
                    {
                        PopUpTime += Time.deltaTime * 1.5f;
                    }
                    else
                    {
                        // Marks the start of the two-second hold checked at the bottom of this
                        // method.
                        PopUpStartTime = Time.time;
                        IsPopUpVisible = true;
                        PState = PopUpState.Idle;
                    }
                }
                break;

            // Hide always starts from the visible height, because ShowOrHidePopUp resets PopUpTime
            // to zero.
            case PopUpState.Hide:
                {
                    Vector3 PopUpVector = MissionPopUp.transform.position;
                    PopUpVector.y = Mathf.Lerp(Pos_PopUp_Visible, Pos_PopUp_Hidden, PopUpTime);
                    MissionPopUp.transform.position = PopUpVector;

                    if (PopUpTime < 1)
                    {
                        PopUpTime += Time.deltaTime * 3;
                    }
                    else
                    {
                        // Ends the animation without deactivating the object; only
                        // DisableMissionPopUp does that.
                        PState = PopUpState.GONE;
                        IsPopUpVisible = false;
                    }
                }
                break;
            default:
                {
                }
                break;
        }

        // After two seconds on screen, the pop-up begins to hide. The "Null" text is ignored,
        // since ShowOrHidePopUp writes the label only for Show.
        if (IsPopUpVisible == true && Time.time > PopUpStartTime + 2)
        {
            ShowOrHidePopUp(PopUpState.Hide, "Null");
            IsPopUpVisible = false;
        }
	}

	/// <summary>
	/// Restarts the lerp at zero and sets the new state. For Show, it activates the pop-up and
	/// writes the message to its child named PopUp_Label.
	/// </summary>
	void ShowOrHidePopUp(PopUpState Visibility, string Message)
	{
        PopUpTime = 0.0f;
        PState = Visibility;

        if (MissionPopUp != null)
        {
            if (PState == PopUpState.Show)
            {
                MissionPopUp.gameObject.SetActive(true);
                MissionPopUp.FindChild("PopUp_Label").GetComponent<dfLabel>().Text = Message;
            }
        }
	}

#region Update Mission Triggers

	/// <summary>
	/// Same effect as ReloadMissionSets.
	/// </summary>
	public void Reset_SO()
	{
		ReloadMissionSets();
	}

	/// <summary>
	/// Adds one coin to whichever coin goal belongs to the current set, if that goal is still open.
	/// Each branch tests a different set index, so at most one counter changes per call. Sets with
	/// no coin goal, or whose lane or magnet condition fails, change nothing.
	/// </summary>
	public void UpdateCoinCount()
	{
		if (MissionSet_Current == 0 && MissionSet[0].MissionCompleted_A == false)
		{
			// Read, add one, write back; PlayerPrefs.GetInt returns the given default 0 when the
			// key is missing.
			int _CoinCount = PlayerPrefs.GetInt(MissionSet[0].SaveName_A, 0);
			_CoinCount += 1;
			PlayerPrefs.SetInt(MissionSet[0].SaveName_A, _CoinCount);
		}
		else if (MissionSet_Current == 1 && MissionSet[1].MissionCompleted_B == false)
		{
			int _CoinCount = PlayerPrefs.GetInt(MissionSet[1].SaveName_B, 0);
			_CoinCount += 1;
			PlayerPrefs.SetInt(MissionSet[1].SaveName_B, _CoinCount);
		}
		else if (MissionSet_Current == 2 && MissionSet[2].MissionCompleted_B == false && (Player_Controller.Instance.CurrentLane == Player_Controller.LanePosition.FootPath_1
			|| Player_Controller.Instance.CurrentLane == Player_Controller.LanePosition.FootPath_2))
		{
			// Pedestrian-way coins: the lane must be FootPath_1 or FootPath_2 at the moment of the
			// call.
			int _CoinCount = PlayerPrefs.GetInt(MissionSet[2].SaveName_B, 0);
			_CoinCount += 1;
			PlayerPrefs.SetInt(MissionSet[2].SaveName_B, _CoinCount);
		}
		else if (MissionSet_Current == 3 && MissionSet[3].MissionCompleted_B == false)
		{
			int _CoinCount = PlayerPrefs.GetInt(MissionSet[3].SaveName_B, 0);
			_CoinCount += 1;
			PlayerPrefs.SetInt(MissionSet[3].SaveName_B, _CoinCount);
		}
		else if (MissionSet_Current == 4 && MissionSet[4].MissionCompleted_A == false && PowerUp_Manager.Instance.MagnetActive == true)
		{
			// Magnet coins: counted only while PowerUp_Manager reports the magnet as active.
			int _CoinCount = PlayerPrefs.GetInt(MissionSet[4].SaveName_A, 0);
			_CoinCount += 1;
			PlayerPrefs.SetInt(MissionSet[4].SaveName_A, _CoinCount);
		}
		else if (MissionSet_Current == 7 && MissionSet[7].MissionCompleted_B == false && PowerUp_Manager.Instance.MagnetActive == true)
		{
			int _CoinCount = PlayerPrefs.GetInt(MissionSet[7].SaveName_B, 0);
			_CoinCount += 1;
			PlayerPrefs.SetInt(MissionSet[7].SaveName_B, _CoinCount);
		}
		else if (MissionSet_Current == 9 && MissionSet[9].MissionCompleted_A == false)
		{
			int _CoinCount = PlayerPrefs.GetInt(MissionSet[9].SaveName_A, 0);
			_CoinCount += 1;
			PlayerPrefs.SetInt(MissionSet[9].SaveName_A, _CoinCount);
		}
		else if (MissionSet_Current == 11 && MissionSet[11].MissionCompleted_B == false && (Player_Controller.Instance.CurrentLane == Player_Controller.LanePosition.FootPath_1
			|| Player_Controller.Instance.CurrentLane == Player_Controller.LanePosition.FootPath_2))
		{
			int _CoinCount = PlayerPrefs.GetInt(MissionSet[11].SaveName_B, 0);
			_CoinCount += 1;
			PlayerPrefs.SetInt(MissionSet[11].SaveName_B, _CoinCount);
		}
		else if (MissionSet_Current == 12 && MissionSet[12].MissionCompleted_A == false)
		{
			int _CoinCount = PlayerPrefs.GetInt(MissionSet[12].SaveName_A, 0);
			_CoinCount += 1;
			PlayerPrefs.SetInt(MissionSet[12].SaveName_A, _CoinCount);
		}
		else if (MissionSet_Current == 13 && MissionSet[13].MissionCompleted_C == false)
		{
			int _CoinCount = PlayerPrefs.GetInt(MissionSet[13].SaveName_C, 0);
			_CoinCount += 1;
			PlayerPrefs.SetInt(MissionSet[13].SaveName_C, _CoinCount);
		}
		else if (MissionSet_Current == 14 && MissionSet[14].MissionCompleted_A == false && PowerUp_Manager.Instance.MagnetActive == true)
		{
			int _CoinCount = PlayerPrefs.GetInt(MissionSet[14].SaveName_A, 0);
			_CoinCount += 1;
			PlayerPrefs.SetInt(MissionSet[14].SaveName_A, _CoinCount);
		}
		else if (MissionSet_Current == 16 && MissionSet[16].MissionCompleted_C == false)
		{
			int _CoinCount = PlayerPrefs.GetInt(MissionSet[16].SaveName_C, 0);
			_CoinCount += 1;
			PlayerPrefs.SetInt(MissionSet[16].SaveName_C, _CoinCount);
		}
		else if (MissionSet_Current == 17  && MissionSet[17].MissionCompleted_A == false)
		{
			// Coins since the last jump; UpdateJumpCount zeroes this same counter.
			int _CoinCount = PlayerPrefs.GetInt(MissionSet[17].SaveName_A, 0);
			_CoinCount += 1;
			PlayerPrefs.SetInt(MissionSet[17].SaveName_A, _CoinCount);
		}
		else if (MissionSet_Current == 18 && MissionSet[18].MissionCompleted_B == false)
		{
			int _CoinCount = PlayerPrefs.GetInt(MissionSet[18].SaveName_B, 0);
			_CoinCount += 1;
			PlayerPrefs.SetInt(MissionSet[18].SaveName_B, _CoinCount);
		}
	}

	/// <summary>
	/// Adds one power-up pickup to the current set's power-up goal; sets 0, 4, 5, 6 and 17 have
	/// one, and other sets change nothing.
	/// </summary>
	public void UpdatePowerUpCount()
	{
		if (MissionSet_Current == 0 && MissionSet[0].MissionCompleted_B == false)
		{
			int _PowerUpCount = PlayerPrefs.GetInt(MissionSet[0].SaveName_B, 0);
			_PowerUpCount += 1;
			PlayerPrefs.SetInt(MissionSet[0].SaveName_B, _PowerUpCount);
		}
		else if (MissionSet_Current == 4 && MissionSet[4].MissionCompleted_C == false)
		{
			int _PowerUpCount = PlayerPrefs.GetInt(MissionSet[4].SaveName_C, 0);
			_PowerUpCount += 1;
			PlayerPrefs.SetInt(MissionSet[4].SaveName_C, _PowerUpCount);
		}
		else if (MissionSet_Current == 5 && MissionSet[5].MissionCompleted_B == false)
		{
			int _PowerUpCount = PlayerPrefs.GetInt(MissionSet[5].SaveName_B, 0);
			_PowerUpCount += 1;
			PlayerPrefs.SetInt(MissionSet[5].SaveName_B, _PowerUpCount);
		}
		else if (MissionSet_Current == 6 && MissionSet[6].MissionCompleted_C == false)
		{
			int _PowerUpCount = PlayerPrefs.GetInt(MissionSet[6].SaveName_C, 0);
			_PowerUpCount += 1;
			PlayerPrefs.SetInt(MissionSet[6].SaveName_C, _PowerUpCount);
		}
		else if (MissionSet_Current == 17 && MissionSet[17].MissionCompleted_C == false)
		{
			int _PowerUpCount = PlayerPrefs.GetInt(MissionSet[17].SaveName_C, 0);
			_PowerUpCount += 1;
			PlayerPrefs.SetInt(MissionSet[17].SaveName_C, _PowerUpCount);
		}
	}

	/// <summary>
	/// Writes score progress for the current set's score goal. Only the first matching branch runs,
	/// except that set 19's goal A counts beside its goal B.
	/// </summary>
	public void UpdateScoreCount()
	{
		// Single-run score goals advance the local float through GameManager.UpdateFloatScore, but
		// the value saved comes from GameManager.FloatToIntFinalScore, so the counter follows
		// GameManager's figure rather than this float.
		if (MissionSet_Current == 0 && MissionSet[0].MissionCompleted_C == false)
		{
			Float_M03_SS = GameManager.Instance.UpdateFloatScore(Float_M03_SS);

			PlayerPrefs.SetInt(MissionSet[0].SaveName_C, GameManager.Instance.FloatToIntFinalScore());
		}
		else if (MissionSet_Current == 2 && MissionSet[2].MissionCompleted_C == false)
		{
			Float_M09_SS = GameManager.Instance.UpdateFloatScore(Float_M09_SS);

			PlayerPrefs.SetInt(MissionSet[2].SaveName_C, GameManager.Instance.FloatToIntFinalScore());
		}
		else if (MissionSet_Current == 5 && MissionSet[5].MissionCompleted_A == false)
		{
			Float_M16_SS = GameManager.Instance.UpdateFloatScore(Float_M16_SS);
			PlayerPrefs.SetInt(MissionSet[5].SaveName_A, GameManager.Instance.FloatToIntFinalScore());
		}
		else if (MissionSet_Current == 8 && MissionSet[8].MissionCompleted_A == false)
		{
			// Total-score goals seed the accumulator from the saved total once after each reset.
			// Later runs then add to the stored value instead of restarting at zero. The
			// accumulator holds GameManager's float score, a tenth of the points stored.
			if (BL_M25_TS == false)
			{
				// Seed example: a saved total of 12,340 gives an accumulator of 1234.0, which
				// UpdateFloatScore then advances before FloatToIntByTen writes it back.
				M25_TotalScores = PlayerPrefs.GetInt(MissionSet[8].SaveName_A, 0);
				Float_M25_TS = M25_TotalScores / 10f;
				BL_M25_TS = true;
			}
			Float_M25_TS = GameManager.Instance.UpdateFloatScore(Float_M25_TS);

			M25_TotalScores = GameManager.Instance.FloatToIntByTen(Float_M25_TS);

			PlayerPrefs.SetInt(MissionSet[8].SaveName_A, M25_TotalScores);
		}
		else if (MissionSet_Current == 9  && MissionSet[9].MissionCompleted_B == false)
		{
			Float_M29_SS = GameManager.Instance.UpdateFloatScore(Float_M29_SS);
			PlayerPrefs.SetInt(MissionSet[9].SaveName_B, GameManager.Instance.FloatToIntFinalScore());
		}
		else if (MissionSet_Current == 10 && MissionSet[10].MissionCompleted_B == false)
		{
			// Same seeding pattern as set 8, with its own flag; UpdateJumpCount and
			// UpdateRollCount never clear this one.
			if (BL_M32_TS == false)
			{
				M32_TotalScores = PlayerPrefs.GetInt(MissionSet[10].SaveName_B, 0);
				Float_M32_TS = M32_TotalScores / 10f;
				BL_M32_TS = true;
			}
			Float_M32_TS = GameManager.Instance.UpdateFloatScore(Float_M32_TS);

			M32_TotalScores = GameManager.Instance.FloatToIntByTen(Float_M32_TS);

			PlayerPrefs.SetInt(MissionSet[10].SaveName_B, M32_TotalScores);
		}
		else if (MissionSet_Current == 13 && MissionSet[13].MissionCompleted_B == false)
		{
			Float_M41_SS = GameManager.Instance.UpdateFloatScore(Float_M41_SS);

			PlayerPrefs.SetInt(MissionSet[13].SaveName_B, GameManager.Instance.FloatToIntFinalScore());
		}
		else if (MissionSet_Current == 15 && MissionSet[15].MissionCompleted_C == false)
		{
			// Set 15's total is zeroed by UpdateJumpCount, which also clears this flag, so after a
			// jump the accumulator is seeded again from zero.
			if (BL_M48_TSWJ == false)
			{
				M48_TotalScoresWJ = PlayerPrefs.GetInt(MissionSet[15].SaveName_C, 0);
				Float_M48_TSWJ = M48_TotalScoresWJ / 10f;
				BL_M48_TSWJ = true;
			}
			Float_M48_TSWJ = GameManager.Instance.UpdateFloatScore(Float_M48_TSWJ);

			M48_TotalScoresWJ = GameManager.Instance.FloatToIntByTen(Float_M48_TSWJ);

			PlayerPrefs.SetInt(MissionSet[15].SaveName_C, M48_TotalScoresWJ);
		}
		else if (MissionSet_Current == 16 && MissionSet[16].MissionCompleted_A == false)
		{
			if (BL_M49_TS == false)
			{
				M49_TotalScores = PlayerPrefs.GetInt(MissionSet[16].SaveName_A, 0);
				Float_M49_TS = M49_TotalScores;
				BL_M49_TS = true;
			}
			Float_M49_TS = GameManager.Instance.UpdateFloatScore(Float_M49_TS);

			M49_TotalScores = GameManager.Instance.FloatToIntFinalScore();

			PlayerPrefs.SetInt(MissionSet[16].SaveName_A, M49_TotalScores);
		}
		else if (MissionSet_Current == 17 && MissionSet[17].MissionCompleted_B == false)
		{
			// Set 17's total is zeroed by UpdateRollCount on every slide, which also clears this
			// flag.
			if (BL_M53_TSWR == false)
			{
				M53_TotalScoresWR = PlayerPrefs.GetInt(MissionSet[17].SaveName_B, 0);
				Float_M53_TSWR = M53_TotalScoresWR / 10f;
				BL_M53_TSWR = true;
			}
			Float_M53_TSWR = GameManager.Instance.UpdateFloatScore(Float_M53_TSWR);

			M53_TotalScoresWR = GameManager.Instance.FloatToIntByTen(Float_M53_TSWR);

			PlayerPrefs.SetInt(MissionSet[17].SaveName_B, M53_TotalScoresWR);
		}
		else if (MissionSet_Current == 19 && MissionSet[19].MissionCompleted_B == false && PowerUp_Manager.Instance.MagnetActive == false)
		{
			// Reached only while no magnet is active, so magnet time adds nothing.
			// UpdateMagnetCount zeroes the saved total and clears this flag on each pickup.
			if (BL_M59_TSWM == false)
			{
				M59_TotalScoresWM = PlayerPrefs.GetInt(MissionSet[19].SaveName_B, 0);
				Float_M59_TSWM = M59_TotalScoresWM / 10f;
				BL_M59_TSWM = true;
			}
			Float_M59_TSWM = GameManager.Instance.UpdateFloatScore(Float_M59_TSWM);

			M59_TotalScoresWM = GameManager.Instance.FloatToIntByTen(Float_M59_TSWM);

			PlayerPrefs.SetInt(MissionSet[19].SaveName_B, M59_TotalScoresWM);
		}
		// A separate if rather than another else-if, so set 19's goal A gains score in the same
		// call as goal B.
		if (MissionSet_Current == 19 && MissionSet[19].MissionCompleted_A == false)
		{
			if (BL_M60_TS == false)
			{
				M60_TotalScores = PlayerPrefs.GetInt(MissionSet[19].SaveName_A, 0);
				Float_M60_TS = M60_TotalScores / 10f;
				BL_M60_TS = true;
			}
			Float_M60_TS = GameManager.Instance.UpdateFloatScore(Float_M60_TS);

			M60_TotalScores = GameManager.Instance.FloatToIntByTen(Float_M60_TS);

			PlayerPrefs.SetInt(MissionSet[19].SaveName_A, M60_TotalScores);
		}
	}

	/// <summary>
	/// Handles one jump. Depending on the current set, this adds to a jump counter or zeroes a goal
	/// that a jump voids: set 15 goal C, or set 17 goal A. GetInt without a default returns 0 for a
	/// missing key.
	/// </summary>
	public void UpdateJumpCount()
	{
		if (MissionSet_Current == 1 && MissionSet[1].MissionCompleted_A == false)
		{
			int _JumpCount = PlayerPrefs.GetInt(MissionSet[1].SaveName_A);
			_JumpCount += 1;
			PlayerPrefs.SetInt(MissionSet[1].SaveName_A, _JumpCount);
		}
		else if (MissionSet_Current == 3 && MissionSet[3].MissionCompleted_A == false)
		{
			int _JumpCount = PlayerPrefs.GetInt(MissionSet[3].SaveName_A);
			_JumpCount += 1;
			PlayerPrefs.SetInt(MissionSet[3].SaveName_A, _JumpCount);
		}
		else if (MissionSet_Current == 10 && MissionSet[10].MissionCompleted_C == false)
		{
			int _JumpCount = PlayerPrefs.GetInt(MissionSet[10].SaveName_C);
			_JumpCount += 1;
			PlayerPrefs.SetInt(MissionSet[10].SaveName_C, _JumpCount);
		}
		else if (MissionSet_Current == 11 && MissionSet[11].MissionCompleted_C == false && (Player_Controller.Instance.CurrentLane == Player_Controller.LanePosition.FootPath_1
			|| Player_Controller.Instance.CurrentLane == Player_Controller.LanePosition.FootPath_2))
		{
			// Pedestrian-way jumps: counted only while the lane is FootPath_1 or FootPath_2.
			int _JumpCount = PlayerPrefs.GetInt(MissionSet[11].SaveName_C);
			_JumpCount += 1;
			PlayerPrefs.SetInt(MissionSet[11].SaveName_C, _JumpCount);
		}
		else if (MissionSet_Current == 13 && MissionSet[13].MissionCompleted_A == false)
		{
			int _JumpCount = PlayerPrefs.GetInt(MissionSet[13].SaveName_A);
			_JumpCount += 1;
			PlayerPrefs.SetInt(MissionSet[13].SaveName_A, _JumpCount);
		}
		else if (MissionSet_Current == 15)
		{
			// Set 15 handles two goals in one branch: a jump both counts toward goal B and voids
			// goal C.
			if (MissionSet[15].MissionCompleted_B == false)
			{
				int _JumpCount = PlayerPrefs.GetInt(MissionSet[15].SaveName_B);
				_JumpCount += 1;
				PlayerPrefs.SetInt(MissionSet[15].SaveName_B, _JumpCount);
			}
			
			// A jump voids set 15's goal C, so its score counter drops back to zero, and the next
			// score update seeds its accumulator again from that zero.
			if (MissionSet[15].MissionCompleted_C == false)
			{
				PlayerPrefs.SetInt(MissionSet[15].SaveName_C, 0);
				BL_M48_TSWJ = false;
			}
		}
		else if (MissionSet_Current == 17 && MissionSet[17].MissionCompleted_A == false)
		{
			// A jump restarts the coins-without-jumping count; UpdateCoinCount then counts up
			// again from zero.
			PlayerPrefs.SetInt(MissionSet[17].SaveName_A, 0);
		}
	}

	/// <summary>
	/// Handles one slide. Most sets add to a slide counter, some only in certain lanes. Set 17
	/// instead zeroes its score-without-sliding total and drops the seed flag so UpdateScoreCount
	/// restarts from zero.
	/// </summary>
	public void UpdateRollCount()
	{
		if (MissionSet_Current == 4 && MissionSet[4].MissionCompleted_B == false)
		{
			int _RollCount = PlayerPrefs.GetInt(MissionSet[4].SaveName_B, 0);
			_RollCount += 1;
			PlayerPrefs.SetInt(MissionSet[4].SaveName_B, _RollCount);
		}
		else if (MissionSet_Current == 6 && MissionSet[6].MissionCompleted_B == false && 
			Player_Controller.Instance.CurrentLane == Player_Controller.LanePosition.Lane_Middle)
		{
			// Middle-lane slides only; the lane is read at the moment of the call.
			int _RollCount = PlayerPrefs.GetInt(MissionSet[6].SaveName_B);
			_RollCount += 1;
			PlayerPrefs.SetInt(MissionSet[6].SaveName_B, _RollCount);
		}
		else if (MissionSet_Current == 7 && MissionSet[7].MissionCompleted_C == false)
		{
			int _RollCount = PlayerPrefs.GetInt(MissionSet[7].SaveName_C);
			_RollCount += 1;
			PlayerPrefs.SetInt(MissionSet[7].SaveName_C, _RollCount);
		}
		else if (MissionSet_Current == 12 && MissionSet[12].MissionCompleted_B == false && 
			(Player_Controller.Instance.CurrentLane == Player_Controller.LanePosition.Lane_Left ||
			 Player_Controller.Instance.CurrentLane == Player_Controller.LanePosition.Lane_Right))
		{
			int _RollCount = PlayerPrefs.GetInt(MissionSet[12].SaveName_B, 0);
			_RollCount += 1;
			PlayerPrefs.SetInt(MissionSet[12].SaveName_B, _RollCount);
		}
		else if (MissionSet_Current == 15 && MissionSet[15].MissionCompleted_A == false)
		{
			int _RollCount = PlayerPrefs.GetInt(MissionSet[15].SaveName_A);
			_RollCount += 1;
			PlayerPrefs.SetInt(MissionSet[15].SaveName_A, _RollCount);
		}
		else if (MissionSet_Current == 17)
		{
			// No counting here: a slide voids set 17's goal B until it is completed.
			if (MissionSet[17].MissionCompleted_B == false)
			{
				PlayerPrefs.SetInt(MissionSet[17].SaveName_B, 0);
				BL_M53_TSWR = false;
			}
		}
		else if (MissionSet_Current == 18 && MissionSet[18].MissionCompleted_A == false)
		{
			// Side-lane slides add one here, while UpdateStayInLane overwrites the same key during
			// middle-lane frames.
			if (Player_Controller.Instance.CurrentLane == Player_Controller.LanePosition.Lane_Left ||
				Player_Controller.Instance.CurrentLane == Player_Controller.LanePosition.Lane_Right)
			{
				int _RollCount = PlayerPrefs.GetInt(MissionSet[18].SaveName_A);
				_RollCount += 1;
				PlayerPrefs.SetInt(MissionSet[18].SaveName_A, _RollCount);
			}
		}
	}

	/// <summary>
	/// Handles one magnet pickup. The checks are separate ifs, but each tests a different set
	/// index, so at most one applies.
	/// </summary>
	public void UpdateMagnetCount()
	{
		if (MissionSet_Current == 1 && MissionSet[1].MissionCompleted_C == false)
		{
			int _MagnetCount = PlayerPrefs.GetInt(MissionSet[1].SaveName_C, 0);
			_MagnetCount += 1;
			PlayerPrefs.SetInt(MissionSet[1].SaveName_C, _MagnetCount);
		}
		if (MissionSet_Current == 9 && MissionSet[9].MissionCompleted_C == false)
		{
			int _MagnetCount = PlayerPrefs.GetInt(MissionSet[9].SaveName_C);
			_MagnetCount += 1;
			PlayerPrefs.SetInt(MissionSet[9].SaveName_C, _MagnetCount);
		}
		if (MissionSet_Current == 10 && MissionSet[10].MissionCompleted_A == false)
		{
			int _MagnetCount = PlayerPrefs.GetInt(MissionSet[10].SaveName_A, 0);
			_MagnetCount += 1;
			PlayerPrefs.SetInt(MissionSet[10].SaveName_A, _MagnetCount);
		}
		if (MissionSet_Current == 19 && MissionSet[19].MissionCompleted_B == false)
		{
			// Picking up a magnet restarts set 19's score-without-magnet total, and the cleared
			// flag makes UpdateScoreCount reseed from that zero.
			PlayerPrefs.SetInt(MissionSet[19].SaveName_B, 0);
			BL_M59_TSWM = false;
		}
	}

	/// <summary>
	/// Adds one collision to the current set's stumble goal; sets 3, 6, 8, 16 and 19 have one.
	/// </summary>
	public void UpdateStumbleCount()
	{
		if (MissionSet_Current == 3 && MissionSet[3].MissionCompleted_C == false)
		{
			int _StumbleCount = PlayerPrefs.GetInt(MissionSet[3].SaveName_C);
			_StumbleCount += 1;
			PlayerPrefs.SetInt(MissionSet[3].SaveName_C, _StumbleCount);
		}
		else if (MissionSet_Current == 6 && MissionSet[6].MissionCompleted_A == false)
		{
			int _StumbleCount = PlayerPrefs.GetInt(MissionSet[6].SaveName_A);
			_StumbleCount += 1;
			PlayerPrefs.SetInt(MissionSet[6].SaveName_A, _StumbleCount);
		}
		else if (MissionSet_Current == 8 && MissionSet[8].MissionCompleted_C == false)
		{
			int _StumbleCount = PlayerPrefs.GetInt(MissionSet[8].SaveName_C);
			_StumbleCount += 1;
			PlayerPrefs.SetInt(MissionSet[8].SaveName_C, _StumbleCount);
		}
		else if (MissionSet_Current == 16 && MissionSet[16].MissionCompleted_B == false)
		{
			int _StumbleCount = PlayerPrefs.GetInt(MissionSet[16].SaveName_B);
			_StumbleCount += 1;
			PlayerPrefs.SetInt(MissionSet[16].SaveName_B, _StumbleCount);
		}
		else if (MissionSet_Current == 19 && MissionSet[19].MissionCompleted_C == false)
		{
			int _StumbleCount = PlayerPrefs.GetInt(MissionSet[19].SaveName_C, 0);
			_StumbleCount += 1;
			PlayerPrefs.SetInt(MissionSet[19].SaveName_C, _StumbleCount);
		}
	}

	/// <summary>
	/// Adds one 2X pickup toward set 11 goal A or set 14 goal C.
	/// </summary>
	public void Update2XCount()
	{
		if (MissionSet_Current == 11 && MissionSet[11].MissionCompleted_A == false)
		{
			int _DoubleXCount = PlayerPrefs.GetInt(MissionSet[11].SaveName_A);
			_DoubleXCount += 1;
			PlayerPrefs.SetInt(MissionSet[11].SaveName_A, _DoubleXCount);
		}
		else if (MissionSet_Current == 14 && MissionSet[14].MissionCompleted_C == false)
		{
			int _DoubleXCount = PlayerPrefs.GetInt(MissionSet[14].SaveName_C);
			_DoubleXCount += 1;
			PlayerPrefs.SetInt(MissionSet[14].SaveName_C, _DoubleXCount);
		}
	}

	/// <summary>
	/// Adds one shield pickup toward set 5, 12 or 18 goal C.
	/// </summary>
	public void UpdateShieldCount()
	{
		if (MissionSet_Current == 5 && MissionSet[5].MissionCompleted_C == false)
		{
			int _ShieldCount = PlayerPrefs.GetInt(MissionSet[5].SaveName_C);
			_ShieldCount += 1;
			PlayerPrefs.SetInt(MissionSet[5].SaveName_C, _ShieldCount);
		}
		else if (MissionSet_Current == 12 && MissionSet[12].MissionCompleted_C == false)
		{
			int _ShieldCount = PlayerPrefs.GetInt(MissionSet[12].SaveName_C);
			_ShieldCount += 1;
			PlayerPrefs.SetInt(MissionSet[12].SaveName_C, _ShieldCount);
		}
		else if (MissionSet_Current == 18 && MissionSet[18].MissionCompleted_C == false)
		{
			int _ShieldCount = PlayerPrefs.GetInt(MissionSet[18].SaveName_C);
			_ShieldCount += 1;
			PlayerPrefs.SetInt(MissionSet[18].SaveName_C, _ShieldCount);
		}
	}

	/// <summary>
	/// Adds one turbo pickup toward set 2 goal A; no other set counts turbos.
	/// </summary>
	public void UpdateTurboCount()
	{
		if (MissionSet_Current == 2 && MissionSet[2].MissionCompleted_A == false)
		{
			int _TurboCount = PlayerPrefs.GetInt(MissionSet[2].SaveName_A, 0);
			_TurboCount += 1;
			PlayerPrefs.SetInt(MissionSet[2].SaveName_A, _TurboCount);
		}
	}

	/// <summary>
	/// Adds one barrier jump toward set 7 goal A or set 14 goal B.
	/// </summary>
	public void UpdateBarrierJumpCount()
	{
		if (MissionSet_Current == 7 && MissionSet[7].MissionCompleted_A == false)
		{
			int _BarrierJumpCount = PlayerPrefs.GetInt(MissionSet[7].SaveName_A, 0);
			_BarrierJumpCount += 1;
			PlayerPrefs.SetInt(MissionSet[7].SaveName_A, _BarrierJumpCount);
		}
		if (MissionSet_Current == 14 && MissionSet[14].MissionCompleted_B == false)
		{
			int _BarrierJumpCount = PlayerPrefs.GetInt(MissionSet[14].SaveName_B, 0);
			_BarrierJumpCount += 1;
			PlayerPrefs.SetInt(MissionSet[14].SaveName_B, _BarrierJumpCount);
		}
	}

	/// <summary>
	/// Adds one slide under a barrier toward set 8 goal B.
	/// </summary>
	public void UpdateBarrierRollCount()
	{
		if (MissionSet_Current == 8 && MissionSet[8].MissionCompleted_B == false)
		{
			int _BarrierRollCount = PlayerPrefs.GetInt(MissionSet[8].SaveName_B);
			_BarrierRollCount += 1;
			PlayerPrefs.SetInt(MissionSet[8].SaveName_B, _BarrierRollCount);
		}
	}
#endregion Update Mission Triggers

	/// <summary>
	/// Called every frame from UpdateMissionStatus while a set is open. While set 18 goal A is open
	/// and the player is in the middle lane, it accumulates time and writes the whole seconds to
	/// that goal's counter.
	/// </summary>
	void UpdateStayInLane()
	{
		if (MissionSet_Current == 18 && MissionSet[18].MissionCompleted_A == false)
		{
			if (Player_Controller.Instance.CurrentLane == Player_Controller.LanePosition.Lane_Middle)
			{
				IsPlayer_LaneCentre = true;

				int _LaneSeconds = PlayerPrefs.GetInt(MissionSet[18].SaveName_A, 0);
				TimeVal += Time.deltaTime;
				// Truncation toward zero: 2.7 seconds in the lane writes 2.
				_LaneSeconds = (int)TimeVal;

				PlayerPrefs.SetInt(MissionSet[18].SaveName_A, _LaneSeconds);
			}
			else
			{
				// Zeroes the timer and the counter only on the first frame outside the middle
				// lane. Slides counted by UpdateRollCount after that stay in the key until the
				// next middle-lane frame overwrites it.
				if (IsPlayer_LaneCentre == true)
				{
					TimeVal = 0.0f;
					PlayerPrefs.SetInt(MissionSet[18].SaveName_A, 0);
					IsPlayer_LaneCentre = false;
				}
			}
		}
	}

	/// <summary>
	/// Fills a mission panel whose children are found by exact name. It refreshes PassMissionName
	/// first, then writes each goal's label and toggles its progress and done sprites. Once every
	/// set is complete, it hides the rows and the title and shows the congratulations label
	/// instead.
	/// </summary>
	public void UpdateMissionValues(Transform missionSetParent)
	{
		if (missionSetParent == null)
		{
			Debug.Log("UpdateMissionValues - missionSetParent is NULL");
			return;
		}
		// Must run before the labels are written, since they read the PassMissionName fields it
		// rebuilds.
		UpdateMissionRemainingValues();

        Transform M_1 = missionSetParent.FindChild("Mission_01");
		Transform M_2 = missionSetParent.FindChild("Mission_02");
		Transform M_3 = missionSetParent.FindChild("Mission_03");
        Transform Next_Level = missionSetParent.FindChild("LBL_NxtScoreLevel");
        Transform Congrats = missionSetParent.FindChild("LBL_Congrats");

        // The suffix is the next multiplier: set 0 shows "Missions to Level up - x2", matching the
        // index plus two.
        string TitleString = "Missions to Level up - x";

		if (MissionSet_Current < MissionSet.Length)
		{
			M_1.FindChild("Mission_Label").GetComponent<dfLabel>().Text = MissionSet[MissionSet_Current].PassMissionName_A;
			M_2.FindChild("Mission_Label").GetComponent<dfLabel>().Text = MissionSet[MissionSet_Current].PassMissionName_B;
			M_3.FindChild("Mission_Label").GetComponent<dfLabel>().Text = MissionSet[MissionSet_Current].PassMissionName_C;

			// The progress sprite and the done sprite are always opposites, keyed on the same
			// completion flag.
			M_1.FindChild("Mission_PG").GetComponent<dfSprite>().IsVisible = !MissionSet[MissionSet_Current].MissionCompleted_A;
			M_1.FindChild("Misson_OK").GetComponent<dfSprite>().IsVisible = MissionSet[MissionSet_Current].MissionCompleted_A;

			M_2.FindChild("Mission_PG").GetComponent<dfSprite>().IsVisible = !MissionSet[MissionSet_Current].MissionCompleted_B;
			M_2.FindChild("Misson_OK").GetComponent<dfSprite>().IsVisible = MissionSet[MissionSet_Current].MissionCompleted_B;

			M_3.FindChild("Mission_PG").GetComponent<dfSprite>().IsVisible = !MissionSet[MissionSet_Current].MissionCompleted_C;
			M_3.FindChild("Misson_OK").GetComponent<dfSprite>().IsVisible = MissionSet[MissionSet_Current].MissionCompleted_C;
			// Index 19 is the last set, so it shows a fixed title instead of a next multiplier.
			if (MissionSet_Current == 19)
			{
				Next_Level.GetComponent<dfLabel>().Text = "FINAL MISSION SET";
			}
			else
			{
				Next_Level.GetComponent<dfLabel>().Text = TitleString + (MissionSet_Current + 2);
			}
			Congrats.GetComponent<dfLabel>().IsEnabled = false;
			Congrats.GetComponent<dfLabel>().IsVisible = false;
		}
		else
		{
			// Past the last set: all three goal rows and the title are disabled and hidden.
			M_1.GetComponent<dfPanel>().IsEnabled = false;
			M_1.GetComponent<dfPanel>().IsVisible = false;

			M_2.GetComponent<dfPanel>().IsEnabled = false;
			M_2.GetComponent<dfPanel>().IsVisible = false;

			M_3.GetComponent<dfPanel>().IsEnabled = false;
			M_3.GetComponent<dfPanel>().IsVisible = false;

			Next_Level.GetComponent<dfLabel>().IsEnabled = false;
			Next_Level.GetComponent<dfLabel>().IsVisible = false;

			Congrats.GetComponent<dfLabel>().IsEnabled = true;
			Congrats.GetComponent<dfLabel>().IsVisible = true;
		}
	}

	/// <summary>
	/// Returns false for every set and goal state.
	/// </summary>
	public bool isMagnetPowerUpNeededForCurrentMission()
	{
        return false;
	}

    public bool isShieldPowerUpNeededForCurrentMission()
    {
        return false;
    }

    public bool isTurboPowerUpNeededForCurrentMission()
    {
        return false;
    }

	/// <summary>
	/// Goal 0 maps to A, 1 to B, and any other value to C. It indexes the current set directly, so
	/// MissionSet_Current must be below MissionSet.Length.
	/// </summary>
	public bool GetMissionStatus(int goalIndex)
	{
		if (goalIndex == 0)
		{
			return MissionSet[MissionSet_Current].MissionCompleted_A;
		}

		if (goalIndex == 1)
		{
			return MissionSet[MissionSet_Current].MissionCompleted_B;
		}

		return MissionSet[MissionSet_Current].MissionCompleted_C;
	}

	/// <summary>
	/// Same mapping as GetMissionStatus, returning the plain mission name.
	/// </summary>
	public string GetMissionName(int goalIndex)
	{
		if (goalIndex == 0)
		{
			return MissionSet[MissionSet_Current].MissionName_A;
		}

		if (goalIndex == 1)
		{
			return MissionSet[MissionSet_Current].MissionName_B;
		}

		return MissionSet[MissionSet_Current].MissionName_C;
	}

	/// <summary>
	/// Names containing "one run" come back unchanged; others gain the remaining count and a full
	/// stop. For example, set 1 goal A with 12 saved jumps gives "Jump 50 times in total. 38
	/// remaining." Names worded "single run" do not match, so they get a count.
	/// </summary>
	public string GetMissionRemainingStatus(int goalIndex)
	{
		if (goalIndex == 0)
		{
			if (MissionSet[MissionSet_Current].MissionName_A.Contains("one run"))
			{
				return MissionSet[MissionSet_Current].MissionName_A;
			}
			return MissionSet[MissionSet_Current].MissionName_A + " " + (MissionSet[MissionSet_Current].MissionValue_A -
				PlayerPrefs.GetInt(MissionSet[MissionSet_Current].SaveName_A, 0)) + " remaining.";
		}

		if (goalIndex == 1)
		{
			if (MissionSet[MissionSet_Current].MissionName_B.Contains("one run"))
			{
				return MissionSet[MissionSet_Current].MissionName_B;
			}
			return MissionSet[MissionSet_Current].MissionName_B + " " + (MissionSet[MissionSet_Current].MissionValue_B -
				PlayerPrefs.GetInt(MissionSet[MissionSet_Current].SaveName_B, 0)) + " remaining.";
		}

		if (MissionSet[MissionSet_Current].MissionName_C.Contains("one run"))
		{
			return MissionSet[MissionSet_Current].MissionName_C;
		}
		return MissionSet[MissionSet_Current].MissionName_C + " " + (MissionSet[MissionSet_Current].MissionValue_C -
			PlayerPrefs.GetInt(MissionSet[MissionSet_Current].SaveName_C, 0)) + " remaining.";
	}

	void CheckForScoreLevelUp()
	{
        // A goal counts as done if its flag is set or its saved mark is above zero. This picks up
        // a mark that SkipCurrentMission has just written but no reload has loaded yet.
        if (MissionSet[MissionSet_Current].MissionCompleted_A == true || PlayerPrefs.GetInt(MissionSet[MissionSet_Current].MCString_A, 0) > 0)
		{
            if (MissionSet[MissionSet_Current].MissionCompleted_B == true || PlayerPrefs.GetInt(MissionSet[MissionSet_Current].MCString_B, 0) > 0)
			{
                if (MissionSet[MissionSet_Current].MissionCompleted_C == true || PlayerPrefs.GetInt(MissionSet[MissionSet_Current].MCString_C, 0) > 0)
				{
                    // Missions successfully completed
                    PluginManager.Instance.HideTopBannerAd();
                    // Shows the multiplier the player reaches: completing set 4 shows "Score Level
                    // Up - 6x Missions Complete", and after the reload UpdateMissionStatus sets
                    // the multiplier to 6.
                    ShowOrHidePopUp(PopUpState.Show, "Score Level Up - " + (MissionSet_Current + 2) + "x Missions Complete");
					SoundManager.Instance.Play_PowerUpSound();
				}
			}
		}
	}

	/// /// SKIP MISSION /// ///
	public void SkipCurrentMission(int goalIndex)
	{
		// Consider the missions as completed w/o satisfying conditions
		switch (goalIndex)
		{
			// Goal 1 marks B, goal 2 marks C, and any other value marks A. Only the saved mark is
			// written; the flag is filled in by the reload below.
			case 1: PlayerPrefs.SetInt(MissionSet[MissionSet_Current].MCString_B, 1); break;
			case 2: PlayerPrefs.SetInt(MissionSet[MissionSet_Current].MCString_C, 1); break;
			default: PlayerPrefs.SetInt(MissionSet[MissionSet_Current].MCString_A, 1); break;
		}

		// Runs before the reload so MissionSet_Current still names the set being finished. The
		// reload then advances it, reports any achievement and also zeroes the per-run counters.
		CheckForScoreLevelUp();
		// do the remaining things to progress multiplier level
		ReloadMissionSets();
	}

	public int NextMissionSkipCoinCount(int goalIndex)
	{
		// The base price rises by 200 per set index from 1500. Goal 1 costs 300 more and goal 2
		// costs 500 more. For example, set 5, goal 2 costs 2500 + 500 = 3000.
		int _CoinsExpected = 1500 + MissionSet_Current * 200;

		// The cap first applies at set 15, where 1500 + 3000 = 4500 is cut to 4400; so the dearest
		// skip is 4900.
		if (_CoinsExpected > 4400) 
		{
			_CoinsExpected = 4400;
		}

		//Setting the sub missions based on factor
		if (goalIndex == 1)
		{
			_CoinsExpected += 300;
		}
		else if (goalIndex == 2)
		{
			_CoinsExpected += 500;
		}

		return _CoinsExpected;
	}

#region Mission Data

	//For Single Score Missions
	float Float_M03_SS;
	float Float_M09_SS;
	float Float_M16_SS;

	//For Total Score Missions
	int M25_TotalScores;
	/// <summary>
	/// Accumulator for set 8's total score, seeded from the saved total when BL_M25_TS is false.
	/// </summary>
	float Float_M25_TS;
	/// <summary>
	/// Seed flag: false after ResetStuff, so the next score update reloads the saved total.
	/// </summary>
	bool BL_M25_TS;

	float Float_M29_SS;

	int M32_TotalScores;
	float Float_M32_TS;
	bool BL_M32_TS;

	float Float_M41_SS;

	int M48_TotalScoresWJ;
	float Float_M48_TSWJ;
	bool BL_M48_TSWJ;

	int M49_TotalScores;
	float Float_M49_TS;
	bool BL_M49_TS;

	int M53_TotalScoresWR;
	float Float_M53_TSWR;
	bool BL_M53_TSWR;

	int M59_TotalScoresWM;
	float Float_M59_TSWM;
	bool BL_M59_TSWM;

	/// <summary>
	/// Set 19 goal A's total and seed flag; ResetStuff does not touch these three fields.
	/// </summary>
	int M60_TotalScores;
	float Float_M60_TS;
	bool BL_M60_TS;

	/// <summary>
	/// Seconds accumulated in the middle lane for set 18 goal A; zeroed by UpdateStayInLane on
	/// leaving the lane.
	/// </summary>
	float TimeVal;

	/// <summary>
	/// Pop-up y heights, assigned in Start and used as the two ends of every slide.
	/// </summary>
	float Pos_PopUp_Visible;
	float Pos_PopUp_Hidden;
	/// <summary>
	/// Lerp factor for the current slide; ShowOrHidePopUp resets it to 0, and it grows past 1
	/// before the state changes.
	/// </summary>
	float PopUpTime;
	/// <summary>
	/// Time.time at the end of the Show slide; the pop-up starts hiding two seconds later.
	/// </summary>
	float PopUpStartTime;
	/// <summary>
	/// True only during the Idle hold; set when Show finishes and cleared when Hide begins.
	/// </summary>
	bool IsPopUpVisible;
#endregion Mission Data

}
