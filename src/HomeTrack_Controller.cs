/*
 * A component holding one private Transform field and no behaviour.
 */
using UnityEngine;

public class HomeTrack_Controller : MonoBehaviour 
{

	private Transform Target;
}
