// Stand-in for EZ GUI's controls: buttons, toggles, tabs, slider and the bistate panel.
// Input comes through UIManager.SendInput; states change for real, with no animation.
using System;
using UnityEngine;

public abstract class UIControl : SpriteBase, IUIObject
{
	public bool controlIsEnabled = true;
	InputDelegate _inputDelegates;
	ValueChangedDelegate _valueChangedDelegates;

	public string Text { get; set; }

	public void AddInputDelegate(InputDelegate inputDelegate)
	{
		_inputDelegates += inputDelegate;
	}

	// Disabled or hidden: no input. A delegate can stop the control's own reaction with NO_CHANGE.
	public void OnInput(ref POINTER_INFO ptr)
	{
		if (!controlIsEnabled || IsHidden())
		{
			return;
		}
		if (_inputDelegates != null)
		{
			_inputDelegates(ref ptr);
		}
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS && controlIsEnabled)
		{
			React();
		}
	}

	public void AddValueChangedDelegate(ValueChangedDelegate valueChangedDelegate)
	{
		_valueChangedDelegates += valueChangedDelegate;
	}

	protected void ValueChanged()
	{
		if (_valueChangedDelegates != null)
		{
			_valueChangedDelegates(this);
		}
	}

	protected virtual void React()
	{
	}
}

public class UIButton : UIControl
{
}

public class UIActionBtn : UIControl
{
}

public class UIRadioBtn : UIControl
{
}

public class UIBtnLoadScene : UIControl
{
	public string scene;

	protected override void React()
	{
		Application.LoadLevel(scene);
	}
}

public class UIStateToggleBtn : UIControl
{
	public string[] stateNames = new string[0];
	public AudioSource soundToPlay;
	int _state;
	AnimCompleteDelegate _animCompleteDelegate;

	public int StateNum
	{
		get { return _state; }
	}

	public string StateName
	{
		get { return stateNames[_state]; }
	}

	public int GetStateIndex(string stateName)
	{
		return Array.IndexOf(stateNames, stateName);
	}

	// No animation here: the state change completes at once.
	public void SetState(int state)
	{
		_state = state;
		if (_animCompleteDelegate != null)
		{
			_animCompleteDelegate(this);
		}
	}

	public void SetToggleState(string stateName)
	{
		SetState(GetStateIndex(stateName));
	}

	public void ToggleState()
	{
		SetState((_state + 1) % stateNames.Length);
	}

	public void SetAnimCompleteDelegate(AnimCompleteDelegate animCompleteDelegate)
	{
		_animCompleteDelegate = animCompleteDelegate;
	}

	protected override void React()
	{
		ToggleState();
		ValueChanged();
	}
}

public class UIPanelTab : UIStateToggleBtn
{
	public UIBistateInteractivePanel panel;

	protected override void React()
	{
		panel.ToggleState();
		base.React();
	}
}

public class UISlider : UIControl
{
	float _value;

	// Set by the host when the knob is dragged.
	public float Value
	{
		get { return _value; }
		set
		{
			_value = value;
			ValueChanged();
		}
	}
}

public class UIBistateInteractivePanel : MonoBehaviour, IUIObject
{
	public enum STATE
	{
		IN,
		OUT
	}

	public bool dismissable;
	STATE _state = STATE.OUT;
	InputDelegate _inputDelegates;

	public STATE State
	{
		get { return _state; }
	}

	public void Reveal()
	{
		_state = STATE.IN;
	}

	public void Hide()
	{
		_state = STATE.OUT;
	}

	public void ToggleState()
	{
		_state = _state == STATE.IN ? STATE.OUT : STATE.IN;
	}

	public void AddInputDelegate(InputDelegate inputDelegate)
	{
		_inputDelegates += inputDelegate;
	}

	// Only a panel that is IN gets input; a press dismisses a dismissable one.
	public void OnInput(ref POINTER_INFO ptr)
	{
		if (_state != STATE.IN)
		{
			return;
		}
		if (_inputDelegates != null)
		{
			_inputDelegates(ref ptr);
		}
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS && _state == STATE.IN && dismissable)
		{
			Hide();
		}
	}
}
