/*
 * Mirrors PowerUp_Manager's ShieldActive flag onto this object's Animator and every child
 * MeshRenderer; they are hidden at Start.
 */
using UnityEngine;

public class ShieldFX_Controller : MonoBehaviour {

	#region Variables	
	

	public bool 			ActivateShieldFX;
	/// <summary>
	/// The state last applied, so the components are toggled only when the flag changes, not every
	/// frame.
	/// </summary>
	bool 					FXActive;
	Animator				Anim;
	MeshRenderer[] 			FXMeshes;

	#endregion


	#region Initialization
	void Start ()
	{
		Anim 		= GetComponent<Animator>();
		FXMeshes 	= transform.GetComponentsInChildren<MeshRenderer>();
		EnableDisableShield(false);
	}
	#endregion

	#region Update
	void LateUpdate ()
	{
		// Without a manager the current visual state is left unchanged.
		if(PowerUp_Manager.Instance != null)
		{
			ActivateShieldFX = PowerUp_Manager.Instance.ShieldActive;
			if(ActivateShieldFX)
			{
				if(!FXActive)
				{
					EnableDisableShield(true);
					FXActive = true;
				}
			}
			else
			{
				if(FXActive)
				{
					EnableDisableShield(false);
					FXActive = false;
				}
			}
		}
	}
	#endregion
	
	void EnableDisableShield(bool Activate)
	{
		try
		{
			Anim.enabled = Activate;
			for(int m = 0; m < FXMeshes.Length; m++)
			{
				FXMeshes[m].enabled = Activate;
			}
		}
		catch (UnityException e)
		{
			Debug.Log("EnableDisableShield e: " + e.ToString());
		}
	}
}
