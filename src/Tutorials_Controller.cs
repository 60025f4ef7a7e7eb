/*
 * Shows the tutorial panel. When the player chooses to play, it starts the game and runs a timed
 * sequence of swipe hints. The hint panels start hidden, and only ShowSwipeTips shows them.
 */
using UnityEngine;
using System.Collections;

public class Tutorials_Controller : MonoBehaviour 
{
	public static Tutorials_Controller Instance;
	public bool IsTutorialsVisible;
	public GameObject MainObject;
    public GameObject Panel_Swipe_Parent;
    public GameObject Panel_Swipe_Left;
    public GameObject Panel_Swipe_Right;
    public GameObject Panel_Swipe_Up;
    public GameObject Panel_Swipe_Down;

	private void Awake ()
	{	
		Instance = this;
	}

    private void Start ()
	{
        Panel_Swipe_Parent.SetActive(false);
        Panel_Swipe_Left.SetActive(false);
		Panel_Swipe_Right.SetActive(false);
		Panel_Swipe_Up.SetActive(false);
		Panel_Swipe_Down.SetActive(false);
		ShowHide_Tutorials (false);
	}

	private void OnDisable ()
	{
		// This also stops ShowSwipeTips, so a sequence cut short by disabling never reaches
		// SetTutorialShown.
		StopAllCoroutines ();
	}
	
	/// <summary>
	/// Sets the GameObject and all three dfPanel flags together, so the panel is either fully shown
	/// or fully hidden.
	/// </summary>
	public void ShowHide_Tutorials (bool Show)
	{	
		IsTutorialsVisible = Show;
		MainObject.SetActive (Show);
		MainObject.GetComponent<dfPanel>().enabled = Show;
        MainObject.GetComponent<dfPanel>().IsEnabled = Show;
        MainObject.GetComponent<dfPanel>().IsVisible = Show;
	}

    IEnumerator ShowSwipeTips()
	{
        // Timeline from start: the left hint at 2 s, right at 6 s, up at 10 s, down at 13 s, then
        // everything hidden and the tutorial marked shown at 16 s.
        yield return new WaitForSeconds (2);

        Panel_Swipe_Parent.SetActive(true);

        Panel_Swipe_Left.SetActive(true);
        yield return new WaitForSeconds(4);

        Panel_Swipe_Left.SetActive(false);
        Panel_Swipe_Right.SetActive(true);
        yield return new WaitForSeconds(4);

		Panel_Swipe_Right.SetActive(false);
		Panel_Swipe_Up.SetActive(true);
		yield return new WaitForSeconds(3);
		
		Panel_Swipe_Up.SetActive(false);
		Panel_Swipe_Down.SetActive(true);
		yield return new WaitForSeconds(3);
		
		Panel_Swipe_Down.SetActive(false);
        Panel_Swipe_Parent.SetActive(false);

		GameManager.Instance.SetTutorialShown ();
	}

	public void OnClick_Continue_to_Play ()
	{
		SoundManager.Instance.Play_ButtonClickSound ();
        ShowHide_Tutorials(false);
        MainUI_Controller.Instance.ShowHide_MainUI(false, false);
		GameManager.Instance.StartGame ();
		// The hint sequence begins only after the game itself has been started.
		StartCoroutine (ShowSwipeTips ());
	}


	public void OnClick_WatchVideoOnYouTube ()
	{
		SoundManager.Instance.Play_ButtonClickSound ();
		PluginManager.Instance.openYoutubeTutorialVideo ();	
	}
}
