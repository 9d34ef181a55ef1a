/*
 * Binds a slider to the stored music volume: it loads the value at start, then stores each new
 * value through AudioManager.
 */
using UnityEngine;

public class SliderAmbientSound : MonoBehaviour
{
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
		
		_slider.Value = AudioManager.Instance.LoadMusicVolume();
		
		// Registered after the initial value is set, so loading the stored volume is not written
		// straight back.
		_slider.AddValueChangedDelegate(OnValueChanged);
	}
	
	void OnValueChanged(IUIObject obj)
	{
		AudioManager.Instance.SetAndStoreMusicVolume(_slider.Value);
	}
}
