/*
 * Offers a second chance after a run ends: a popup either spends keys or plays a reward video,
 * with a 3-second countdown shown on three progress bars. InitiateRestartChance opens the popup
 * and starts the timer. LateUpdate counts down and, at zero, calls Reset(true) to start over.
 * NextKeyCount, the key cost, doubles with each continue and drops back to 1 only on start over.
 */
using UnityEngine;

public class RestartChance_Controller : MonoBehaviour 
{
	public static RestartChance_Controller Instance;

	public GameObject ContinueByKey;
	public GameObject ContinueByWatchingVideo;

	public Transform LabelTotalKey;
	public Transform LabelReqKey;
	public Transform LabelTotalKey_1;
	public Transform LabelReqKey_1;
	public Transform TimeOutBar_Key;
	public Transform TimeOutBar_Key_1;
	public Transform TimeOutBar_WatchVideo;

	/// <summary>
	/// From a cost of 1, the sequence runs 1, 2, 4, 8 keys per continue within a run.
	/// </summary>
	public int NextKeyCount = 1;
    private float MaxTimeOutValue = 3.0f;

	private int TotalKeyCount;
	private bool RestartChanceInitiated;
	private bool IsRestartMenuShown;
	private float TimeOutValue;
    private int VideoAdShownCount;

	private void Awake ()
	{	
		Instance = this;
	}

	private void Start ()
	{
		ShowHide_ContinueByKeyPopUp (false);		
		TimeOutValue = MaxTimeOutValue;
		TimeOutBar_Key.GetComponent<dfProgressBar> ().MaxValue = MaxTimeOutValue;
        TimeOutBar_Key_1.GetComponent<dfProgressBar>().MaxValue = MaxTimeOutValue;
        TimeOutBar_WatchVideo.GetComponent<dfProgressBar>().MaxValue = MaxTimeOutValue;
	}

	private void LateUpdate ()
	{	
		if(!IsRestartMenuShown)
		{
			return;
		}
		if(RestartChanceInitiated)
		{
			// The bars fall from 3 to 0 over three seconds of frames; the first frame that finds
			// the value at or below zero triggers start over.
			if(TimeOutValue>0)
			{
				TimeOutValue = TimeOutValue - Time.deltaTime;
				TimeOutBar_Key.GetComponent<dfProgressBar> ().Value = TimeOutValue;
                TimeOutBar_Key_1.GetComponent<dfProgressBar>().Value = TimeOutValue;
                TimeOutBar_WatchVideo.GetComponent<dfProgressBar>().Value = TimeOutValue;
			}
			else
			{
				RestartChanceInitiated = false;		
				Reset (true);
			}
		}
	}

	public void InitiateRestartChance ()
	{
		TimeOutValue = MaxTimeOutValue;
		TotalKeyCount = GameManager.Instance.GetTotalKeys ();
		GameManager.Instance.ShowHide_InGameUI (false);
		ShowHide_ContinueByKeyPopUp (true);
		LabelTotalKey.GetComponent<dfLabel> ().Text = TotalKeyCount.ToString ();
        LabelTotalKey_1.GetComponent<dfLabel>().Text = TotalKeyCount.ToString();
		LabelReqKey.GetComponent<dfLabel> ().Text = NextKeyCount.ToString ();
        LabelReqKey_1.GetComponent<dfLabel>().Text = NextKeyCount.ToString();
		RestartChanceInitiated = true;
	}

	public void ShowHide_ContinueByKeyPopUp (bool Show)
	{
		IsRestartMenuShown = Show;
        if(Show)
        {
            // The video option is offered only while the cost is 1 or 2 and a video is ready. Both
            // routes double the cost, so the third continue in a run (cost 4) always asks for
            // keys.
            if (NextKeyCount <= 2 && PluginManager.Instance.isVideoReady_ForContinueGame())
            {
                ContinueByKey.SetActive(!Show);
                ContinueByWatchingVideo.SetActive(Show);
                
                ContinueByWatchingVideo.GetComponent<dfPanel>().enabled = Show;
                ContinueByWatchingVideo.GetComponent<dfPanel>().IsEnabled = Show;
                ContinueByWatchingVideo.GetComponent<dfPanel>().IsVisible = Show;
            }
            else
            {
                ContinueByWatchingVideo.SetActive(!Show);
                ContinueByKey.SetActive(Show);
                
                ContinueByKey.GetComponent<dfPanel>().enabled = Show;
                ContinueByKey.GetComponent<dfPanel>().IsEnabled = Show;
                ContinueByKey.GetComponent<dfPanel>().IsVisible = Show;
            }
        }
        else
        {
            // Hiding deactivates both variants but leaves their dfPanel flags as they were last
            // set.
            ContinueByKey.SetActive(Show);
            ContinueByWatchingVideo.SetActive(Show);
        }
	}

    public void OnClick_WatchVideo_ToContinue()
    {
        VideoAdShownCount++;
        // The cost doubles here, when the button is clicked, rather than in
        // VideoWatchedSuccessfully_ContinueGame.
        NextKeyCount *= 2;
        SoundManager.Instance.Play_ButtonClickSound();
        PluginManager.Instance.ShowRewardVideo_ForContinueGame();
    }

    public void VideoWatchedSuccessfully_ContinueGame()
    {
        RestartChanceInitiated = false;
        ShowHide_ContinueByKeyPopUp(false);
        GameManager.Instance.ContinueGame_WithResumeTicks();
        Reset(false);
    }

	public void OnClick_Continue ()
	{
		// With too few keys the press does nothing, and the countdown keeps running.
		if(TotalKeyCount>=NextKeyCount)
		{
			SoundManager.Instance.Play_ButtonClickSound ();
			RestartChanceInitiated = false;
			ShowHide_ContinueByKeyPopUp (false);
			GameManager.Instance.ContinueReset ();
			Reset (false);
			// Example: 5 keys at a cost of 2 leaves 3 saved and sets the next cost to 4.
			TotalKeyCount = TotalKeyCount - NextKeyCount;
			GameManager.Instance.SetKeyCount (TotalKeyCount);
            NextKeyCount = NextKeyCount*2;
		}
	}

	/// <summary>
	/// Shared cleanup after every outcome: closes the popup and refills the timer. Only start over
	/// also resets the game, the music and the cost.
	/// </summary>
	private void Reset (bool IsStartOver)
	{
		RestartChanceInitiated = false;
		ShowHide_ContinueByKeyPopUp (false);
		if(IsStartOver)
		{
			GameManager.Instance.StartOverReset ();
			MusicManager.Instance.SetGameMusicInBG ();
		}
		TimeOutValue = MaxTimeOutValue;
		TimeOutBar_Key.GetComponent<dfProgressBar> ().MaxValue = MaxTimeOutValue;
        TimeOutBar_Key_1.GetComponent<dfProgressBar>().MaxValue = MaxTimeOutValue;
        TimeOutBar_WatchVideo.GetComponent<dfProgressBar>().MaxValue = MaxTimeOutValue;
		if(IsStartOver)
		{
            NextKeyCount = 1;
		}
	}
}
