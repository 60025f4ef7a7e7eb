using UnityEngine;
using TalsaTo;

/*================SC_SphereCollider===============
 * This script can be used to make a Sphere around GameObject. Based on the collision on the sphere, you can execute funcations in your GameObject
 
 * Instruction:    [1] Add this script to your GameObjects
 *                 [2] Assign a TargetTransform to check collisions against
 */


[AddComponentMenu("BrateVo/Colliders/SCRSphereCollider")]
public class SC_SphereCollider : MonoBehaviour 
{

    //  our Sphere position in world space
    public float Collider_Size;
    public Vector3 Collider_Pos;
    public SC_ColorList ColliderColor;
	
    void Start()
	{
        
	}

    //===============Standalone specific:
    
    public Transform TargetTransform;
    private bool Enter_Collider = false;
    private void Update()
    {
        if(TargetTransform != null) { CalculateColliderData(); CheckCollision(); }
        else Debug.Log("Target not available for GameObject '" + gameObject.name + "' to detect collisions");
    }
    private void CheckCollision()
    {
        // Distance is measured to the object's pivot; Collider_Size is the radius, and a target
        // exactly on the surface counts as inside.
        float distance = Vector3.Magnitude(TargetTransform.position - Collider_Pos);
        if(distance <= Collider_Size) 
        { 
            // Sent only on the first frame inside; the flag resets once the target is outside the
            // radius.
            if(Enter_Collider == false)  { gameObject.SendMessage("OnSCTriggerEnter", SendMessageOptions.DontRequireReceiver);  Enter_Collider = true; } 
        }
        else if(Enter_Collider == true) { Enter_Collider = false; }
    }
    private void CalculateColliderData()
    {
        
        // The sphere centre always follows the object's position, refreshed each frame and before
        // drawing.
        Collider_Pos = transform.position;
       
    }
    void OnDrawGizmos()
    {
        CalculateColliderData();
        Gizmos.color = BrateVo.GetColorFromList(ColliderColor);
        Gizmos.DrawWireSphere(Collider_Pos, Collider_Size);
        
    }

    
}
