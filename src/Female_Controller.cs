/*
 * Moves a following character along its local z. ChasePlayer brings it forward at ChaseSpeed
 * toward Visible_Z, and CancelChasePlayer takes it back toward Hidden_Z; each move ends by
 * returning to Idle. ActivateSmash snaps it to a fixed pose, and the resets place it at the
 * visible or the hidden spot.
 */
using UnityEngine;

public class Female_Controller : MonoBehaviour {

	enum FemaleState{
		Idle,
		Chase,
		CancelChase,
	}

	FemaleState State = FemaleState.Idle;

	public static Female_Controller Instance;
	private float Visible_Z = -2f;
	private float Hidden_Z = -6f;
	private float ChaseSpeed = 3f;

	private Vector3 Pos_Smash = new Vector3 (0.65f, -1f, 0.6f);
	private Vector3 Rot_Smash = new Vector3 (0f, 270f, 0f);

	void Awake(){
		Instance = this;
	}

	public void ChasePlayer(){
		State = FemaleState.Chase;
	}

	public void CancelChasePlayer(){
		State = FemaleState.CancelChase;
	}

	void Update(){
		UpdateChase();
	}

	private void UpdateChase(){
		switch(State){
		case FemaleState.Chase:
			// Example: from -6 at 3 units a second it reaches -2 in about 1.33 seconds, possibly
			// overshooting by one frame's step.
			if (transform.localPosition.z < Visible_Z) {
				Vector3	temp = transform.localPosition;
				temp.z += Time.deltaTime * ChaseSpeed;
				transform.localPosition = temp;
			} else {
				State = FemaleState.Idle;
			}
			break;
		case FemaleState.CancelChase:
			if (transform.localPosition.z > Hidden_Z) {
				Vector3	temp = transform.localPosition;
				temp.z -= Time.deltaTime * ChaseSpeed;
				transform.localPosition = temp;
			} else {
				State = FemaleState.Idle;
			}
			break;
		}
	}

	public void ActivateSmash(){
		State = FemaleState.Idle;
		transform.localPosition = Pos_Smash;
		transform.localRotation = Quaternion.Euler(Rot_Smash);
	}

	public void Reset_SO(){
		transform.localPosition = new Vector3(0f,-1f,-2f);
		transform.eulerAngles = new Vector3 (0, 0, 0); 
	}

	public void Reset_CO(){
		transform.localPosition = new Vector3(0f,-1f, Hidden_Z);
		transform.eulerAngles = new Vector3 (0, 0, 0);
		State = FemaleState.Idle;
	}
}
