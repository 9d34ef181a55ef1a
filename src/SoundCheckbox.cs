/*
 * Toggle bound to the stored sound on/off setting, where state 0 means on and state 1 means off.
 * Start shows the stored value, and each change writes it back through AudioManager.
 */
using UnityEngine;

public class SoundCheckbox : MonoBehaviour
{
	const int STATE_ON_NUMBER = 0;
	const int STATE_OFF_NUMBER = 1;
	
	UIStateToggleBtn _checkbox;
	
	// Use this for initialization
	void Start ()
	{
		_checkbox = GetComponent<UIStateToggleBtn>();
		if (!_checkbox)
		{
			Debug.LogWarning(this.GetType().Name + " is missing component.");
			return;
		}
		
		if (AudioManager.Instance.LoadSoundOn())
        {
			_checkbox.SetState(STATE_ON_NUMBER);
		}
		else
		{
			_checkbox.SetState(STATE_OFF_NUMBER);
		}
		
		_checkbox.AddValueChangedDelegate(OnValueChanged);
	}
	
	void OnValueChanged(IUIObject obj)
	{
		// Any state other than the off state counts as on.
		if (_checkbox.StateNum == STATE_OFF_NUMBER)
		{
			AudioManager.Instance.SetAndStoreSoundOn(false);
		}
		else
		{
			AudioManager.Instance.SetAndStoreSoundOn(true);
		}
	}
}
