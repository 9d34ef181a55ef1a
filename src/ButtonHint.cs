/*
 * Runs a hint button that starts disabled and is switched on by Activate. A press while it is in
 * its "Active" state moves it to "Cooling Down" and tells the assigned MiniGameLogic. The logic
 * must be set through the MiniGameLogic property before a press arrives.
 */
using UnityEngine;

public class ButtonHint : MonoBehaviour
{
	const string ACTIVE_STATE_NAME = "Active";
	const string COOLING_DOWN_STATE_NAME = "Cooling Down";
	const string DISABLED_STATE_NAME = "Disabled";
	
	UIStateToggleBtn _button;
	
	MiniGameLogic _miniGameLogic;
	public MiniGameLogic MiniGameLogic
	{
		set
		{
			_miniGameLogic = value;
		}
	}
	
	// Use this for initialization
	void Start ()
	{
		_button = GetComponent<UIStateToggleBtn>();
		if (!_button)
		{
			Debug.LogWarning(this.GetType().Name + " not connected to UIStateToggleButton.");
			return;
		}
		
		_button.AddInputDelegate(ButtonInputReaction);
		
		_button.controlIsEnabled = false;
	}
	
	void ButtonInputReaction(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS)
		{
			ptr.evt = POINTER_INFO.INPUT_EVENT.NO_CHANGE;	// avoid other reactions to the press
			
			// Presses in any other state, such as during cooldown, are swallowed without notifying
			// the logic.
			if (_button.StateName == ACTIVE_STATE_NAME)
			{
				_button.SetToggleState(COOLING_DOWN_STATE_NAME);
				
				_miniGameLogic.ReactHintButtonPressed();
			}
		}
	}
	
	/// <summary>
	/// Assumes Start has already found the toggle button; enabling the control lets presses reach
	/// ButtonInputReaction.
	/// </summary>
	public void Activate()
	{
		_button.SetToggleState(ACTIVE_STATE_NAME);
		
		_button.controlIsEnabled = true;
	}
}
