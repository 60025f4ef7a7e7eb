using UnityEngine;

/// <summary>
/// The unlock button of one character (MainUI_Controller.Player_Button_List). The character counts
/// as unlocked when PlayerPrefs holds 1 under UnlockKey; the button then shows its unlocked look.
/// </summary>
public class PlayerBtn_Controller : MonoBehaviour
{
	// Kept as the other own classes do; with several buttons it is the last one woken.
	public static PlayerBtn_Controller Instance;

	// One key per button, set in the scene (e.g. "Player_2_Unlocked").
	public string UnlockKey;
	public GameObject LockedObject;
	public GameObject UnlockedObject;

	void Awake ()
	{
		Instance = this;
	}

	void Start ()
	{
		ShowState(PlayerPrefs.GetInt(UnlockKey, 0) == 1);
	}

	/// <summary>
	/// Called after MainUI_Controller took the price in coins.
	/// </summary>
	public void SetPlayerUnLockSuccessFull ()
	{
		SoundManager.Instance.Play_UnLockSound();
		SetUnlocked();
	}

	/// <summary>
	/// Called some time after a share (MainUI_Controller.UnlockLisaForFree), so no sound.
	/// </summary>
	public void SetPlayerUnLockForFree ()
	{
		SetUnlocked();
	}

	void SetUnlocked ()
	{
		PlayerPrefs.SetInt(UnlockKey, 1);
		ShowState(true);
	}

	void ShowState (bool unlocked)
	{
		LockedObject.SetActive(!unlocked);
		UnlockedObject.SetActive(unlocked);
	}
}
