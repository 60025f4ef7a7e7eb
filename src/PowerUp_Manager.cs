/*
 * Runs the timed power-ups of a run and their on-screen progress bars. A pickup sets its type's
 * flag, claims one of four bar slots, fills that bar to a duration based on the saved upgrade
 * level, and records the slot index. LateUpdate drains each active bar by frame time. At zero it
 * hides the bar, frees the slot and clears the flag. Shield and turbo also switch the player's
 * shield and the global time scale, and Start must build the slots before any pickup or reset.
 */
using UnityEngine;

public class PowerUp_Manager : MyLoader
{
	#region VARS
	public static PowerUp_Manager Instance;

    /// <summary>
    /// Public so other classes can read them; LateUpdate drains a bar only while its flag is set.
    /// </summary>
    public  bool MagnetActive       = false;
    public  bool DoubleXActive      = false;
    public  bool ShieldActive       = false;
    public  bool TurboActive        = false;

    public  dfAtlas Main2D;
    public  dfAtlas NewAtlas;

    /// <summary>
    /// The slot each power-up last claimed, so its timer reads and drains the right bar.
    /// </summary>
    int     MagnetPB_Index;
    int     DoubleXPB_Index;
    int     ShieldPB_Index;
    int     TurboPB_Index;

    public 	enum PowerUP_Type
	{
        PU_Magnet = 0,
        PU_DoubleX = 1,
        PU_Shield = 2,
        PU_Turbo = 3
    }
	
	/// <summary>
	/// Array elements are variables, so writes such as ProgressBars[i].Is_PB_Busy change the stored
	/// slot in place. A fresh slot is free and has type PU_Magnet, the enum's zero value.
	/// </summary>
	private struct ProgressBarData
	{
        public  Transform   PB_Transform;
		public	bool		Is_PB_Busy;
      	public  PowerUP_Type   PB_OccupiedType;
	}

	ProgressBarData[] ProgressBars;
    public Transform[] ProgressBarList;
	#endregion
	
	#region Monobehaviour_METHODS
    void Awake()
	{
		Instance = this;
    }

	void Start()
	{       
        CreateAndLoadProgressBars();
		IsLoaded = true;
	}
	#endregion

    #region INIT_METHODS
	void CreateAndLoadProgressBars()
	{
		// Expects ProgressBarList to hold at least four transforms, each with a dfProgressBar and
		// an Icon child for ActivateProgressbar.
		ProgressBars = new ProgressBarData[4];
        ProgressBars[0].PB_Transform = ProgressBarList[0];
        ProgressBars[1].PB_Transform = ProgressBarList[1];
        ProgressBars[2].PB_Transform = ProgressBarList[2];
        ProgressBars[3].PB_Transform = ProgressBarList[3];
	}
	#endregion	

	#region CALLED_OUTSIDE_METHODS
	public void Pickup_Magnet()
	{
        MagnetActive = true;
        // Picking up a second magnet while one runs returns the same slot, so the bar restarts at
        // full value instead of taking another slot.
        MagnetPB_Index = GetFreeOrOccupiedPB(PowerUP_Type.PU_Magnet);
        ActivateProgressbar(MagnetPB_Index, GetPowerUpMaxValue(PowerUP_Type.PU_Magnet), PowerUP_Type.PU_Magnet);
        ProgressBars[MagnetPB_Index].Is_PB_Busy = true;
        ProgressBars[MagnetPB_Index].PB_OccupiedType = PowerUP_Type.PU_Magnet;
	}

    public void Pickup_DoubleX()
    {
        DoubleXActive = true;
        DoubleXPB_Index = GetFreeOrOccupiedPB(PowerUP_Type.PU_DoubleX);
        ActivateProgressbar(DoubleXPB_Index, GetPowerUpMaxValue(PowerUP_Type.PU_DoubleX), PowerUP_Type.PU_DoubleX);
        ProgressBars[DoubleXPB_Index].Is_PB_Busy = true;
        ProgressBars[DoubleXPB_Index].PB_OccupiedType = PowerUP_Type.PU_DoubleX;
    }

    public void Pickup_Shield()
    {
        ShieldActive = true;
        // The player's shield turns on at once, and UpdateShieldTimer turns it off when the bar
        // empties.
        Player_Controller.Instance.ActivatePowerShield(ShieldActive);
        ShieldPB_Index = GetFreeOrOccupiedPB(PowerUP_Type.PU_Shield);
        ActivateProgressbar(ShieldPB_Index, GetPowerUpMaxValue(PowerUP_Type.PU_Shield), PowerUP_Type.PU_Shield);
        ProgressBars[ShieldPB_Index].Is_PB_Busy = true;
        ProgressBars[ShieldPB_Index].PB_OccupiedType = PowerUP_Type.PU_Shield;
    }

