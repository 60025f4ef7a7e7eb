/*
 * Singleton panel shown when the player lacks coins. ShowHide_No_Coins toggles both the GameObject
 * and its dfPanel state, and Start hides the panel.
 */
using UnityEngine;

public class No_Coins_Controller : MonoBehaviour 
{	
	// Singleton implementation
	public static No_Coins_Controller Instance;

	public GameObject MainObject;
	public GameObject button_FreeCoins;
	public bool IsNoCoinsVisible;

	private void Awake ()
	{	
		Instance = this;
	}

	private void Start ()
	{
		ShowHide_No_Coins (false);
	}

	public void ShowHide_No_Coins (bool Show)
	{	
		IsNoCoinsVisible = Show;

		// Showing the panel always hides the free-coins button; hiding leaves the button as it is.
		if(Show && button_FreeCoins)
		{
			button_FreeCoins.SetActive(false);
		}
		MainObject.SetActive (Show);
		MainObject.GetComponent<dfPanel>().enabled = Show;
        MainObject.GetComponent<dfPanel>().IsEnabled = Show;
        MainObject.GetComponent<dfPanel>().IsVisible = Show;

		
	}

	public void OnClick_Cancel()
	{
		SoundManager.Instance.Play_ButtonClickSound ();
		ShowHide_No_Coins (false);
	}

    public void OnClikc_FreeCoins()
    {
        SoundManager.Instance.Play_ButtonClickSound();
        // Only starts the reward video; the panel stays open.
        PluginManager.Instance.ShowRewardVideo_ForFreeCoins();
    }

    
}
