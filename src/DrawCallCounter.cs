using UnityEngine;

/// <summary>
/// Counts visible renderers each frame and shows the total in the attached GUIText.
/// </summary>
[AddComponentMenu("BrateVo/Counters/DrawCall Counter")]
public class DrawCallCounter : MonoBehaviour {

	int drawcalls; // the actual calculation variable
	private GameObject[] allObjects;
	public Color TextColor;

	void Start() {
		// make sure we have a text attached
		if (!GetComponent<GUIText>())
		{
			Debug.Log("Utility DrawCall Counter needs a GUIText component!");
			enabled = false;
			return;
		}
	}

	void Update() {
		// Scans every GameObject on each frame, so the cost grows with scene size.
		allObjects = FindObjectsOfType(typeof(GameObject)) as GameObject[];
		
		foreach(GameObject go in allObjects) {
			//Check if the object is rendered
			Renderer r = go.GetComponent<Renderer>();
			if (r && r.isVisible) {
				drawcalls++;
			}
		}
		GetComponent<GUIText>().material.color = TextColor; 
		GetComponent<GUIText>().text = "DrawCalls - "+ drawcalls;
		// Reset after display so the next frame counts from zero.
		drawcalls = 0;
	}
}
