/*
 * Turns on each MyLoader in EnableList one at a time, checking every 0.1 seconds. Once all are
 * done it sets its own IsLoaded, so a parent loader can wait on it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MainManager : MyLoader
{
	public List<MyLoader> EnableList;
	protected int index = 0;
	private	int waitCount = 0;

	void Start()
	{
		StartCoroutine("LoadObject");
	}

	IEnumerator LoadObject()
	{

		if(index >= EnableList.Count)
		{
			Debug.Log("* *  MainManager Complete  * * ");

			IsLoaded = true; 
			yield break;
		}

		waitCount++;

		if(!EnableList[index].gameObject.activeInHierarchy){
			EnableList[index].gameObject.SetActive(true);
		}

		if(EnableList[index].IsLoaded){
			waitCount = 0;
			index +=1;
		}

		// After 20 checks, about two seconds, a loader that is still not done is skipped, so one
		// stalled entry cannot hold up the rest.
		if(waitCount >= 20){
			waitCount = 0;
			index +=1;
		}

		yield return new WaitForSeconds(0.1F);

		StartCoroutine("LoadObject");
		
	}
}
