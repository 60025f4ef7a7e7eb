/*
 * Wobbles the object by nudging its rotation's z component down for about 40 frames and then up
 * for 40. time advances 0.05 per frame, not per second.
 */
using UnityEngine;

public class ShakeMe : MonoBehaviour
{
    private float time;
    private float speed = 0.5f;
	
    void Update()
    {
        Quaternion rot = transform.rotation;
        time = time + 0.05f;
        if (time < 4)
        {
            if (time < 2)
            {
                rot.z -= speed * Time.deltaTime;
            }
            else
            {
                rot.z += speed * Time.deltaTime;
            }
        }
        else
        {
            time = 0;
        }
        transform.rotation = rot;
    }
}
