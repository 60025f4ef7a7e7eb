/*
 * Shows one ad or promo button on the panel each time it is enabled. Reset hides the promo buttons
 * and both video buttons and lets GameOver_Controller decide whether a promo ad is due. It then
 * picks the first match in order: that promo flag, a health-kit video when the player holds one
 * key or fewer, a coin video, or else the rotating built-in promo, whose position persists in
 * PlayerPrefs.
 */
using UnityEngine;

public class AdPanelController : MonoBehaviour {

	public GameObject PromoButton_1;
	public GameObject PromoButton_2;
	public GameObject GrandpaButton_3;
	public GameObject VideoAd_ForHealthKitButton;
	public GameObject VideoAd_ForCoinsButton;
	public GameObject AppPromo;

	int index;
    string Key_Index="Key_Index_AdPanel";

	public static AdPanelController Instance;
	// Use this for initialization
	void Awake () 
	{
		Instance=this;
	}

    void OnEnable()
    {
        Reset();
    }
	public void Reset()
	{
        index = PlayerPrefs.GetInt(Key_Index, 0);
		PromoButton_1.SetActive(false);
		PromoButton_2.SetActive(false);
		GrandpaButton_3.SetActive(false);
		VideoAd_ForHealthKitButton.SetActive(false);
		VideoAd_ForCoinsButton.SetActive(false);

        if (GameOver_Controller.Instance != null)
        {
            GameOver_Controller.Instance.CheckForPromoAd();
        }

        int keys = GameManager.Instance.GetTotalKeys();
        if (GameOver_Controller.Instance != null && GameOver_Controller.Instance.ShowingPromoAd)
        {
            index = 0;
            PromoButton_1.SetActive(true);
        }
        else if (keys <= 1 && PluginManager.Instance.isVideoReady_ForFreeHealthKits())
        {
            VideoAd_ForHealthKitButton.SetActive(true);
        }
        else if (PluginManager.Instance.isVideoReady_ForFreeHealthKits())
        {
            VideoAd_ForCoinsButton.SetActive(true);
        }
        else
        {
            ShowBuildInPromo();
        }
	}

	public void ShowBuildInPromo(){
		
		// Stored values above 2 wrap to 0. For example, a stored 2 shows PromoButton_1 and saves
		// 3; the next Reset reads 3, wraps it to 0, shows GrandpaButton_3 and saves 1.
		if(index>2) index=0;
		
		if(index==0)
			GrandpaButton_3.SetActive(true);
		else if(index==1)
			PromoButton_2.SetActive(true);
		else
			PromoButton_1.SetActive(true);
	
		PlayerPrefs.SetInt(Key_Index,(index+1));
	}

    public void ShowInGameIconForScreehShot()
    {
        PromoButton_1.SetActive(false);
        PromoButton_2.SetActive(false);
        GrandpaButton_3.SetActive(false);
        VideoAd_ForHealthKitButton.SetActive(false);
        AppPromo.SetActive(true);
    }
}
