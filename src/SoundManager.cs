using UnityEngine;

/// <summary>
/// Plays the game's short sounds through the AudioSource on this object; the looping counter sound
/// gets a second source of its own, added in Awake, so it can be stopped without cutting the rest.
/// Nothing starts while SoundDisabled (MainUI_Controller sets it from the saved choice).
/// </summary>
public class SoundManager : MonoBehaviour
{
	public static SoundManager Instance;

	public bool SoundDisabled;

	public AudioClip ButtonClickSound;
	public AudioClip CoinSound;
	public AudioClip ArchCoinSound;
	public AudioClip UnLockSound;
	public AudioClip PowerUpSound;
	public AudioClip CounterSound;

	AudioSource Source;
	AudioSource CounterSource;

	void Awake ()
	{
		Instance = this;
		Source = GetComponent<AudioSource>();
		CounterSource = gameObject.AddComponent<AudioSource>();
		CounterSource.loop = true;
	}

	void PlaySound (AudioClip clip)
	{
		if(SoundDisabled || clip == null)
			return;
		Source.PlayOneShot(clip);
	}

	public void Play_ButtonClickSound ()
	{
		PlaySound(ButtonClickSound);
	}

	/// <summary>
	/// Coins of an arc (Coin_Controller.IsArchCoin) have their own clip.
	/// </summary>
	public void Play_CoinSound (bool isArchCoin)
	{
		PlaySound(isArchCoin ? ArchCoinSound : CoinSound);
	}

	public void Play_UnLockSound ()
	{
		PlaySound(UnLockSound);
	}

	public void Play_PowerUpSound ()
	{
		PlaySound(PowerUpSound);
	}

	/// <summary>
	/// Starts the looping counter sound (coins counting up) or stops it; stopping works even while
	/// sound is disabled.
	/// </summary>
	public void Play_CounterSound (bool on)
	{
		if(on && !SoundDisabled && CounterSound != null)
		{
			if(!CounterSource.isPlaying)
			{
				CounterSource.clip = CounterSound;
				CounterSource.Play();
			}
		}
		else if(!on)
		{
			CounterSource.Stop();
		}
	}
}
