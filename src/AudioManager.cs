/*
 * Stores the music volume, the sound-effect volume and the sound on/off switch in PlayerPrefs and
 * applies them to the audio. The first AudioManager to wake becomes the static Instance and
 * survives scene loads, and any later one destroys its own GameObject. Awake applies the stored
 * music volume to the AudioSource on its object and the switch to the global AudioListener volume.
 * Each SetAndStore method applies a value at once, then saves it through its Store counterpart.
 */
using UnityEngine;

// Keeps the game's sound settings: music volume, sound FX volume and sound on/off.
// The keys are not per player: PlayerID.ResetPlayer stores them back after a reset.
public class AudioManager : MonoBehaviour
{
	private const string MUSIC_VOLUME_NAME = "MusicVolume";
	private const string SOUND_FX_VOLUME_NAME = "SoundFXVolume";
	private const string SOUND_ON_NAME = "SoundOn";

	private static AudioManager _instance = null;

	private AudioSource _musicSource;

	public static AudioManager Instance
	{
		get
		{
			return _instance;
		}
	}

	private void Awake()
	{
		// Only one instance, kept across scenes
		if (_instance != null && _instance != this)
		{
			Destroy(gameObject);
			return;
		}

		_instance = this;
		DontDestroyOnLoad(gameObject);

		_musicSource = GetComponent<AudioSource>();
		if (!_musicSource)
		{
			Debug.LogWarning(GetType().Name + " is missing a reference.");
			return;
		}

		_musicSource.volume = LoadMusicVolume();
		AudioListener.volume = LoadSoundOn() ? 1.0f : 0.0f;
	}

	public float LoadMusicVolume()
	{
		return PlayerPrefs.GetFloat(MUSIC_VOLUME_NAME, 1.0f);
	}

	public float LoadSoundFXVolume()
	{
		return PlayerPrefs.GetFloat(SOUND_FX_VOLUME_NAME, 1.0f);
	}

	public bool LoadSoundOn()
	{
		// A missing key counts as on, and any stored value other than 1 counts as off.
		return !PlayerPrefs.HasKey(SOUND_ON_NAME) || 1 == PlayerPrefs.GetInt(SOUND_ON_NAME);
	}

	public void StoreMusicVolume(float volume)
	{
		PlayerPrefs.SetFloat(MUSIC_VOLUME_NAME, volume);
	}

	public void StoreSoundFXVolume(float volume)
	{
		PlayerPrefs.SetFloat(SOUND_FX_VOLUME_NAME, volume);
	}

	public void StoreSoundOn(bool soundOn)
	{
		PlayerPrefs.SetInt(SOUND_ON_NAME, soundOn ? 1 : 0);
	}

	public void SetAndStoreMusicVolume(float volume)
	{
		_musicSource.volume = volume;
		StoreMusicVolume(volume);
	}

	// Every sound effect is tagged by SoundFX
	public void SetAndStoreSoundFXVolume(float volume)
	{
		foreach (GameObject soundFX in GameObject.FindGameObjectsWithTag(SoundFX.TAG))
		{
			// Each tagged object must carry an AudioSource, or GetComponent gives null and this
			// line throws.
			soundFX.GetComponent<AudioSource>().volume = volume;
		}
		StoreSoundFXVolume(volume);
	}

	public void SetAndStoreSoundOn(bool soundOn)
	{
		AudioListener.volume = soundOn ? 1.0f : 0.0f;
		StoreSoundOn(soundOn);
	}
}
