/*
 * Runs the startup splash. One coroutine shows the next tip; another turns on each MyLoader in
 * EnableList in turn and moves the progress bar on once that loader sets IsLoaded. After the last
 * loader it waits three seconds, sets its own IsLoaded, destroys the splash, opens the main menu
 * through the camera controller and starts the player's intro animation.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameLoader : MyLoader
{
	public static GameLoader Instance;

	public GameObject SplashScreen;
	
	public dfProgressBar progressBar;

	const string Key_Index = "Splash_Key_Index_Tip";
	public List<dfPanel> TipPanelList;

	public List<MyLoader> EnableList;
	protected int index = 0;

	void Awake()
	{
		Instance = this;
	}
	
	void Start()
	{

		Caching.CleanCache();

		progressBar.Value = 0;
		// The bar counts finished loaders, so it fills by one step for each entry in EnableList.
		progressBar.MaxValue = EnableList.Count;

		StartCoroutine("ShowTips");

		StartCoroutine("LoadObject");
	}

	void OnDisable()
	{		
		StopAllCoroutines();
	}

	IEnumerator ShowTips()
	{
		yield return new WaitForSeconds(1);

		// The saved index lasts across launches, so each start shows the next tip; with three
		// panels, a saved 3 wraps to 0 and 1 is saved.
		int tipIndex = PlayerPrefs.GetInt(Key_Index, 0);
		
		if (tipIndex > TipPanelList.Count - 1)
		{
			tipIndex = 0;
		}

		PlayerPrefs.SetInt(Key_Index, tipIndex + 1);

		TipPanelList[tipIndex].Opacity = 1;
	}

	IEnumerator LoadObject()
	{
		if(index >= EnableList.Count){

			Debug.Log("* *  GameLoader is Complete  * * ");
			yield return new WaitForSeconds(3);
			
			IsLoaded = true;
			
			SplashScreen.SetActive(false);
			Destroy(SplashScreen);

			MMCamera_Controller.Instance.MoveToPoint(MMCamera_Controller.TargetCamPoint.TowardsCentre);

			// ========================
			// Start The Intro Animation
			// ========================

			PlayerManager.Instance.PlayStartAnimation();

			StopAllCoroutines();

			yield break;
		}

		if(!EnableList[index].gameObject.activeInHierarchy){
			EnableList[index].gameObject.SetActive(true);
		}


		// Each pass checks the current loader every half second and starts the next pass; index
		// moves on only once that loader has set IsLoaded.
		if(EnableList[index].IsLoaded){
			++index;
			progressBar.Value = index;
		}

		yield return new WaitForSeconds(0.5F);

		StartCoroutine("LoadObject");

	}

}
