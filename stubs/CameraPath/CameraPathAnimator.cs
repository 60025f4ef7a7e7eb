// Stand-in for the camera path animator: no path is followed here; after Play() it runs for
// pathTime seconds of game time and then raises AnimationFinishedEvent once.
using UnityEngine;

public class CameraPathAnimator : MonoBehaviour
{
    public delegate void AnimationFinishedEventHandler();

    public event AnimationFinishedEventHandler AnimationFinishedEvent;

    /// <summary>Seconds the animation takes from start to end.</summary>
    public float pathTime = 10f;

    bool  playing;
    float elapsed;

    public bool isPlaying
    {
        get { return playing; }
    }

    /// <summary>Starts from the beginning; a call while playing changes nothing.</summary>
    public void Play()
    {
        if (playing)
            return;
        playing = true;
        elapsed = 0f;
    }

    void Update()
    {
        if (!playing)
            return;
        elapsed += Time.deltaTime;
        if (elapsed < pathTime)
            return;
        playing = false;
        if (AnimationFinishedEvent != null)
            AnimationFinishedEvent();
    }
}
