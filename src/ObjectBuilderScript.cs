/*
 * Component with a public BuildObject entry point.
 */
using UnityEngine;

public class ObjectBuilderScript : MonoBehaviour {

	public void BuildObject(){
	}
}
