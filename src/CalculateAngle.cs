/*
 * Computes the slope angle in degrees from one point to another using only x and y, as the
 * arctangent of rise over run, so results lie between -90 and 90.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Player Scripts/Calculate Angle")]
public class CalculateAngle : MonoBehaviour {

	public static float GetAngle(Vector3 from, Vector3 to){
		Vector3 corner = Vector3.zero;
		corner.x = to.x;
		corner.y = from.y;
		
		float side1 = to.y - corner.y;
		float side2 = corner.x - from.x;
		
		// When x is equal and y differs, the ratio is infinite and Atan gives plus or minus 90
		// degrees.
		float tangent = side1/side2;
		return RadToDegree(Mathf.Atan(tangent));
	}
	public static float RadToDegree(float radians){
		return radians*180/Mathf.PI;	
	}
}
