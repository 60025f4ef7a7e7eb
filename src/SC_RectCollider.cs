/*
 * Builds the four world-space corners of a rectangle from this object's position, an offset, a
 * size and a chosen plane, and tests each frame whether the target's position falls inside it.
 * When the target first enters, it sends OnSCTriggerEnter to this GameObject once, then waits for
 * the target to leave before it can fire again. No message is sent on exit. The gizmo draw
 * recomputes the corners, so the outline tracks the object in the editor too.
 */
using UnityEngine;
using TalsaTo;

/*================SC_RectCollider===============
 * This script can be used to make a rectangle. The rectangle can be used to check simple collisions on a given plane orientation
 
 * Instruction:    [1] Add this script to your GameObjects
 *                 [2] Assign a TargetTransform to check collisions against
 */


[AddComponentMenu("BrateVo/Colliders/SCRectangleCollider")]
public class SC_RectCollider : MonoBehaviour
{

    //  our vertex position in world space
    public Vector3 Rec_Pos, Rec_Offset_Pos;
    /// <summary>
    /// In the two fixed planes x is the length along z or x and y the width along y; in the default
    /// plane x runs along local x and y along local z.
    /// </summary>
    public Vector2 Rec_Size = new Vector2(1,1);
    public SC_ColorList ColliderColor;
    public SC_PlaneOrientation ColliderOrientPlane;
	
    //  our vertex points for the rectangle
    private Vector3[] ColliderVertics = new Vector3[4];

    //  update our vertex points
    void Start()
    {
        CalculateColliderData();
    }

    //===============Standalone specific:
    public float RecLength_Min, RecLength_Max,RecWidth_Min, RecWidth_Max;
    /// <summary>
    /// Latch that keeps the enter message from repeating while the target stays inside.
    /// </summary>
    private bool Enter_Collider = false;
    public Transform TargetTransform;
    private void Update()
    {
        // Corners are recomputed every frame so the rectangle follows a moving object.
        if(TargetTransform != null) { CalculateColliderData(); CheckCollision(); } 
        else Debug.Log("Target not available for GameObject '" + gameObject.name + "' to detect collisions");
    }
    private void CheckCollision() 
    {
        Vector3 point =  TargetTransform.position;
        
        // Both edges start at corner 3 and are perpendicular, so they act as the rectangle's two
        // axes.
        Vector3 ab = ColliderVertics[0] - ColliderVertics[3];
        Vector3 ad = ColliderVertics[2] - ColliderVertics[3];
        // Equals twice the point's offset from the centre, since the centre is the midpoint of
        // corners 0 and 2.
        Vector3 am = (2.0f * point) - ColliderVertics[0] - ColliderVertics[2];
        // Each pair keeps the projection within half an edge: -|ad|² ≤ ad·am ≤ |ad|². For XY,
        // centre 0 and size (2,2): ad=(2,0,0), |ad|²=4; point (0.5,0,0) gives 2, inside; (1.5,0,0)
        // gives 6, outside. Distance off the plane is not checked.
        if((Vector3.Dot(ad, am - ad) <= 0.0 && Vector3.Dot(ad, am + ad) >= 0.0 &&   Vector3.Dot(ab, am - ab) <= 0.0 && Vector3.Dot(ab, am + ab) >= 0.0))
        {
            if(Enter_Collider == false)  { gameObject.SendMessage("OnSCTriggerEnter", SendMessageOptions.DontRequireReceiver); Enter_Collider = true; }
        }
        else if(Enter_Collider == true) { Enter_Collider = false; }
        
    }
    private void CalculateColliderData()
    {
        
        // The offset is added in world space and is not rotated with the object.
        Rec_Pos = Rec_Offset_Pos + transform.position;
        
        
        switch(ColliderOrientPlane)
        {
            case SC_PlaneOrientation.YZ_Norm_Right:
                // With Rec_Pos.z 5 and Rec_Size.x 2 the length runs from z 4 to 6, at the object's
                // fixed x.
                RecLength_Min = Rec_Pos.z - (Rec_Size.x / 2); 
                RecLength_Max = Rec_Pos.z + (Rec_Size.x / 2); 
                RecWidth_Min = Rec_Pos.y - (Rec_Size.y / 2); 
                RecWidth_Max = Rec_Pos.y + (Rec_Size.y / 2);
                
                ColliderVertics[0] = new Vector3(Rec_Pos.x, RecWidth_Max  , RecLength_Min);
                ColliderVertics[1] = new Vector3(Rec_Pos.x, RecWidth_Max , RecLength_Max);
                ColliderVertics[2] = new Vector3(Rec_Pos.x, RecWidth_Min , RecLength_Max);
                ColliderVertics[3] = new Vector3(Rec_Pos.x, RecWidth_Min , RecLength_Min);
                
                break;
            case SC_PlaneOrientation.XY_Norm_Fwd:
                RecLength_Min = Rec_Pos.x - (Rec_Size.x / 2); 
                RecLength_Max = Rec_Pos.x + (Rec_Size.x / 2); 
                RecWidth_Min = Rec_Pos.y - (Rec_Size.y / 2); 
                RecWidth_Max = Rec_Pos.y + (Rec_Size.y / 2);
                
                ColliderVertics[0] = new Vector3(RecLength_Min, RecWidth_Max , Rec_Pos.z);
                ColliderVertics[1] = new Vector3(RecLength_Max, RecWidth_Max , Rec_Pos.z);
                ColliderVertics[2] = new Vector3(RecLength_Max, RecWidth_Min , Rec_Pos.z);
                ColliderVertics[3] = new Vector3(RecLength_Min, RecWidth_Min , Rec_Pos.z);
                break;
            // TransformDirection turns the corners with the object's rotation but ignores scale,
            // so the size stays in world units; the min and max fields keep their previous values
            // here.
            default :
                ColliderVertics[0] = Rec_Pos + transform.TransformDirection(-Rec_Size.x / 2 , 0 , Rec_Size.y /2);
                ColliderVertics[1] = Rec_Pos + transform.TransformDirection(Rec_Size.x / 2 , 0 , Rec_Size.y /2);
                ColliderVertics[2] = Rec_Pos + transform.TransformDirection(Rec_Size.x / 2 , 0 , -Rec_Size.y /2);
                ColliderVertics[3] = Rec_Pos + transform.TransformDirection(-Rec_Size.x / 2 , 0 , -Rec_Size.y /2);
                break;
        }

    }
    //  we're drawing the outline of the rectangle through its four points
    void OnDrawGizmos()
    {
        // Recomputed here because Update may not run in the editor.
        CalculateColliderData();
        Gizmos.color = BrateVo.GetColorFromList(ColliderColor);
        Gizmos.DrawLine(ColliderVertics[0], ColliderVertics[1]);
        Gizmos.DrawLine(ColliderVertics[1], ColliderVertics[2]);
        Gizmos.DrawLine(ColliderVertics[2], ColliderVertics[3]);
        Gizmos.DrawLine(ColliderVertics[3], ColliderVertics[0]);
    }



}
