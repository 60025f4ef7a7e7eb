/*
 * Manages a list of popup dialogs that callers open by index; Hide_User_Dialog can close only the
 * one shown last. Every click handler plays the button sound and closes the active dialog. Most
 * also hand the action to PluginManager, MainUI_Controller or GameManager. QCD_Controller reads
 * IsUPUVisible on Escape, and the flag stays false for the dialog at index 7.
 */
using UnityEngine;

public class UserPopUp : MonoBehaviour 
{
	public static UserPopUp Instance;
	public System.Collections.Generic.List<GameObject> UserDialog_List;
	public bool IsUPUVisible;

	private GameObject ActiveDialog;
	private static string KEY_POPUP_INDEX = "KEY_UPU_POPUP_INDEX";

	private void Awake ()
	{
		Instance = this;
	}

	private void Start ()
    {
		foreach (GameObject dialog in UserDialog_List) 
		{
            dialog.SetActive(false);
            dialog.GetComponent<dfPanel>().IsEnabled = false;
            dialog.GetComponent<dfPanel>().IsVisible = false;
		}
	}

    public void Show_User_Dialog(bool Show, int index)
    {
        // An index at or past the end of the list is ignored without changing any state.
        if (index >= UserDialog_List.Count)
        {
            return;
        }
        IsUPUVisible = Show;
        // Showing a dialog doesn't hide one opened earlier, and hiding through this method doesn't
        // clear ActiveDialog.
        UserDialog_List[index].SetActive(Show);
        UserDialog_List[index].GetComponent<dfPanel>().IsEnabled = Show;
        UserDialog_List[index].GetComponent<dfPanel>().IsVisible = Show;
        if (Show)
        {
            // Dialog 1 also starts its FreeCoinPopUp transition each time it opens.
            if (index == 1)
            {
                UserDialog_List[index].GetComponent<FreeCoinPopUp>().StartTransition();
            }
            ActiveDialog = UserDialog_List[index];
            // Dialog 7 is shown but flagged as not visible, so Escape in QCD_Controller skips it
            // and falls through to the other screens.
            if (index == 7)
            {
                IsUPUVisible = false;
            }
        }
    }

	public void Hide_User_Dialog ()
	{
		IsUPUVisible = false;
        // ActiveDialog stays set after hiding, so a second call just reapplies the hidden state to
        // the same dialog.
        if (ActiveDialog != null)
        {
            ActiveDialog.SetActive(false);
            ActiveDialog.GetComponent<dfPanel>().IsEnabled = false;
            ActiveDialog.GetComponent<dfPanel>().IsVisible = false;
        }
	}

    public void OnClick_Cancel_PromoAd()
    {
        SoundManager.Instance.Play_ButtonClickSound();
        Hide_User_Dialog();
        PluginManager.Instance.ShowFullScreenAd();
    }

    public void OnClick_CancelDialog()
    {
        SoundManager.Instance.Play_ButtonClickSound();
        Hide_User_Dialog();
    }

    public void OnClick_NoThanks()
    {
        SoundManager.Instance.Play_ButtonClickSound();
        Hide_User_Dialog();
    }

    public void OnClick_RateGame()
    {
        SoundManager.Instance.Play_ButtonClickSound();
        PluginManager.Instance.RateApp();
        MainUI_Controller.Instance.User_ClickedOnRating();
        Hide_User_Dialog();
    }

    public void OnClick_ShareGameOnFB()
    {
        SoundManager.Instance.Play_ButtonClickSound();
        PluginManager.Instance.CallFBShare();

        Hide_User_Dialog();

        // The unlock runs after a fixed 10-second delay via Invoke, whatever the outcome of the
        // share.
        Invoke("InvokeMeLater", 10);
    }

    void InvokeMeLater()
    {
        MainUI_Controller.Instance.UnlockLisaForFree();
    }

    public void OnClick_ShareHighScoreOnFB()
    {
        SoundManager.Instance.Play_ButtonClickSound();
        int highScore = GameManager.Instance.GetMaxScore();
        PluginManager.Instance.shareMyScoreOnFB(highScore);
        Hide_User_Dialog();
    }

    public void OnClick_ShareGame()
    {
        SoundManager.Instance.Play_ButtonClickSound();
        PluginManager.Instance.shareGame();
        Hide_User_Dialog();
    }

    public void OnClick_WatchRewardVideo_For_Coins()
    {
        SoundManager.Instance.Play_ButtonClickSound();
        PluginManager.Instance.ShowRewardVideo_ForFreeCoins();
        Hide_User_Dialog();
    }

    public void OnClick_Cancel_RequestDialog()
    {
        SoundManager.Instance.Play_ButtonClickSound();

        Hide_User_Dialog();
    }

    public void OnClick_CollectFreeCoins()
    {
        SoundManager.Instance.Play_ButtonClickSound();
        Hide_User_Dialog();
        MainUI_Controller.Instance.FreezeFreeCoinsButton(500);
    }

    public void OnClick_RewardHealthKitsButton()
    {
        SoundManager.Instance.Play_ButtonClickSound();
        Hide_User_Dialog();
        int KeyCount = GameManager.Instance.GetTotalKeys();
		// Grants two keys directly, then refreshes the game-over key label so the new total shows.
		KeyCount = KeyCount + 2;
		GameManager.Instance.SetKeyCount(KeyCount);
        AdPanelController.Instance.ShowBuildInPromo();
        GameOver_Controller.Instance.UpdateTotalKeys();
    }
}
