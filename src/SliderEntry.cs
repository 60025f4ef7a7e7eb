/*
 * Starts the player's bar-slide animation when a Player-tagged collider enters this trigger.
 */
using UnityEngine;

public class SliderEntry : MonoBehaviour {

	void OnTriggerEnter(Collider Target){
		if(Target.gameObject.tag == "Player"){
			Player_Controller.Instance.PlayBarSlideAnimation();
		}
	}
}
