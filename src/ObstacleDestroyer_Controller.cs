/*
 * Keeps the most recently awakened instance in the static Instance field for other scripts.
 */
using UnityEngine;

public class ObstacleDestroyer_Controller : MonoBehaviour {
	public static ObstacleDestroyer_Controller Instance;

	void Awake(){
		Instance = this;
	}

}
