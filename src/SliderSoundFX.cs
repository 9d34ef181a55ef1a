/*
 * Binds a slider to the stored sound effects volume. The value is loaded at start and saved, with
 * a sample sound, when the user lets go.
 */
using UnityEngine;

public class SliderSoundFX : MonoBehaviour
{
	public SoundFX changeSound;
	
	UISlider _slider;
	
	// Use this for initialization
	void Start ()
	{
		_slider = GetComponent<UISlider>();
		if (!_slider)
		{
			Debug.LogWarning(this.GetType().Name + " is missing component.");
			return;
		}
		if (!changeSound)
		{
			Debug.LogWarning(this.GetType().Name + " missing reference.");
			return;
		}
		
		_slider.Value = AudioManager.Instance.LoadSoundFXVolume();
		
		_slider.AddInputDelegate(OnInput);
	}
	
	void OnInput(ref POINTER_INFO ptr)
	{
		// Only taps and releases save and play, so dragging does not play the sample at every
		// step.
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP ||
            ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE ||
            ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE_OFF)
		{
			AudioManager.Instance.SetAndStoreSoundFXVolume(_slider.Value);
			
			changeSound.Play();
		}
	}
}
