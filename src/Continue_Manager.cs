/*
 * Shows a fade-out panel after a shield continue. ContinueByShield clears obstacles ahead, resets
 * power-ups and shows the dfPanel at full opacity. A per-frame coroutine then lowers the opacity
 * by Time.deltaTime down to 0.05, which takes about 0.95 seconds, and hides the panel.
 */
using UnityEngine;
using System.Collections;

public class Continue_Manager : MonoBehaviour
{
	public static Continue_Manager Instance;
	
	bool FadeScreen=false;
	float ScreenOpacity=1;
	
	bool isContinueDialogShown=false;
	
	void Awake()
	{
		Instance=this;
	}
	
	void Start()
	{
		ShowHide_ContinueFader(false);
		
		StartCoroutine(UpdateInLoop());
	}
	
	void OnDisable()
	{
		StopAllCoroutines();		
	}
	
	IEnumerator UpdateInLoop()
	{
		while (true)
		{
			if(isContinueDialogShown)
			{
				if(FadeScreen && ScreenOpacity>0.05f)
				{
					ScreenOpacity-=Time.deltaTime;
					GetComponent<dfPanel>().Opacity=ScreenOpacity;
				}
				else
				{
					// If the panel is shown without FadeScreen set, it is hidden on the next
					// frame.
					FadeScreen=false;
					ShowHide_ContinueFader(false);
				}
			}

			yield return null;
		}
		
	}
	
	public void ContinueByShield()
	{
		Player_Controller.Instance.ClearObstaclesInFront(50);
		
		ScreenOpacity=1;
		FadeScreen=true;
		
		ShowHide_ContinueFader(true);
		PowerUp_Manager.Instance.Reset_SO();
	}
	
	
	void ShowHide_ContinueFader(bool Show)
	{
		isContinueDialogShown=Show;
		gameObject.GetComponent<dfPanel>().IsEnabled=Show;
		gameObject.GetComponent<dfPanel>().IsVisible=Show;
	}
}
