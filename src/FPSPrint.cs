/*
 * Samples the frame rate in an endless coroutine started by Start, and draws the latest value on
 * screen with the immediate-mode GUI on every OnGUI call.
 */
using UnityEngine;
using System.Collections;
/////////////////////////////////////////////////////
// This FPS counter draws the number on the screen //
/////////////////////////////////////////////////////
public class FPSPrint : MonoBehaviour
{
    public GUIStyle textStyle;
    public float frequency = 0.5f; // The update frequency of the fps

    public int FramesPerSec 
    {
        get;
        protected set;
    }

    void Start()
    {
        StartCoroutine(FPS());   
    }

    private IEnumerator FPS()
    {
        for(;;)
        {
            // Capture frame-per-second
            int lastFrameCount = Time.frameCount;
            float lastTime = Time.realtimeSinceStartup;

            yield return new WaitForSeconds(frequency);

            // Frames are counted against real elapsed time. For example, 30 frames over 0.5
            // seconds gives RoundToInt(60) = 60.
            float timeSpan = Time.realtimeSinceStartup - lastTime;
            int frameCount = Time.frameCount - lastFrameCount;

            // Display it
            FramesPerSec = Mathf.RoundToInt(frameCount / timeSpan);
        }
    }


    void OnGUI()
    {
        // Until the first sample finishes, the label shows 0.
        GUI.Label(new Rect(10f, 200f, 60f, 60f), "FPS: " + FramesPerSec, textStyle);
    }
}
