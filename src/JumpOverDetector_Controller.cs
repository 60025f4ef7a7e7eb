/*
 * Reports each Player-tagged collider entering this trigger to the mission manager as one barrier
 * jump.
 */
using UnityEngine;

public class JumpOverDetector_Controller : MonoBehaviour {

	void OnTriggerEnter(Collider Target){
		if(Target.gameObject.tag == "Player"){
			Mgr_Missions.Instance.UpdateBarrierJumpCount();
		}
	}
}
