/*
 * Spawns one power-up item one unit above this pickup point and shows a pulsing quad of leaf
 * sprites around it until the player collects it. CreatePower turns an index into a PowerType
 * through GetPreferredPowerUp, instantiates the matching prefab as a child, and shows the leaf
 * renderers only if an item was created. OnTriggerEnter, while the player is running, starts the
 * type-specific pickup coroutine plus PowerPickEffect, which hides the item and sets Picked.
 * LateUpdate then stops the pulsing, sends the leaves upward, and deactivates this object once
 * they are high enough; OnEnable rebuilds the leaf references and resets the flags for reuse.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("Scripts/Item Scripts/PowerUp Controller")]
public class PowerUp_Controller : MonoBehaviour
{
	/// <summary>
	/// Null is the result when no item should be spawned for an index.
	/// </summary>
	public enum PowerType
	{
		Magnet 		 = 0,
		DoubleX  	 = 1,
		Shield   	 = 2,
		Turbo   	 = 3,
		HealthKit 	 = 4, 		// gives a health kit
		Null         = 5,
	};
	
	/// <summary>
	/// Turn rate in degrees per second, shared by the item spin and the quad rotation.
	/// </summary>
	const int 		Speed_Turn 			= 100;


	/// <summary>
	/// Set when the item is created; read on trigger and in LateUpdate to choose behaviour.
	/// </summary>
	PowerType  		powerType;

	/*pow-ups*/
	public  GameObject DoubleX_Prefab;
	public  GameObject HealthKit_Prefab;	
	public  GameObject Magnet_Prefab;
	public  GameObject Shield_Prefab;
	public  GameObject Turbo_Prefab;
	
	/// <summary>
	/// The spawned instance; being non-null is the "has an item" test in CreatePower,
	/// OnTriggerEnter and LateUpdate.
	/// </summary>
	GameObject   PowerUp;
	
	
	/*quad*/
	public  Transform CombineFXQuad;
		
	/*quad leafs*/
	Transform   StaticLeaf;    //leaf attached to fruit
	Transform[] QuadLeafs;
	
	/// <summary>
	/// Picked switches LateUpdate from pulsing to the fly-away; DeactivateOverThrow makes the
	/// self-deactivation happen once.
	/// </summary>
	bool        Picked;
	bool 		DeactivateOverThrow; 	
	
	

	/// <summary>
	/// The sign is flipped in GrowShrinkCombineFXQuad so the quad scale bounces between MinScale
	/// and MaxScale.
	/// </summary>
	private float GrowShrinkRate = 1.0f;
 	private float MinScale = 0.75f;
 	private float MaxScale = 1.15f;	
	
	
	#region Initialization
	/// <summary>
	/// Expects children named Leaf_0 to Leaf_7 and Leaf_Static under CombineFXQuad; runs on every
	/// OnEnable.
	/// </summary>
	void GetAllLeafQuads()
	{
		QuadLeafs = new Transform[8];

		for(int i=0; i<QuadLeafs.Length; i++)
		{
			QuadLeafs[i] = CombineFXQuad.FindChild("Leaf_" + i).transform;
		}
		
		StaticLeaf = CombineFXQuad.FindChild("Leaf_Static").transform;
	}
	
	/// <summary>
	/// Creates the power.
	/// </summary>
	/// <param name='index'>
	/// Index.
	/// </param>
	public void CreatePower(int index)
	{	//this only gets called once since PowerUp is either null or not
		// After the first successful spawn later calls are ignored, so the first index fixes the
		// type.
		if(PowerUp == null)
		{
			PowerUp =  InstantaitePowerUp(index);
		}
	}
	
	PowerType GetPreferredPowerUp(int Index)
	{
		PowerType powerUpToGive = PowerType.Null;
		
		switch (Index) 
		{	
		case 0:
			powerUpToGive = PowerType.Turbo;
			break;
			
		case 1:
			powerUpToGive = PowerType.DoubleX;
			break;
			
		case 2:
			powerUpToGive = PowerType.Shield;
			break;
			
		case 3:
			powerUpToGive = PowerType.Magnet;
			break;
		// Mission checks are tried in order magnet, shield, turbo; the first one needed wins.
		case 4:
			//determine which power up to give based off of missions that need
			//to be accomplished for the current level
			if (Mgr_Missions.Instance.isMagnetPowerUpNeededForCurrentMission())
			{
				powerUpToGive = PowerType.Magnet;
			}
			else if (Mgr_Missions.Instance.isShieldPowerUpNeededForCurrentMission())
			{
				powerUpToGive = PowerType.Shield;
			}
			else if (Mgr_Missions.Instance.isTurboPowerUpNeededForCurrentMission())
			{
				powerUpToGive = PowerType.Turbo;
			}	
			else
			{
				powerUpToGive = PowerType.Null;
			}
				
			break;
		case 5:
			// With 0 or 1 keys a HealthKit is given; with 2 or more, powerUpToGive keeps its
			// initial Null.
			int numberOfMagicKeysObtained = GameManager.Instance.GetTotalKeys();
			
			//if less than two keys are, give a health kit chance
			if (numberOfMagicKeysObtained <= 1)
				powerUpToGive = PowerType.HealthKit;
			break;
		default:
			powerUpToGive = PowerType.Null;
			break;
		}
		return powerUpToGive;
	}
	
	GameObject InstantaitePowerUp(int index)
	{
		// A Null type reaches the default case, so no object is made and the leaves are hidden.
		powerType = GetPreferredPowerUp(index);
		
		GameObject Obj = null;

		Vector3    Pos = transform.position;
		

		//for each type instantiate pow-up
		switch(powerType)
		{
		case PowerType.DoubleX:
			Pos.y++;
			if(DoubleX_Prefab)
			{
				Obj = (GameObject)Instantiate(DoubleX_Prefab, Pos, Quaternion.identity);
			}
		break;
			
		case PowerType.Shield:
			Pos.y++;
			if(Shield_Prefab)
			{
				Obj = (GameObject)Instantiate(Shield_Prefab, Pos, Quaternion.identity);
			}
		break;
			
		case PowerType.Magnet:
			Pos.y++;
			if(Magnet_Prefab)
			{
				Obj = (GameObject)Instantiate(Magnet_Prefab, Pos, Quaternion.identity);
			}
		break;
			
		case PowerType.Turbo:
			Pos.y++;
			if(Turbo_Prefab)
			{
				Obj = (GameObject)Instantiate(Turbo_Prefab, Pos, Quaternion.identity);
			}
		break;
			
		case PowerType.HealthKit:
			Pos.y++;
			if(HealthKit_Prefab)
			{
				Obj = (GameObject)Instantiate(HealthKit_Prefab, Pos, Quaternion.identity);
			}
			break;
			
		default:
			Obj = null;
			break;
	
		}
		
		if(Obj != null)
		{
			// Parented so the item follows this pickup point's transform.
			Obj.transform.parent = transform;
			
			if(StaticLeaf)
			{
				StaticLeaf.GetComponent<Renderer>().enabled = true;			
			}
			
			if(QuadLeafs!=null)
			{
				for(int i=0; i<QuadLeafs.Length; i++)
				{
					if(QuadLeafs[i] != null)
					{
						QuadLeafs[i].GetComponent<Renderer>().enabled = true;						
					}
				}	
			}			
		}
		else
		{
			if(StaticLeaf)
			{
				StaticLeaf.GetComponent<Renderer>().enabled = false;			
			}
		
			if(QuadLeafs!=null)
			{
				for(int i=0; i<QuadLeafs.Length; i++)
				{
					if(QuadLeafs[i] != null)
					{
						QuadLeafs[i].GetComponent<Renderer>().enabled = false;						
					}
				}	
			}
		}
		
		return Obj;
	}
	
	#endregion
	
	#region OnTrigger
	void OnTriggerEnter(Collider Target)
	{
		// Touches are ignored when there is no item or the player is not running.
		if(PowerUp == null)
		{
			return;
		}
		if(GameManager.Instance.IsPlayerRunning == false)
		{
			return;
		}
		
		if(Target.gameObject.tag == "Player" && PowerUp != null)
		{
			if(powerType == PowerType.Magnet)
			{
				StartCoroutine("MagnetPickUp");
			}
			else if(powerType == PowerType.DoubleX)
			{
				StartCoroutine("Double2XPickUp");
			}
			else if(powerType == PowerType.Shield)
			{
				StartCoroutine("ShieldPickUp");
			}	
			else if(powerType == PowerType.Turbo)
			{
				StartCoroutine("TurboPickUp");
			}
			else if(powerType == PowerType.HealthKit)
			{
				StartCoroutine("HealthKitPickUp");
			}
			// Runs for every type alongside the type-specific coroutine.
			StartCoroutine("PowerPickEffect");
		}
	}
	
	IEnumerator PowerPickEffect()
	{
		Mgr_Missions.Instance.UpdatePowerUpCount();
		
		
		SoundManager.Instance.Play_PowerUpSound();
		
		PowerUp.gameObject.SetActive(false);
	
		StaticLeaf.gameObject.SetActive(false);
		
		Picked = true;
		// StartCoroutine runs the body up to this yield at once, so all of the work happens during
		// the trigger call.
		yield return null;
	}
	
	
	
	IEnumerator MagnetPickUp()
	{
		PowerUp_Manager.Instance.Pickup_Magnet();
		Mgr_Missions.Instance.UpdateMagnetCount();
		
		yield return null;
	}

	IEnumerator ShieldPickUp()
	{
		PowerUp_Manager.Instance.Pickup_Shield();
		Mgr_Missions.Instance.UpdateShieldCount();
		yield return null;
	}

	IEnumerator Double2XPickUp()
	{
		PowerUp_Manager.Instance.Pickup_DoubleX();
		Mgr_Missions.Instance.Update2XCount();
		yield return null;
	}

	IEnumerator TurboPickUp()
	{
		PowerUp_Manager.Instance.Pickup_Turbo();
		Mgr_Missions.Instance.UpdateTurboCount();
		yield return null;
	}

	IEnumerator HealthKitPickUp()
	{
		Mgr_DailyMissions.Instance.AddHealthKit();	
		yield return null;
	}
	#endregion

	#region LateUpdate
	void LateUpdate()
	{
		if(PowerUp!=null)
		{
			// An unpicked HealthKit is withdrawn once the key count reaches 2; clearing PowerUp
			// also makes later triggers and LateUpdate skip this object.
			if (powerType == PowerType.HealthKit)
			{
				int numberOfMagicKeysObtained = GameManager.Instance.GetTotalKeys();
				if (numberOfMagicKeysObtained >= 2)
				{
					PowerUp.SetActive(false);
					PowerUp = null;
					
					if(StaticLeaf)
					{
						StaticLeaf.GetComponent<Renderer>().enabled = false;
					}
					if(QuadLeafs!=null)
					{
						for(int i=0; i<QuadLeafs.Length; i++)
						{
							if(QuadLeafs[i] != null)
							{
								QuadLeafs[i].GetComponent<Renderer>().enabled = false;				
							}
						}	
					}
					return;
				}
			}
		
			// At 20 units per second a leaf starting at local y 0 passes 2.5 after about 0.125
			// seconds, after which this object deactivates.
			if(CombineFXQuad.gameObject.activeSelf && !Picked)
			{
				//increase scale then decrease
				GrowShrinkCombineFXQuad();

			}
			else
			{
				if(QuadLeafs[0].transform.localPosition.y<2.5f)
				{
					for(int i=0; i<QuadLeafs.Length; i++)
					{
						QuadLeafs[i].Translate(Vector3.up*(Time.deltaTime*20), Space.Self);
					}
				}
				else
				{
					if(!DeactivateOverThrow)
					{
						gameObject.SetActive(false);
						DeactivateOverThrow = true;
					}
				}		
			}
			
			
			
			// The item is hidden after pickup, so it stops spinning then.
			if(PowerUp.gameObject.activeSelf)
			{
				PowerUp.transform.Rotate(Vector3.up*Time.deltaTime*Speed_Turn);
			}
		}
	}

	#endregion

	#region onEnable-onDisable
	void OnEnable()
	{
		GetAllLeafQuads();
		StaticLeaf.gameObject.SetActive(true);
	
		// Reuses an existing item on re-enable, placing it one unit above and showing it again.
		if(PowerUp)
		{
			Vector3 pos = transform.position;
			pos.y++;
			PowerUp.transform.position = pos;
			PowerUp.SetActive(true);
		}
		
		if(QuadLeafs!=null)
		{
			for(int i=0; i<QuadLeafs.Length; i++)
			{
				// Leaves return to the local origin so the fly-away can start again.
				QuadLeafs[i].localPosition = new Vector3 (0, 0, 0);
			}	
		}
		DeactivateOverThrow = false;
		Picked = false;
	}
	

	void OnDisable()
	{
		if(PowerUp)
		{
			Vector3 pos = transform.position;
			pos.y++;
			PowerUp.transform.position = pos;
			PowerUp.gameObject.SetActive(false);
		}	
	}
	#endregion
	
	void GrowShrinkCombineFXQuad()
	{
		// For example, at scale 1.16 the rate becomes -1 and the quad shrinks by about 1 per
		// second until it drops below 0.75, then grows again.
		if (CombineFXQuad.localScale.x < MinScale)
		{
			GrowShrinkRate = Mathf.Abs(GrowShrinkRate);
		}
		else if (CombineFXQuad.localScale.x > MaxScale)
		{
			GrowShrinkRate = -Mathf.Abs(GrowShrinkRate);
		}
		CombineFXQuad.transform.localScale += Vector3.one * GrowShrinkRate * Time.deltaTime;
		CombineFXQuad.transform.Rotate(Vector3.forward*Time.deltaTime*Speed_Turn);	

	}
}
