/*
 * Handles the fast-run button. A click hides the panel, sets FastRunActive on the player and calls
 * ObstacleManager's Reset_SO. After half a second it doubles Time.timeScale, then restores the
 * scale and the flag.
 */
using UnityEngine;
using System.Collections;

public class FastRun : MonoBehaviour {

	public static FastRun Instance;
	public GameObject FastPanel;

	void Awake(){
		Instance = this;
	}

	void OnEnable(){
		FastPanel.SetActive(false);
	}

	/// <summary>
	/// Hides the fast-run button six seconds into a run; Player_Controller starts it by name.
	/// </summary>
	IEnumerator DisableFastButton(){
		yield return new WaitForSeconds(6);
		FastPanel.SetActive(false);
	}

	public void OnClickFastRunButton(){
		FastPanel.SetActive(false);
		Player_Controller.Instance.FastRunActive = true;
		ObstacleManager.Instance.Reset_SO();
		StartCoroutine("WaitForPlayerFastRun");
	}
	IEnumerator WaitForPlayerFastRun(){
		yield return new WaitForSeconds(.5f);
		Time.timeScale = 2f;
		// WaitForSeconds counts scaled time, so at timeScale 2 this wait lasts about ten real
		// seconds.
		yield return new WaitForSeconds(20);
		Debug.Log("Fast Run Break");
		Player_Controller.Instance.FastRunActive = false;
		Time.timeScale = 1;
	}
}
