/*
 * Declares an empty component that adds no behaviour to its object.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Control Scripts/Ctrl_WorldDestroyer")]
public class Ctrl_WorldDestroyer : MonoBehaviour 
{
	
}
