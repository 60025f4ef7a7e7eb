using UnityEngine;

[AddComponentMenu("Scripts/Player Scripts/Calculate Angle")]
public class CalculateAngle : MonoBehaviour {

	/// <summary>
	/// Angle in degrees of the line between the points, measured in the x/y plane, in the range -90
	/// to 90. From (0,0) to (1,1) it gives 45. When the x values are equal it divides by zero, and
	/// Atan of infinity gives ±90.
	/// </summary>
	public static float GetAngle(Vector3 form, Vector3 to){
		Vector3 TP2 = Vector3.zero;
		TP2.x = to.x;
		TP2.y = form.y;
		
		float side1 = to.y - TP2.y;
		float side2 = TP2.x - form.x;
		
		float rad = side1/side2;
		return RadToDegree(Mathf.Atan(rad));
	}
	public static float RadToDegree(float radius){
		return radius*180/Mathf.PI;	
	}
}
