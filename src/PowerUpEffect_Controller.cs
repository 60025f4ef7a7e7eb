/*
 * Draws a power-up aura from two trails on pivots tilted by plus and minus EffectDisplaceAngle
 * about z. Each pivot spins around its own up axis, so the trails, offset by plus and minus
 * EffectRadius, trace two crossing rings. Update reapplies length, radius and material every
 * frame, so inspector changes show up during play.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Item Scripts/PowerUp Effect Controller")]
public class PowerUpEffect_Controller : MonoBehaviour
{
	public Material EffectMaterial;

	//Private
	Transform Pivot_0A;
	Transform Pivot_0B;

	Transform Trail_0A;
	Transform Trail_0B;

	//Public
	public float EffectSpeed=1;
	public float EffectLength=1;

	public float EffectRadius=2;
	public float EffectDisplaceAngle=45;

	void Start ()
	{
		Pivot_0A=transform.FindChild("Pivot_0A");
		Pivot_0B=transform.FindChild("Pivot_0B");

		Trail_0A=Pivot_0A.FindChild("Trail_0A");
		Trail_0B=Pivot_0B.FindChild("Trail_0B");

		Pivot_0A.localRotation=Quaternion.Euler(0,0,-EffectDisplaceAngle);
		Pivot_0B.localRotation=Quaternion.Euler(0,0,EffectDisplaceAngle);



	}

	void Update ()
	{
		// Keeps the rings aligned with the world whatever the parent's rotation.
		transform.rotation= Quaternion.Euler(0,0,0);
		// The spin rate is 10 times EffectSpeed degrees per second.
		Pivot_0A.Rotate(Vector3.up * Time.deltaTime * 10f * EffectSpeed);
		Pivot_0B.Rotate(Vector3.up * Time.deltaTime * 10f * EffectSpeed);


		Trail_0A.GetComponent<TrailRenderer>().time=EffectLength;
		Trail_0B.GetComponent<TrailRenderer>().time=EffectLength;

		Trail_0A.transform.localPosition=new Vector3(EffectRadius,0,0);
		Trail_0B.transform.localPosition=new Vector3(-EffectRadius,0,0);

		if(EffectMaterial!=null)
		{
			Trail_0A.GetComponent<TrailRenderer>().material=EffectMaterial;
			Trail_0B.GetComponent<TrailRenderer>().material=EffectMaterial;
		}


	}
}
