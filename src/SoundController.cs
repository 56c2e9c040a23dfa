using UnityEngine;

/// <summary>
/// Plays the button, back, level complete and checkpoint sounds, each from its own AudioSource.
/// Every scene holds one, reached through Static.
/// </summary>
public class SoundController : MonoBehaviour
{
	public static SoundController Static;

	public AudioSource buttonClickSource;
	public AudioSource backSource;
	public AudioSource levelCompleteSource;
	public AudioSource checkPointSource;

	void Awake()
	{
		Static = this;
	}

	public void PlayButtonClickSound()
	{
		buttonClickSource.Play();
	}

	public void playBackSound()
	{
		backSource.Play();
	}

	public void PlayLevlComptSound()
	{
		levelCompleteSource.Play();
	}

	public void playOnCheckPointSound()
	{
		checkPointSource.Play();
	}
}
