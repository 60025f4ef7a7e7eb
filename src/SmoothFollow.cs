using UnityEngine;

[AddComponentMenu("Scripts/Utilities/Smooth Follow")]
public class SmoothFollow : MonoBehaviour
{
    public bool Follow;
    public Transform target;
    public float LookAtOffHeight;
    public float DistanceToTarget = 10.0f;
    public float SourceHeight = 5.0f;
    public float SourceHeightDamping = 2.0f;
    public float RotationDamping = 3.0f;

    void LateUpdate()
    {
        // Unity's null check, so a destroyed target also stops the camera.
        if (!target)
            return;

        // With Follow off the camera only turns to look at the target and does not move.
        if (Follow)
        {
            // Calculate the current rotation angles
            float wantedRotationAngle = target.eulerAngles.y;
            float wantedHeight = target.position.y + SourceHeight;
            float currentRotationAngle = transform.eulerAngles.y;
            float currentHeight = transform.position.y;

            // Damp the rotation around the y-axis
            currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, RotationDamping * Time.deltaTime);

            // Damp the height
            currentHeight = Mathf.Lerp(currentHeight, wantedHeight, SourceHeightDamping * Time.deltaTime);

            // Convert the angle into a rotation
            var currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);

            // Set the position of the camera on the x-z plane to:
            // distance meters behind the target
            transform.position = target.position;
            // The camera sits DistanceToTarget behind the target's damped heading, and only the
            // height is set on its own below.
            transform.position -= currentRotation * Vector3.forward * DistanceToTarget;

            // Set the height of the camera
            Vector3 Position = transform.position;
            Position.y = currentHeight;
            transform.position = Position;

        }

        // Always look at the target
        Vector3 WorldPos = target.position;
        // The look point is raised so the target is not in the middle of the view.
        WorldPos.y += LookAtOffHeight;
        transform.LookAt(WorldPos);

    }
}
