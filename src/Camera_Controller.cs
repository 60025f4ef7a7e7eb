/*
 * Keeps the camera behind and above a target in LateUpdate, which runs after movement so it sees
 * the target's final position for the frame. While the player lives, the camera eases toward the
 * target at height and distance. After death it snaps once to a lower framing. ActiveShake hands
 * the position to a short coroutine through IsShakeInitiated, which pauses following until the
 * shake restores the follow pose, and Reset_SO returns the camera to a start pose.
 */
using UnityEngine;
using System.Collections;


[AddComponentMenu("Scripts/Control Scripts/Camera Controller")]
public class Camera_Controller : MonoBehaviour
{
	public static Camera_Controller Instance;
	
	/// <summary>
	/// Pitch in degrees used while following, after a shake and on reset.
	/// </summary>
	[HideInInspector] public float angle = 15f; //the angle of the rotation
	/// <summary>
	/// distance is added to the target's z, so the negative default keeps the camera 4 units behind
	/// it; height is added to its y.
	/// </summary>
	public float distance = -4f,height = 2.5f;
	private float height_Low = 2f;
	private Vector3 posCamera,angleCam;
	private bool IsShakeInitiated = false;
	private Player_Controller PIC;
	private Vector3 InitialPosition;
	/// <summary>
	/// Set on every alive frame and cleared after one dead frame, so the death framing is applied
	/// once per death.
	/// </summary>
	private bool LookPlayerOnDead = false;
	
	// initialize the rotation value
	private void Awake ()
	{
		Instance = this;
		// Read only here, so Player_Controller.Instance has to be set before this Awake runs.
		PIC = Player_Controller.Instance;
		posCamera = transform.position;
		angleCam = transform.eulerAngles;
		InitialPosition = transform.position;
	}
	
	// update loop
	private void LateUpdate ()
	{
		if (!PIC.PlayerAlive())
		{
			if(LookPlayerOnDead)
			{	
				LookPlayerOnDead = false;
				// A lerp factor of 1 returns the end value, so this frame jumps straight to the
				// target at the lower height.
				posCamera.x = Mathf.Lerp (posCamera.x, target.position.x, 1f);
				posCamera.y = Mathf.Lerp (posCamera.y, target.position.y + height_Low, 1f);
				// Mathf.Lerp clamps its factor to 0..1, so any MoveSpeed of 1 or more snaps z to
				// the target.
				posCamera.z = Mathf.Lerp (posCamera.z, target.position.z + distance, Player_Controller.Instance.MoveSpeed);
				transform.position = posCamera;
				angleCam.x =20;
				angleCam.y = Mathf.Lerp (angleCam.y, 0f, 1f);
				angleCam.z = transform.eulerAngles.z;
				transform.eulerAngles = Vector3.Lerp (transform.eulerAngles, angleCam, 1f); 	
				
			}
		}else{
			if (target !=null)
			{
				LookPlayerOnDead = true;
				// While a shake runs, the coroutine owns the position, so following is skipped.
				if (!IsShakeInitiated )
				{
					
					
					// 5 * deltaTime closes a fixed share of the gap each frame; at 60 fps that is
					// about 8% of the remaining x offset.
					posCamera.x = Mathf.Lerp (posCamera.x, target.position.x, 5f * Time.deltaTime);
					posCamera.y = Mathf.Lerp (posCamera.y, target.position.y + height, 5f * Time.deltaTime);
					posCamera.z = Mathf.Lerp (posCamera.z, target.position.z + distance,Player_Controller.Instance.MoveSpeed);
					transform.position = posCamera;
					angleCam.x = angle;
					angleCam.y = Mathf.Lerp (angleCam.y, 0f, 1f * Time.deltaTime);
					angleCam.z = transform.eulerAngles.z;
					transform.eulerAngles = Vector3.Lerp (transform.eulerAngles, angleCam, 1f * Time.deltaTime);
					
				}	
			}
		}
	}
	
	public Transform	target;
	
	/// <summary>
	/// Places the camera at x 0, the follow height and the start z, and clears both flags.
	/// </summary>
	public void Reset_SO()
	{
		IsShakeInitiated = false;
		LookPlayerOnDead = false;
		Vector3 targetVal = InitialPosition;
		
		posCamera.x = 0;
		posCamera.y = height;
		posCamera.z = targetVal.z;
		transform.position = posCamera;
		
		angleCam.x = angle;
		angleCam.y = transform.eulerAngles.y;
		angleCam.z = transform.eulerAngles.z;
		transform.eulerAngles = angleCam;
	}
	
	
	public void ActiveShake()
	{	
		// StartCoroutine cannot run on an inactive object, so the shake is skipped with a log.
		if (!this.gameObject.activeSelf) {
			Debug.Log("Main Camera is InActive");
			return;
		}
		IsShakeInitiated = true;
		StartCoroutine(ShakeCamera ()); 	
	}
	
	private IEnumerator ShakeCamera ()
	{
		float count = 0f;
		Vector3 pos = Vector3.zero;
		// count sums smoothDeltaTime, so the shake lasts about a quarter second whatever the frame
		// rate.
		while (count <= 0.25F) {
			count += 1f * Time.smoothDeltaTime;
			// Each frame adds a new offset of up to 0.1 to the current x, while y and z stay
			// locked to the target.
			pos.x = transform.position.x + Random.Range (-0.1f, 0.1f);
			pos.y = target.position.y + height;
			pos.z = target.position.z + distance;
			transform.position = pos;
			yield return 0;	
		}
		
		// posCamera still holds the last follow pose, so x returns there before y and z are
		// refreshed from the target and the flag releases following.
		transform.position = posCamera;
		posCamera.x = transform.position.x;
		posCamera.y = target.position.y + height;
		posCamera.z = target.position.z + distance;
		transform.position = posCamera;
		angleCam.x = angle;
		angleCam.y = transform.eulerAngles.y;
		angleCam.z = transform.eulerAngles.z;
		transform.eulerAngles = angleCam;
		IsShakeInitiated = false;
		
	}
}
