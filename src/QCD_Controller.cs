/*
 * Drives the exit dialog: Escape either closes an open popup or, on the main menu, opens one of
 * four "UI_QCD_n" variants. The chosen variant is kept in PlayerPrefs and advances when the player
 * rates, shares, quits or cancels often enough. Once both rating and sharing have been clicked,
 * variant 0 is always used. Start must run before ShowHide_QCD, since it fills QCD_Array.
 */
using UnityEngine;

public class QCD_Controller : MonoBehaviour 
{
	public bool IsQCDVisible;
	public static QCD_Controller Instance;

	private Transform[] QCD_Array;
	private int QCD_INDEX;
	private static string KEY_POPUP_INDEX = "KEY_QCD_POPUP_INDEX";
	private static string KEY_POPUP_CANCEL_COUNT = "KEY_POPUP_CANCEL_COUNT";
	private static string KEY_Rate_Game_Is_Clicked = "KEY_Rate_Game_Is_Clicked";
	private static string KEY_Share_Game_Clicked = "KEY_Share_Game_Clicked";
    private bool ExitAdShown;

	private void Awake ()
	{
		Instance = this;
	}

	private void Start ()
	{
		QCD_Array = new Transform[4];
		for (int i=0; i<QCD_Array.Length; i++) 
		{
			QCD_Array [i] = transform.FindChild ("UI_QCD_" + i);
			QCD_Array [i].gameObject.SetActive (false);
		}
		QCD_INDEX = 0;
	}

	private void LateUpdate ()
	{
		// The checks run in priority order, so only the first open screen in this chain reacts to
		// a single press.
		if(Input.GetKeyUp(KeyCode.Escape))
		{
			if(IsQCDVisible)
			{
				ShowHide_QCD (false);
			} 
			else if(UserPopUp.Instance.IsUPUVisible)
			{
				UserPopUp.Instance.Hide_User_Dialog ();
			}
			else if(MainUI_Controller.Instance.IsMainMenu)
			{
				if(!IsQCDVisible)
				{
					ShowHide_QCD (true);
				}
			}
			else if(Shop_Controller.Instance.IsShopVisible)
			{
				Shop_Controller.Instance.OnClick_BackButton ();
			}
			else if(GameOver_Controller.Instance.isGameOverVisible)
			{
				GameOver_Controller.Instance.OnClick_GoHome ();
			}
		}
	}

	public void ShowHide_QCD (bool Show)
	{
		if(Show)
		{
            //display ad first
            if(!ExitAdShown)
            {
                // The full-screen ad plays only the first time the dialog is shown in this
                // component's lifetime.
                ExitAdShown = true;
                PluginManager.Instance.ShowFullScreenAd();
            }

            int rate_clicked = PlayerPrefs.GetInt(KEY_Rate_Game_Is_Clicked, 0);
            int share_clicked = PlayerPrefs.GetInt(KEY_Share_Game_Clicked, 0);
            // On the first launch neither branch runs, and the previous QCD_INDEX (initially 0) is
            // reused.
            if(rate_clicked >= 1 && share_clicked >= 1)
            {                
                QCD_INDEX = 0;
            }
            else if(GameManager.Instance.GameLaunches>1)
            {
                QCD_INDEX = PlayerPrefs.GetInt(KEY_POPUP_INDEX, 0);
                // MoveToNextIndex stores the index without bounds, so it is wrapped here: a stored
                // 4 shows variant 0 and saves 0.
                if(QCD_INDEX>=QCD_Array.Length)
                {
                    QCD_INDEX = 0;
                    PlayerPrefs.SetInt(KEY_POPUP_INDEX, QCD_INDEX);
                }
            }
		}
		IsQCDVisible = Show;
		// Hiding uses the same QCD_INDEX, so it closes the variant that was last shown.
		QCD_Array [QCD_INDEX].gameObject.SetActive (Show);
        QCD_Array[QCD_INDEX].gameObject.GetComponent<dfPanel>().IsEnabled = Show;
        QCD_Array[QCD_INDEX].gameObject.GetComponent<dfPanel>().IsVisible = Show;
	}

    public void MoveToNextIndex()
    {
        PlayerPrefs.SetInt(KEY_POPUP_INDEX, QCD_INDEX + 1);
        PlayerPrefs.SetInt(KEY_POPUP_CANCEL_COUNT, 0);
    }

    public void Cancel_Click_Count()
    {
        int count = PlayerPrefs.GetInt(KEY_POPUP_CANCEL_COUNT, 0);
        PlayerPrefs.SetInt(KEY_POPUP_CANCEL_COUNT, count + 1);
        // count holds the value before this press, so the index advances on the sixth No in a row.
        // Stored counts 0 to 4 just increment; at 5, MoveToNextIndex runs and resets the count to
        // 0.
        if (count >= 5)
        {
            MoveToNextIndex();
        }
    }

    public void OnClick_No()
    {
        SoundManager.Instance.Play_ButtonClickSound();
        ShowHide_QCD(false);
        Cancel_Click_Count();
    }

	public void OnClick_Yes()
	{
		SoundManager.Instance.Play_ButtonClickSound ();
		Application.Quit ();
        MoveToNextIndex();
	}

    public void OnClick_No_QuitGame()
    {
        SoundManager.Instance.Play_ButtonClickSound();
        Cancel_Click_Count();
        Application.Quit();
    }

	public void OnClick_RateGame()
	{
        SoundManager.Instance.Play_ButtonClickSound();
        PluginManager.Instance.RateApp();
        MoveToNextIndex();

        PlayerPrefs.SetInt(KEY_Rate_Game_Is_Clicked, 1);

	}

    public void OnClick_ShareGameOnFB()
    {
        SoundManager.Instance.Play_ButtonClickSound();
        PluginManager.Instance.shareGameOnFB();
        MoveToNextIndex();
        PlayerPrefs.SetInt(KEY_Share_Game_Clicked, 1);
    }

    public void OnClick_ShareGame()
    {
        SoundManager.Instance.Play_ButtonClickSound();

        PluginManager.Instance.shareGame();
		MoveToNextIndex();

        PlayerPrefs.SetInt(KEY_Share_Game_Clicked, 1);
    }
}
