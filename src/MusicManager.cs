using UnityEngine;

/// <summary>
/// Plays the looping game music on the AudioSource of this object: full volume in a run, quieter
/// behind the menus, muted while sound is disabled.
/// </summary>
public class MusicManager : MonoBehaviour
{
	public static MusicManager Instance;

	public AudioClip GameMusic;
	const float FG_Volume = 1.0f;
	const float BG_Volume = 0.4f;

	AudioSource Source;

	void Awake ()
	{
		Instance = this;
		Source = GetComponent<AudioSource>();
		Source.loop = true;
	}

	public void PlayGameMusic ()
	{
		if(!Source.isPlaying)
		{
			Source.clip = GameMusic;
			Source.Play();
		}
	}

	public void SetGameMusicInBG ()
	{
		Source.volume = BG_Volume;
	}

	/// <summary>
	/// restart plays the music from its start (a new run); otherwise it only comes back to full volume.
	/// </summary>
	public void SetGameMusicInFG (bool restart)
	{
		Source.volume = FG_Volume;
		if(restart)
			Source.Stop();
		PlayGameMusic();
	}

	/// <summary>
	/// Disabled mutes the music; enabled unmutes it and starts it if it was never started (sound
	/// was off at launch).
	/// </summary>
	public void UpdateMusicManager (bool disabled)
	{
		Source.mute = disabled;
		if(!disabled)
			PlayGameMusic();
	}
}
