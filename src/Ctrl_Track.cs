/*
 * Tags a track segment and marks its mesh objects static at start, and reports its end point
 * TrackLength along world z.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Control Scripts/Ctrl_Track")]
public class Ctrl_Track : MonoBehaviour 
{
    public float TrackLength = 36.0f;

	// Use this for initialization
	void Start () 
    {
        gameObject.tag = "Track";
        SetAllToStatic();
	}

    void SetAllToStatic()
    {
        MeshRenderer[] objs = transform.GetComponentsInChildren<MeshRenderer>();
        foreach (MeshRenderer mesh in objs)
        {
            mesh.gameObject.isStatic = true;
        }
    }

    public Vector3 GetTrackEndPosition()
    {
        Vector3 trackend = transform.position;
        // Example: pivot z of 10 with length 36 gives an end z of 46.
        trackend.z += TrackLength;
        return trackend;
    }
}