    public void Pickup_Turbo()
    {
        TurboActive = true;
        TurboPB_Index = GetFreeOrOccupiedPB(PowerUP_Type.PU_Turbo);
        ActivateProgressbar(TurboPB_Index, GetPowerUpMaxValue(PowerUP_Type.PU_Turbo), PowerUP_Type.PU_Turbo);
        ProgressBars[TurboPB_Index].Is_PB_Busy = true;
        ProgressBars[TurboPB_Index].PB_OccupiedType = PowerUP_Type.PU_Turbo;

        // Speeds the whole game up by 10 percent; UpdateTurboTimer and Reset_SO set the scale back
        // to 1.
        Time.timeScale = 1.1f;
    }
	#endregion

	#region UPDATE_METHODS
	/// <summary>
	/// Time.deltaTime is scaled, so under turbo every bar drains 10 percent faster in real time
	/// while matching game time.
	/// </summary>
	void LateUpdate()
	{
        if (MagnetActive)
            UpdateMagnetTimer();
        if (DoubleXActive)
            UpdateDoubleXTimer();
        if (ShieldActive)
            UpdateShieldTimer();
        if (TurboActive)
            UpdateTurboTimer();
    }
	#endregion

    #region INTERNAL_METHODS
	/// <summary>
	/// Updates the magnet based progress bar determining when 
	/// the progress bar will end
	/// </summary>   
    void UpdateMagnetTimer()
	{
        // The value counts down in seconds from the maximum set by ActivateProgressbar. It can dip
        // slightly below zero on its last frame, and the next frame sees a value that is not above
        // zero and closes the bar.
        if (ProgressBars[MagnetPB_Index].PB_Transform.GetComponent<dfProgressBar>().Value > 0)
        {
            ProgressBars[MagnetPB_Index].PB_Transform.GetComponent<dfProgressBar>().Value -= Time.deltaTime;
        }
        else
        {
            ProgressBars[MagnetPB_Index].PB_Transform.GetComponent<dfProgressBar>().IsEnabled = false;
            ProgressBars[MagnetPB_Index].PB_Transform.GetComponent<dfProgressBar>().IsVisible = false;
            ProgressBars[MagnetPB_Index].Is_PB_Busy = false;
            MagnetActive = false;
        }
	}

    void UpdateDoubleXTimer()
	{
        if (ProgressBars[DoubleXPB_Index].PB_Transform.GetComponent<dfProgressBar>().Value > 0)
        {
            ProgressBars[DoubleXPB_Index].PB_Transform.GetComponent<dfProgressBar>().Value -= Time.deltaTime;
        }
        else
        {
            ProgressBars[DoubleXPB_Index].PB_Transform.GetComponent<dfProgressBar>().IsEnabled = false;
            ProgressBars[DoubleXPB_Index].PB_Transform.GetComponent<dfProgressBar>().IsVisible = false;
            ProgressBars[DoubleXPB_Index].Is_PB_Busy = false;
            DoubleXActive = false;
        }
    }

    void UpdateShieldTimer()
    {
        if (ProgressBars[ShieldPB_Index].PB_Transform.GetComponent<dfProgressBar>().Value > 0)
        {
            ProgressBars[ShieldPB_Index].PB_Transform.GetComponent<dfProgressBar>().Value -= Time.deltaTime;
        }
        else
        {
            ProgressBars[ShieldPB_Index].PB_Transform.GetComponent<dfProgressBar>().IsEnabled = false;
            ProgressBars[ShieldPB_Index].PB_Transform.GetComponent<dfProgressBar>().IsVisible = false;
            ProgressBars[ShieldPB_Index].Is_PB_Busy = false;
            ShieldActive = false;
            Player_Controller.Instance.ActivatePowerShield(ShieldActive);
        }
    }

    void UpdateTurboTimer()
    {
        if(ProgressBars[TurboPB_Index].PB_Transform.GetComponent<dfProgressBar>().Value > 0)
        {
            ProgressBars[TurboPB_Index].PB_Transform.GetComponent<dfProgressBar>().Value -= Time.deltaTime;
        }
        else
        {
            // Restores normal speed before freeing the slot, so the faster clock ends together
            // with turbo.
            Time.timeScale = 1;
            ProgressBars[TurboPB_Index].PB_Transform.GetComponent<dfProgressBar>().IsEnabled = false;
            ProgressBars[TurboPB_Index].PB_Transform.GetComponent<dfProgressBar>().IsVisible = false;
            ProgressBars[TurboPB_Index].Is_PB_Busy = false;
            TurboActive = false;
        }
    }

