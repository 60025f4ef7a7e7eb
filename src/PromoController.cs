/*
 * Fills a promo card from PluginManager data each time it is enabled, and opens the promo's click
 * target when Install is pressed.
 */
using UnityEngine;

public class PromoController : MonoBehaviour 
{
	public Transform Ad_Title;
	public Transform Ad_Desc;
	public Transform Ad_Icon;
	private string Ad_Click_Url_1 = "market://details?id=com.example.android.runner.game"; 
	

	private void OnEnable ()
	{
        ShowPromoDetails();
	}

    private void ShowPromoDetails()
    {
        string _title = PluginManager.Instance.getPromoTitle();

        // With no promo title, the labels, the icon and the default click target stay untouched.
        if (_title != null && _title.Length > 0)
        {
            Ad_Title.GetComponent<dfLabel>().Text = _title;
            Ad_Desc.GetComponent<dfLabel>().Text = PluginManager.Instance.getPromoDesc();
            Ad_Icon.GetComponent<dfWebSprite>().enabled = true;
            Ad_Icon.GetComponent<dfWebSprite>().URL = PluginManager.Instance.getPromoIconUrl();
            Ad_Icon.GetComponent<dfWebSprite>().LoadImage();
            // Overwrites the stored target, so Install opens the most recent promo shown.
            Ad_Click_Url_1 = PluginManager.Instance.getPromoClickUrl();
        }
    }

	public void OnClick_Install()
	{
        PluginManager.Instance.openUrl(Ad_Click_Url_1);
	}
}
