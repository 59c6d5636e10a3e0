using UnityEngine;
using System.Collections;

/// <summary>
/// Plays the game's sounds, one AudioSource per id; kept across scenes.
/// </summary>
public class SoundManager : MonoBehaviour
{
	public static SoundManager instance;

	public const int SND_Button1 = 0;
	public const int SND_Button2 = 1;
	public const int SND_Loop1 = 2;
	public const int SND_Loop2 = 3;
	public const int SND_Screenshot = 4;
	public const int SND_TimerTick1 = 5;
	public const int SND_UnlockBundleContent = 6;
	public const int SND_Woosh1 = 7;

	/// <summary>
	/// Indexed by the SND_ ids.
	/// </summary>
	public AudioSource[] sounds;

	void Awake()
	{
		if (instance != null && instance != this)
		{
			Destroy(gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad(gameObject);
	}

	void Start()
	{
		if (PlayerPrefs.GetInt(PlayerPrefsKeys.MuteSound) == 1)
			ChangeVolumeAll(0f);
	}

	public void PlaySound(int id)
	{
		sounds[id].Play();
	}

	public void PlaySoundWithDelay(int id, float delay)
	{
		StartCoroutine(PlayAfter(id, delay));
	}

	IEnumerator PlayAfter(int id, float delay)
	{
		yield return new WaitForSeconds(delay);
		PlaySound(id);
	}

	public void LoopSound(int id)
	{
		sounds[id].loop = true;
		sounds[id].Play();
	}

	public void StopSound(int id)
	{
		sounds[id].Stop();
	}

	public void ChangeVolumeAll(float volume)
	{
		foreach (AudioSource sound in sounds)
			sound.volume = volume;
	}
}
