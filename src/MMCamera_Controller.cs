/*
 * Keeps the main menu camera's state. MoveToPoint stores a target and opens the menu for it (main,
 * shop or mission) through those controllers' singletons. MoveCameraTo picks one of six fixed
 * poses and starts a coroutine that blends the camera there. Awake sets Instance, so other
 * scripts, such as the game loader, can reach it.
 */
using UnityEngine;
using System.Collections;

public class MMCamera_Controller : MonoBehaviour
{
	/*
	 * Handles Main Menu Camera Movement Between Points 
	 * 
	*/
	#region Variables 

	public static MMCamera_Controller Instance;
	/// <summary>
	/// Last value passed to MoveToPoint; only ShowUI reads it.
	/// </summary>
	TargetCamPoint Target;
	public enum TargetCamPoint
	{
		TowardsCentre,
		TowardsShop,
		TowardsFocusPoint,
		TowardsMission,
		TowardsMain_FromMission,
	}



	PlayerPosition PrevPosition;
	PlayerPosition TargetPosition;

	Vector3 SourcePoint;
	Vector3 DestinationPoint;
	Vector3 SourceRot;
	Vector3 DestinationRot;
	/// <summary>
	/// Blend progress of the current move, from 0 to 1; it is public, so the Inspector shows it.
	/// </summary>
	public float TimeValue;
	// =============================
	// 	Camera Start Points
	// =========================
	
	// Target Point 1
	Vector3 Player_1 = new Vector3(9, 1.8F, -60);
	Vector3 Player_1_Rot = new Vector3(0, 270, 0);
	
	// Target Point 2
	Vector3 Player_2 = new Vector3(6F, 1.8F, -58.69f);
	Vector3 Player_2_Rot = new Vector3(0,270, 0);
	
	// Target Point 3
	Vector3 Player_3 = new Vector3(6F, 1.8F, -61.3F);
	Vector3 Player_3_Rot = new Vector3(0, 270, 0);
	
	// Target Point 4
	Vector3 Player_4 = new Vector3(9F, 1.8F, -57f);
	Vector3 Player_4_Rot = new Vector3(0, 270, 0);
	
	// Target Point 5
	Vector3 Player_5 = new Vector3(6F, 1.8F, -63.45F);
	Vector3 Player_5_Rot = new Vector3(0, 270, 0);
	
	// Target Point 6
	Vector3 Player_6 = new Vector3(9f, 1.8F, -65F);
	Vector3 Player_6_Rot = new Vector3(0, 270, 0);

	/// <summary>
	/// Seconds a move takes. At 60 frames per second each frame adds about 0.0167 / 0.55 ≈ 0.03, so
	/// a move lasts about 33 frames.
	/// </summary>
	float TransitionDuration = 0.55f;
	#endregion 

	void Awake()
	{
		Instance = this;
	}

	void Start()
	{

	}

	public void MoveToPoint (TargetCamPoint Tar)
	{

		Target = Tar;
		ShowUI();
	}

	void ShowUI()
	{
		// Both centre targets show the main UI; TowardsFocusPoint opens no menu.
		if(Target == TargetCamPoint.TowardsCentre || Target == TargetCamPoint.TowardsMain_FromMission)
		{
			MainUI_Controller.Instance.ShowHide_MainUI(true, false);
		}
		else if( Target == TargetCamPoint.TowardsShop )
		{
			Shop_Controller.Instance.ShowHide_ShopMenu(true);
		}
		else if( Target == TargetCamPoint.TowardsMission )
		{
			MissionUI_Controller.Instance.ShowHide_MissionMenu(true);
		}
	}

	public enum PlayerPosition
	{
		Player1 = 0,
		Player2 = 1,
		Player3 = 2,
		Player4 = 3,
		Player5 = 4,
		Player6 = 5,

	}
	public void MoveCameraTo(PlayerPosition playerPos)
	{
		// The move starts from the camera's current pose, so it can begin anywhere, even partway
		// through an earlier move.
		SourcePoint = transform.position;
		SourceRot = transform.eulerAngles;
		
		if(playerPos == PlayerPosition.Player1)
		{
			DestinationPoint = Player_1;
			DestinationRot = Player_1_Rot;
		}
		else if(playerPos == PlayerPosition.Player2)
		{
			DestinationPoint = Player_2;
			DestinationRot = Player_2_Rot;
		}
		else if(playerPos == PlayerPosition.Player3)
		{
			DestinationPoint = Player_3;
			DestinationRot = Player_3_Rot;
		}
		else if(playerPos == PlayerPosition.Player4)
		{
			DestinationPoint = Player_4;
			DestinationRot = Player_4_Rot;
		}
		else if(playerPos == PlayerPosition.Player5)
		{
			DestinationPoint = Player_5;
			DestinationRot = Player_5_Rot;
		}
		else if(playerPos == PlayerPosition.Player6)
		{
			DestinationPoint = Player_6;
			DestinationRot = Player_6_Rot;
		}
		
		// A move still running stops, so only one transition writes the camera.
		StopAllCoroutines();
		StartCoroutine("CameraTransition");
	}
	
	IEnumerator CameraTransition()
	{
		
		TimeValue = 0;
		// Lerp clamps its factor to 1, so the last frame lands exactly on the destination even
		// when TimeValue goes past 1.
		while(TimeValue < 1)
		{
			TimeValue += Time.deltaTime / TransitionDuration;
			transform.position = Vector3.Lerp(SourcePoint, DestinationPoint, TimeValue);
			transform.eulerAngles = Vector3.Lerp(SourceRot, DestinationRot, TimeValue);
			yield return null;
		}
		
	}

	public void Reset_SO()
	{

	}

}
