/*
 * Tags an obstacle as normal, duckable or jumpable through OBC_Type, which defaults to Normal.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Obstacle Scripts/Obstacle Controller")]
public class Obstacle_Controller : MonoBehaviour {

	public ObstacleType OBC_Type = ObstacleType.Normal;

	public enum ObstacleType{
		Normal,
		Duckable,
		Jumpable
	}

}
