/*
 * Drives a free-coin popup. Enabling it shows the button panel, a click draws a random reward and
 * switches to the collect panel, and collecting hands the amount to whichever screen is showing.
 * StartTransition animates the four buttons into mirrored slots, capturing every position before
 * the coroutine moves them.
 */
using UnityEngine;
using System.Collections;

public class FreeCoinPopUp : MonoBehaviour 
{
	public GameObject PanelButton;
	public GameObject PanelCollect;
	public GameObject Btn_1;
	public GameObject Btn_2;
	public GameObject Btn_3;
	public GameObject Btn_4;
	public dfLabel Congrats_Label;
	
	private Vector3 Btn_1_Pos_Source;
	private Vector3 Btn_1_Pos_Destination;
	
	private Vector3 Btn_2_Pos_Source;
	private Vector3 Btn_2_Pos_Destination;
	
	private Vector3 Btn_3_Pos_Source;
	private Vector3 Btn_3_Pos_Destination;
	
	private Vector3 Btn_4_Pos_Source;
	private Vector3 Btn_4_Pos_Destination;
	private float TimeValue;
	private float TransitionDuration	= 1;
	/// <summary>
	/// Reward kept between the free-coin click and the collect click; it is 250 if collect runs
	/// first.
	/// </summary>
	private int rewardCoin = 250;
	
	void OnEnable()
	{
		PanelButton.SetActive(true);
		PanelCollect.SetActive(false);
	}
	
	public void StartTransition()
	{
		if (this.gameObject.activeInHierarchy) {
			
			// All sources and destinations are read before any move, so buttons 1 and 4 trade
			// places, as do buttons 2 and 3.
			Btn_1_Pos_Source = Btn_1.transform.position;
			Btn_1_Pos_Destination = Btn_4.transform.position;
			
			Btn_2_Pos_Source = Btn_2.transform.position;
			Btn_2_Pos_Destination = Btn_3.transform.position;
			
			Btn_3_Pos_Source = Btn_3.transform.position;
			Btn_3_Pos_Destination = Btn_2.transform.position;
			
			Btn_4_Pos_Source = Btn_4.transform.position;
			Btn_4_Pos_Destination = Btn_1.transform.position;
			
			// Started by name, so it can also be stopped by that name.
			StartCoroutine("MakeTransition");
		}
	}
	
	
	public void OnClick_FreeCoinButton()
	{
		SoundManager.Instance.Play_ButtonClickSound();
		// The int overload excludes the upper bound, giving 0..9. Value 9 falls to default, so
		// 250, 300 and 350 each have two chances in ten, and 200, 400, 450 and 500 one each.
		int randonVal = Random.Range(0,10);
		switch(randonVal)
		{
		case 0:
			rewardCoin = 200;
			break;
		case 1:
			rewardCoin = 250;
			break;
		case 2:
			rewardCoin = 300;
			break;
		case 3:
			rewardCoin = 350;
			break;
		case 4:
			rewardCoin = 400;
			break;
		case 5:
			rewardCoin = 450;
			break;
		case 6:
			rewardCoin = 500;
			break;
		case 7:
			rewardCoin = 300;
			break;
		case 8:
			rewardCoin = 350;
			break;
		default:
			rewardCoin = 250;
			break;
			
		}
		Congrats_Label.Text = "Congrats !!\n\nYou Earned "+rewardCoin+" Free Coins";
		PanelButton.SetActive(false);
		PanelCollect.SetActive(true);
		SoundManager.Instance.Play_UnLockSound();
	}
	
	public void OnClick_CollectButton()
	{
		SoundManager.Instance.Play_ButtonClickSound();
		UserPopUp.Instance.Hide_User_Dialog();
		// The game-over screen takes the reward when it is visible; otherwise the main menu does.
		if(GameOver_Controller.Instance.isGameOverVisible)
			GameOver_Controller.Instance.FreezeFreeCoinsButton(rewardCoin);
		else
			MainUI_Controller.Instance.FreezeFreeCoinsButton(rewardCoin);
	}
	
	IEnumerator MakeTransition()
	{
		TimeValue = 0;	
		while (TimeValue < 1)
		{
			// deltaTime is already scaled, and multiplying by timeScale again stops progress at
			// timeScale 0. With both at 1 and a 1 s duration, 60 fps completes in about 60 frames.
			TimeValue += Time.deltaTime * (Time.timeScale / TransitionDuration);
			
			// Lerp clamps its factor, so the last step past 1 still lands each button exactly on
			// its destination.
			Btn_1.transform.position = Vector3.Lerp(Btn_1_Pos_Source,Btn_1_Pos_Destination, TimeValue);
			Btn_2.transform.position = Vector3.Lerp(Btn_2_Pos_Source,Btn_2_Pos_Destination, TimeValue);
			Btn_3.transform.position = Vector3.Lerp(Btn_3_Pos_Source,Btn_3_Pos_Destination, TimeValue);
			Btn_4.transform.position = Vector3.Lerp(Btn_4_Pos_Source,Btn_4_Pos_Destination, TimeValue);
			
			yield return null;
			
		} //End While
	} //End Coroutine
}