    /// <summary>
    /// Sets the value equal to the maximum, so a refreshed bar restarts its whole duration. The
    /// icon comes from Main2D for magnet, double and shield, and from NewAtlas for turbo.
    /// </summary>
    void ActivateProgressbar(int PBIndex, float MaxValue, PowerUP_Type Type)
	{
        ProgressBars[PBIndex].PB_Transform.GetComponent<dfProgressBar>().IsEnabled = true;
        ProgressBars[PBIndex].PB_Transform.GetComponent<dfProgressBar>().IsVisible = true;
        ProgressBars[PBIndex].PB_Transform.GetComponent<dfProgressBar>().MaxValue = MaxValue;
        ProgressBars[PBIndex].PB_Transform.GetComponent<dfProgressBar>().Value = MaxValue;
        switch (Type)
        {
            case PowerUP_Type.PU_Magnet:
                ProgressBars[PBIndex].PB_Transform.FindChild("Icon").GetComponent<dfSprite>().Atlas = Main2D;
                ProgressBars[PBIndex].PB_Transform.FindChild("Icon").GetComponent<dfSprite>().SpriteName = "Icon_Magnet";
                break;
            case PowerUP_Type.PU_DoubleX:
                ProgressBars[PBIndex].PB_Transform.FindChild("Icon").GetComponent<dfSprite>().Atlas = Main2D;
                ProgressBars[PBIndex].PB_Transform.FindChild("Icon").GetComponent<dfSprite>().SpriteName = "Icon_Star";
                break;
            case PowerUP_Type.PU_Shield:
                ProgressBars[PBIndex].PB_Transform.FindChild("Icon").GetComponent<dfSprite>().Atlas = Main2D;
                ProgressBars[PBIndex].PB_Transform.FindChild("Icon").GetComponent<dfSprite>().SpriteName = "Icon_Shield";
                break;
            case PowerUP_Type.PU_Turbo:
                ProgressBars[PBIndex].PB_Transform.FindChild("Icon").GetComponent<dfSprite>().Atlas = NewAtlas;
                ProgressBars[PBIndex].PB_Transform.FindChild("Icon").GetComponent<dfSprite>().SpriteName = "Icon_Turbo";
                break;
        }
	}

	// Checks for an active progress bar of the same type or a free progress bar
	int GetFreeOrOccupiedPB(PowerUP_Type Type)
	{
		// First looks for a busy slot already showing this type, then for the first free slot,
		// checking in slot order each time. If neither exists, the default 0 is returned.
		int toBarIndex = 0;
		if(ProgressBars[0].Is_PB_Busy && ProgressBars[0].PB_OccupiedType == Type)
		{
			toBarIndex = 0;
		}
		else if(ProgressBars[1].Is_PB_Busy && ProgressBars[1].PB_OccupiedType == Type)
		{
			toBarIndex = 1;
		}
        else if (ProgressBars[2].Is_PB_Busy && ProgressBars[2].PB_OccupiedType == Type)
        {
            toBarIndex = 2;
        }
        else if (ProgressBars[3].Is_PB_Busy && ProgressBars[3].PB_OccupiedType == Type)
        {
            toBarIndex = 3;
        }
        else if (!ProgressBars[0].Is_PB_Busy)
		{
			toBarIndex = 0;
		}
		else if(!ProgressBars[1].Is_PB_Busy)
		{
			toBarIndex = 1;
		}
        else if (!ProgressBars[2].Is_PB_Busy)
        {
            toBarIndex = 2;
        }
        else if (!ProgressBars[3].Is_PB_Busy)
        {
            toBarIndex = 3;
        }
		return toBarIndex;
	}

    int GetPowerUpMaxValue(PowerUP_Type Type)
    {
        int PBMaxValue = 10;
        int PULevel = 0;

        switch(Type)
        {
            case PowerUP_Type.PU_Magnet:
                // Each type has its own saved level key, and a missing key reads as level 0.
                PULevel = PlayerPrefs.GetInt("PU_MagnetLevel", 0);
                break;

            case PowerUP_Type.PU_DoubleX:
                PULevel = PlayerPrefs.GetInt("PU_DoubleXLevel", 0);
                break;

            case PowerUP_Type.PU_Shield:
                PULevel = PlayerPrefs.GetInt("PU_ShieldLevel", 0);
                break;

            case PowerUP_Type.PU_Turbo:
                PULevel = PlayerPrefs.GetInt("PU_TurboLevel", 0);
                break;
        }

        // Each level adds 2 to a base of 10: level 3 gives 16 and level 5 gives 20. Levels outside
        // 0 to 5 keep the starting 10.
        if (PULevel == 0)
            PBMaxValue = 10;
        else if (PULevel == 1)
            PBMaxValue = 12;
        else if (PULevel == 2)
            PBMaxValue = 14;
        else if (PULevel == 3)
            PBMaxValue = 16;
        else if (PULevel == 4)
            PBMaxValue = 18;
        else if (PULevel == 5)
            PBMaxValue = 20;

        return PBMaxValue;
    }
	#endregion

	/// <summary>
	/// Shuts every power-up down regardless of its timer: normal time scale, all flags false,
	/// player shield off, and all four bars hidden and freed.
	/// </summary>
	public void Reset_SO()
	{
        Time.timeScale = 1;
        MagnetActive = false;
        ShieldActive = false;
        DoubleXActive = false;
        TurboActive = false;

        Player_Controller.Instance.ActivatePowerShield(ShieldActive);
        // The saved slot indices are left as they are; the next pickup of each type sets its index
        // again.
        for (int i = 0; i < ProgressBars.Length; i++)
        {
            ProgressBars[i].PB_Transform.GetComponent<dfProgressBar>().IsEnabled = false;
            ProgressBars[i].PB_Transform.GetComponent<dfProgressBar>().IsVisible = false;
            ProgressBars[i].Is_PB_Busy = false;
        }
    }
}
