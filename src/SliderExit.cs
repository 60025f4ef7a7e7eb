/*
 * Switches the player to the run-slide animation when a Player-tagged collider leaves this
 * trigger.
 */
using UnityEngine;

public class SliderExit : MonoBehaviour {

	void OnTriggerExit(Collider Target){
		if(Target.gameObject.tag == "Player"){
			Player_Controller.Instance.PlayRunSlideAnimation();
		}
	}
}
