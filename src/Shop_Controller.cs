using UnityEngine;

/// <summary>
/// The shop menu, opened by MMCamera_Controller (TowardsShop). Coins live in GameManager's saved
/// total; the shop only reads and adds to it.
/// </summary>
public class Shop_Controller : MonoBehaviour
{
	public static Shop_Controller Instance;

	public GameObject MainObject;
	public bool IsShopVisible;

	void Awake ()
	{
		Instance = this;
	}

	void Start ()
	{
		ShowHide_ShopMenu(false);
	}

	public void ShowHide_ShopMenu (bool Show)
	{
		IsShopVisible = Show;
		MainObject.SetActive(Show);
		MainObject.GetComponent<dfPanel>().enabled = Show;
		MainObject.GetComponent<dfPanel>().IsEnabled = Show;
		MainObject.GetComponent<dfPanel>().IsVisible = Show;
	}

	/// <summary>
	/// Buy_Controller dims the shop to 0.6 while its dialog is open and sets 1.0 back.
	/// </summary>
	public void OpcacityChange (float value)
	{
		MainObject.GetComponent<dfPanel>().Opacity = value;
	}

	public int GetCoinCount ()
	{
		return GameManager.Instance.GetTotalCoins();
	}

	public void add_purchased_coins (int coins)
	{
		GameManager.Instance.SetCoinCount(GetCoinCount() + coins);
	}

	public void OnClick_BuyCoins ()
	{
		SoundManager.Instance.Play_ButtonClickSound();
		Buy_Controller.Instance.ShowHide_Buy_Coins(true, false);
	}

	public void OnClick_BackButton ()
	{
		SoundManager.Instance.Play_ButtonClickSound();
		ShowHide_ShopMenu(false);
		MMCamera_Controller.Instance.MoveToPoint(MMCamera_Controller.TargetCamPoint.TowardsCentre);
	}
}
