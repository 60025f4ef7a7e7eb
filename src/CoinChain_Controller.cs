/*
 * Spawns a seven-coin arch at this object's position once the player comes within range, and
 * returns the coins to the pool after the player has passed. LateUpdate throttles the checks and
 * starts one of two coroutines: creation until the arch exists, then destruction. The flags keep
 * at most one of each coroutine pending. ObjectCantBeCreatedNow stops all further checks, either
 * after the coins are released or when the player was already too close for the arch to spawn.
 */
using UnityEngine;
using System.Collections;

public class CoinChain_Controller : MonoBehaviour 
{
	public Transform[] CoinChain;
	
	private bool CoinChainCreated;
	private float ArchHeight = 2.2f;
	private float ForwardGap = 2.0f;
	private float UpWardAngle = 25.71f;
	private bool PrefabDestroyInProgress;
	private bool ObjectCantBeCreatedNow;
	private int waitCount = 20;
	private bool prefabCreationInProgress;
	private int Destroy_Offset = 30;

	private void OnDisable ()
	{
		StopAllCoroutines ();
		if(CoinChain==null)
		{
			return;
		}
		for(int i=0; i<CoinChain.Length; i++)
		{
			if(CoinChain[i]!=null)
			{
                CoinChain[i].gameObject.GetComponent<Coin_Controller>().IsArchCoin = false;
				CoinChain[i].gameObject.SetActive (false);
			}
		}
	}

	private void LateUpdate ()
	{
		// waitCount starts at 20, so the first frame runs and resets it to 0. After that, counts 1
		// to 19 return early, and checks run on two frames in a row (counts 20 and 21) out of
		// every 21.
		waitCount++;
		if(waitCount<20)
		{
			return;
		}
		if(waitCount>20)
		{
			waitCount = 0;
		}
		if (ObjectCantBeCreatedNow) 
		{
			return;
		}
		if(CoinChainCreated && !PrefabDestroyInProgress)
		{
			StartCoroutine (CheckForPrefabDestroy ());
		}
		else if (!prefabCreationInProgress) 
		{
			StartCoroutine (CheckForPrefabCreation ());
		}
	}

	IEnumerator CheckForPrefabDestroy ()
	{
		PrefabDestroyInProgress = true;
		
		yield return new WaitForSeconds (0.00001f);

		if(!CoinChainCreated)
		{
			yield break;
		}

		Vector3 playerPos = Player_Controller.Instance.getPlayerPostion ();
	
		// Example: with the arch anchored at z 100 and Destroy_Offset 30, the coins are released
		// once the player passes z 130.
		if (transform.position.z < playerPos.z - Destroy_Offset)
		{
			ObjectCantBeCreatedNow = true;
			for(int i=0; i<CoinChain.Length; i++)
			{
				if(CoinChain[i]!=null)
				{
                    CoinChain[i].gameObject.GetComponent<Coin_Controller>().IsArchCoin = false;
					CoinChain[i].gameObject.SetActive (false);
				}
			}
			CoinChain = null;
		}
		PrefabDestroyInProgress = false;
	}

	IEnumerator CheckForPrefabCreation ()
	{	
		prefabCreationInProgress = true;
		yield return new WaitForSeconds (0.00001f);
		if(CoinChainCreated)
		{
			yield break;
		}
		Vector3 playerPos = Player_Controller.Instance.getPlayerPostion ();
		// Example: an anchor at z 180 with the player at 40 gives 140, so the arch is built. An
		// anchor at 200 with the player at 160 gives 40, so creation is abandoned for good.
		if(transform.position.z - playerPos.z < 150)
		{
			if(transform.position.z - playerPos.z < 50 && playerPos.z>100)
			{
				ObjectCantBeCreatedNow = true;
				yield break;
			}
			CreateArchOfSeven ();																
		} 				
		prefabCreationInProgress = false;
	}


	private void CreateArchOfSeven ()
	{
		CoinChainCreated = true;
		CoinChain = new Transform[7];
		Vector3 PrefabCreatePos = transform.position;

		// Each coin sits 2 units further along z and is raised by sin(angle) times 2.2, with the
		// angle growing 25.71 degrees per coin. The first coin stays at base height and the
		// highest coins sit about 2.14 units up. A missing pool object leaves its slot null, which
		// the release loops skip, and the next coin takes the same spot.
		for(int i=0; i<CoinChain.Length; i++)
		{
			GameObject CoinObj = ObjectManager.Instance.GetCoinPrefabForArc();
			Coin_Controller CoinControl = null;
			if(CoinObj)
			{
				CoinControl = CoinObj.GetComponent<Coin_Controller>();
			}
			if(CoinControl)
			{
				CoinControl.IsArchCoin = true;
				CoinChain[i] = CoinObj.transform;
				CoinChain[i].position = PrefabCreatePos;
				CoinChain[i].name = CoinChain[i].name.Replace ("(Clone)", string.Empty).Trim ();
				PrefabCreatePos.z = PrefabCreatePos.z + ForwardGap;
				PrefabCreatePos.y = transform.position.y + Mathf.Sin(UpWardAngle * Mathf.PI / 180) * ArchHeight;
				UpWardAngle = UpWardAngle + 25.71f;
				CoinChain[i].gameObject.SetActive (true);
			}
			else
			{
				Debug.Log ("coinControl is NULL");
			}
		}
	}
}
