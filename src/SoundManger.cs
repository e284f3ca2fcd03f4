/*
 * Plays the engine or star sound only when the SOUND preference is exactly ON, so an unset or
 * other value stays silent; Awake stores the instance for other code.
 */
using UnityEngine;
public class SoundManger : MonoBehaviour
{
	public static SoundManger instance;
	public AudioSource engineSound;
	public AudioSource starSound;

	void Awake()
	{
		instance = this;
	}

	// "SOUND" is the setting that UIManager.OnSoundOnOff writes.
	public void EngineSound()
	{
		if (PlayerPrefs.GetString("SOUND") == "ON")
		{
			engineSound.Play();
		}
	}

	public void StarSound()
	{
		if (PlayerPrefs.GetString("SOUND") == "ON")
		{
			starSound.Play();
		}
	}
}
