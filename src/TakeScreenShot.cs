using UnityEngine;
using System.IO;

/// <summary>
/// Saves a capture of the screen, SuperSize times its size, and shares it with the run's score
/// for GameOver_Controller's share.
/// </summary>
public class TakeScreenShot : MonoBehaviour
{
	public static TakeScreenShot Instance;

	const int SuperSize = 2;
	const string FileName = "ScreenShot.png";

	void Awake ()
	{
		Instance = this;
	}

	/// <summary>
	/// Each capture replaces the previous one.
	/// </summary>
	public void TakeHiResShot ()
	{
		string path = Path.Combine(Application.persistentDataPath, FileName);
		Application.CaptureScreenshot(path, SuperSize);
		Debug.Log("Screenshot saved: " + path);
		PluginManager.Instance.shareMyScoreWithImage(GameOver_Controller.Instance.Score_Local, path);
	}
}
