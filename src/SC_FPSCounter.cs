using UnityEngine;

[AddComponentMenu("BrateVo/Counters/FPS Counter")]
public class SC_FPSCounter : MonoBehaviour {

	public float updateInterval = 0.5f;
	public string FPS_String;
	private float accum= 0; // FPS accumulated over the interval
	private int frames= 0; // Frames drawn over the interval
	private float timeleft; // Left time for current interval
	public Color TextColor;

	void Start() {
		timeleft = updateInterval;
	}

	void Update() {
		// A paused frame (time scale 0) has no rate and is left out.
		if(Time.deltaTime == 0) return;
		timeleft -= Time.deltaTime;
		// Time.timeScale / Time.deltaTime is one frame's rate scaled by time scale; the interval
		// average is accum / frames. Example: 30 frames at 60 fps sum to 1800, and 1800 / 30 gives
		// 60.
		accum += (Time.timeScale / Time.deltaTime);
		++frames;
		
		// Interval ended - update GUI text and start new interval
		if( timeleft <= 0.0 ){
			// display two fractional digits (f2 format)
			float fps = accum/frames;
			if(GetComponent<GUIText>() != null)
			{
				GetComponent<GUIText>().text = string.Format("{0:F2} FPS",fps);
				// Below 10 shows red, 10 up to 24 shows green, anything higher uses TextColor.
				if(fps < 10) {
					GetComponent<GUIText>().material.color = Color.red;
				}
				else if(fps < 24) {
					GetComponent<GUIText>().material.color = Color.green;
				}
				else {
					GetComponent<GUIText>().material.color = TextColor;
				}
			}
			FPS_String = "FPS - "+ (int)fps;
			// Restarts the full interval, so any overshoot past zero is dropped rather than
			// carried over.
			timeleft = updateInterval;
			accum = 0;
			frames = 0;
		}
	}
}
