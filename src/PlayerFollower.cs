using UnityEngine;

public class PlayerFollower : MonoBehaviour {
    public Transform mTargetToFollow;

	void Start () {
	
	}

	// Update is called once per frame
	void LateUpdate () {
        // LateUpdate runs after the target has moved this frame, so the copy is not a frame
        // behind.
        transform.position = mTargetToFollow.position;
	}
}
