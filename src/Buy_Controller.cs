/*
 * Runs the coin-purchase popup. ShowHide_Buy_Coins shows or hides the panel and sets its message,
 * dimming the shop through Shop_Controller while it is open. A buy button locks the panel's input
 * and hands the purchase to PluginManager. One of the callback methods then unlocks the panel,
 * adds coins where the purchase succeeded, and closes the popup. The packs add 10000, 35000 and
 * 75000 coins, and a video reward adds the amount passed in.
 */
using UnityEngine;

public class Buy_Controller : MonoBehaviour {

	/// <summary>
	/// Not referenced.
	/// </summary>
	const string text = "Not enough coins";
	public static Buy_Controller Instance;
	public GameObject MainObject;
	public bool IsBuyCoinsVisible;
	public dfButton button_FreeCoins;

	// Use this for initialization
	void Awake () {
		Instance = this;
	}
	
	void Start () {
		ShowHide_Buy_Coins(false,false);
	}

	public void ShowHide_Buy_Coins(bool Show, bool notEnoughCoins)
	{
		IsBuyCoinsVisible=Show;
		
		if(Show)
		{
			// Shop opacity drops to 0.6 while the popup is open, and the hide branch sets it back
			// to 1.0.
			Shop_Controller.Instance.OpcacityChange(0.6f);
			Transform TextObject=MainObject.transform.FindChild("Lbl_Desc");
			if(notEnoughCoins)
			{
				TextObject.gameObject.GetComponent<dfLabel>().Text="Not enough coins, Buy some";
			}
			else
			{
				TextObject.gameObject.GetComponent<dfLabel>().Text="Online Store - Purchase Coins";
			}
		}
		else
		{
			Shop_Controller.Instance.OpcacityChange(1.0f);
		}
		// The GameObject and the dfPanel's enabled, IsEnabled and IsVisible flags all follow Show
		// together.
		MainObject.SetActive(Show);
		MainObject.GetComponent<dfPanel>().enabled = Show;
		MainObject.GetComponent<dfPanel>().IsEnabled = Show;
		MainObject.GetComponent<dfPanel>().IsVisible = Show;
	}
	
	public void OnClick_Cancel()
	{
		ShowHide_Buy_Coins(false,false);
	}
	
	public void OnClikc_FreeCoins()
	{
		SoundManager.Instance.Play_ButtonClickSound();
		PluginManager.Instance.ShowRewardVideo_ForFreeCoins();
	}
	
	public void OnClick_Buy_1()
	{
		// With more than 160000 coins the tap does nothing, and the panel stays enabled.
		if(Shop_Controller.Instance.GetCoinCount()>160000)
		{
			return;
		}
		// Input stays locked until a success or error callback sets IsEnabled back to true.
		MainObject.gameObject.GetComponent<dfPanel>().IsEnabled=false;
		PluginManager.Instance.buy_coins_1();
	}
	
	public void OnClick_Buy_2()
	{
		if(Shop_Controller.Instance.GetCoinCount()>160000)
		{
			return;
		}
		MainObject.gameObject.GetComponent<dfPanel>().IsEnabled=false;
		PluginManager.Instance.buy_coins_2();
	}
	
	public void OnClick_Buy_3()
	{
		if(Shop_Controller.Instance.GetCoinCount()>160000)
		{
			return;
		}
		MainObject.gameObject.GetComponent<dfPanel>().IsEnabled=false;
		PluginManager.Instance.buy_coins_3();
	}

    public void AddVideoRewardCoins(int reward)
    {

        Debug.Log("Purchase_Buy_Coins_1_Successfull");
        Shop_Controller.Instance.add_purchased_coins(reward);
        MainObject.gameObject.GetComponent<dfPanel>().IsEnabled = true;
        ShowHide_Buy_Coins(false, false);
    }
	public void Purchase_Buy_Coins_1_Successfull()
	{
		
		Debug.Log("Purchase_Buy_Coins_1_Successfull");
		Shop_Controller.Instance.add_purchased_coins(10000);
		MainObject.gameObject.GetComponent<dfPanel>().IsEnabled=true;
		ShowHide_Buy_Coins(false,false);
	}
	
	public void Purchase_Buy_Coins_2_Successfull()
	{
		Debug.Log("Purchase_Buy_Coins_2_Successfull");
		Shop_Controller.Instance.add_purchased_coins(35000);
		MainObject.gameObject.GetComponent<dfPanel>().IsEnabled=true;
		ShowHide_Buy_Coins(false,false);
	}
	
	public void Purchase_Buy_Coins_3_Successfull()
	{
		Debug.Log("Purchase_Buy_Coins_3_Successfull");
		Shop_Controller.Instance.add_purchased_coins(75000);
		MainObject.gameObject.GetComponent<dfPanel>().IsEnabled=true;
		ShowHide_Buy_Coins(false,false);
	}
	
	/// <summary>
	/// A failed purchase unlocks and closes the panel without adding coins.
	/// </summary>
	public void Purchase_Buy_Coins_Error()
	{
		Debug.Log("Purchase_Buy_Coins_Error");
		MainObject.gameObject.GetComponent<dfPanel>().IsEnabled=true;
		ShowHide_Buy_Coins(false,false);
	}
}
