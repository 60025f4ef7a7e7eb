/*
 * A collectible star that spins while enabled and pulses its CombineFXQuad. When the player
 * touches it, it counts the star, plays the coin sound, freezes the camera view and disables
 * itself. When the quad is not pulsing, the leaf quads fly upward until Leaf_0 reaches local y
 * 2.5, and then the star deactivates. Disabling restores the position captured on the last enable.
 */
using UnityEngine;

public class Star_Controller : MonoBehaviour
{
	const int Speed_Turn=100; 
	float TimeOffset;
	Transform StarObject;
	Transform Player;
	Vector3 StarPosition;
	public Transform CombineFXQuad;

	Transform StaticLeaf;
	Transform[] QuadLeafs;

	bool Picked=false;
	bool DeactivateOverThrow=false;


	//GrowShrink CombineQuad
	float GrowShrinkRate=1;
	float MinScale=0.75f;
	float MaxScale=1.15f;

	void Start()
	{
		StarPosition=transform.localPosition;
		Player=Player_Controller.Instance.transform;

		StarObject =transform.FindChild("Obj_Star");


		StarObject.gameObject.isStatic=true;
		GetAllLeafQuads();
	}

	void changeActiveOnDialyMissionStatus()
	{
		{
			transform.gameObject.SetActive(true);

			// On the first enable Start has not run yet, so QuadLeafs is still null and this block
			// is skipped.
			if(QuadLeafs != null)
			{
				for (int i=0; i<QuadLeafs.Length; i++)
				{
					if(QuadLeafs[i] != null)
					{
						QuadLeafs[i].GetComponent<Renderer>().enabled = true;
					}
				}
			}
		}
	}
	
	void GetAllLeafQuads()
	{
		QuadLeafs=new Transform[8];
		for (int i=0; i<QuadLeafs.Length; i++)
		{
			// Expects children named Leaf_0 to Leaf_7 under CombineFXQuad.
			QuadLeafs[i]=CombineFXQuad.FindChild("Leaf_"+i);
		}
		StaticLeaf=CombineFXQuad.FindChild("Leaf_Static");


	}


	void FixedUpdate()
	{
		if (StarObject.gameObject.activeSelf)
		{
			StarObject.transform.Rotate(Vector3.up * TimeOffset*Time.deltaTime*10);
			if(CombineFXQuad.gameObject.activeSelf && !Picked)
			{
				GrowShrinkCombineFXQuad();
			}
			else if(QuadLeafs[0].transform.localPosition.y<2.5f)
			{
				for (int i=0; i<QuadLeafs.Length; i++)
				{
					QuadLeafs[i].Translate(Vector3.up * Time.deltaTime*20,Space.World);
				}	
			}
			else if(!DeactivateOverThrow)
			{
				gameObject.SetActive(false);
				DeactivateOverThrow=true;
			}
			else
			{

			}

		}
	}
	
	void GrowShrinkCombineFXQuad()
	{
		// The check runs before the step, so the scale can pass a bound by one frame's growth
		// before it turns back.
		if (CombineFXQuad.localScale.x < MinScale)
		{
			GrowShrinkRate = Mathf.Abs(GrowShrinkRate);
		}
		else if(CombineFXQuad.localScale.x > MaxScale)
		{
			GrowShrinkRate=-Mathf.Abs(GrowShrinkRate);
		}
		else
		{
			
		}
		CombineFXQuad.transform.localScale+=Vector3.one * GrowShrinkRate*Time.deltaTime;
		CombineFXQuad.transform.Rotate(Vector3.forward * Time.deltaTime* Speed_Turn);
	}
	
	void OnEnable()
	{
		StarPosition=transform.localPosition;
		// This uses the integer overload, so the value is 10 to 19. The star spins at ten times
		// this value in degrees per second.
		TimeOffset=Random.Range(10,20);

		changeActiveOnDialyMissionStatus();
	}
	
	void OnDisable()
	{

		ResetStar();
	}
	
	void OnTriggerEnter(Collider Target)
	{
		if (Target.gameObject.tag=="Player")
		{
			GameManager.Instance.UpdateStarCount();
			SoundManager.Instance.Play_CoinSound(false);
		
			ResetStar();
			Player_Controller.Instance.FreezeAndShowCameraRotation();	
		}
	}
	
	void ResetStar()
	{
		gameObject.SetActive(false);
		transform.localPosition=StarPosition;
	}
}
