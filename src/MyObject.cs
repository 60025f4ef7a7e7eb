/*
 * Component holding a single private in-use flag.
 */
using UnityEngine;

public class MyObject : MonoBehaviour {

	private bool ObjectInUse = false;
}
