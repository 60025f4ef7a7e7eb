/*
 * Turns this object toward Target every LateUpdate, either easing toward it or snapping at once,
 * and freezes any Rigidbody's rotation.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Utilities/Smooth Look At")]
public class SmoothLookAt : MonoBehaviour
{
    public Transform Target;

    public bool Smooth = true;
    public float Damping = 6.0f;


    void Start()
    {
        // Make the rigid body not change rotation
        if (GetComponent<Rigidbody>())
            GetComponent<Rigidbody>().freezeRotation = true;
    }

    void LateUpdate()
    {
        if (Target)
        {
            if (Smooth)
            {
                var rotation = Quaternion.LookRotation(Target.position - transform.position);
                // A frame of 0.016 seconds with Damping 6 closes about a tenth of the remaining
                // angle.
                transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * Damping);
            }
            else
            {
                transform.LookAt(Target);
            }
        }
    }
}
