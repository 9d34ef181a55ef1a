/*
 * Tags its object as SoundFX and caches its AudioSource and the main camera object in Awake. Start
 * sets the volume from the saved setting, and Play moves the object to the camera's position
 * before playing.
 */
using UnityEngine;

public class SoundFX : MonoBehaviour
{
	public const string TAG = "SoundFX";
	private const string MAIN_CAMERA_TAG = "MainCamera";

	private AudioSource _audioSource;
	private GameObject _mainCameraObject;

	public AudioSource SoundAudioSource
	{
		get
		{
			return _audioSource;
		}
	}

	void Awake()
	{
		gameObject.tag = TAG;
		_audioSource = GetComponent<AudioSource>();

		if (!_audioSource)
		{
			Debug.LogWarning(GetType().Name + " is missing component.");
			return;
		}

		_mainCameraObject = GameObject.FindWithTag(MAIN_CAMERA_TAG);
	}

	void Start()
	{
		_audioSource.volume = AudioManager.Instance.LoadSoundFXVolume();
	}

	public void Play()
	{
		transform.position = _mainCameraObject.transform.position;

		_audioSource.Play();
	}
}
