/*
 * After all Update calls each frame, keeps this object a fixed distance behind its target along
 * world z and a fixed height above it, always facing it.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour {


    public Transform mTargetToFollow;
    public float distance = 1.0f;
    public float height = 0.2f;

	void Start () {
	
	}

    // Update is called once per frame
    void LateUpdate()
    {
        if (!mTargetToFollow)
            return;
        Vector3 newPos = mTargetToFollow.position;
        newPos.z -= distance;
        newPos.y = mTargetToFollow.position.y + height;
        transform.position = newPos;
        transform.LookAt(mTargetToFollow);
    }
}
