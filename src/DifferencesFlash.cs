/*
 * Switches the differences game between past and present views through a toggle button that
 * swallows all input. The timer toggles the button after flashIntervalSeconds. When the toggle
 * animation ends, the state name decides the view: present hides the differences and tells
 * DifferencesGameLogic, while past shows them and restarts the timer. StartFlash begins the cycle,
 * Pause and Resume act only in the past, and Flashback returns from present to past.
 */
using UnityEngine;

public class DifferencesFlash : MonoBehaviour
{
	public float flashIntervalSeconds;
	public SpriteText timeText;
	
	public const string TIME_TEXT_PRESENT_STRING = "Present";
	public const string TIME_TEXT_PAST_STRING = "Flashback";

	const string PRESENT_STATE_NAME = "Present";

	public enum StateFlash
	{
		PastInitial = 0,
		Past,
		PastPaused,
		PresentInitial,
		Present
	}
	/// <summary>
	/// PastInitial waits for StartFlash; PastPaused is entered only from Past and left only through
	/// Resume.
	/// </summary>
	StateFlash _state;

	UIStateToggleBtn _inputBlock;
	TimerSimple _toggleTimer;
	
	DifferencesGameLogic _differencesGameLogic;
	public DifferencesGameLogic DifferencesGameLogic
	{
		set
		{
			_differencesGameLogic = value;
		}
	}
	
	bool _startPast = true;
	
	// Use this for initialization
	void Start ()
	{
		if (!_differencesGameLogic)
		{
			Debug.LogWarning("Link with DifferencesGameLogic missing.");
			return;
		}
		
		_inputBlock = GetComponent<UIStateToggleBtn>();
		_toggleTimer = GetComponent<TimerSimple>();
		if (!_inputBlock || !_toggleTimer)
		{
			Debug.LogWarning(this.GetType().Name + " missing needed component.");
			return;
		}

		_inputBlock.AddInputDelegate(InputBlockSelected);
		_inputBlock.SetAnimCompleteDelegate(FlashbackAnimCompleteDelegate);
		_toggleTimer.SetTimeIsUpDelegate(TimedToggle);
		_toggleTimer.CountDownSeconds = flashIntervalSeconds;

		// Starting in the past shows the differences and waits for StartFlash; starting in the
		// present hides them and notifies the game logic at once.
		if (_startPast)
		{
			_state = StateFlash.PastInitial;
			_differencesGameLogic.differenceSetScript.UnHideDifferences();
			timeText.Text = TIME_TEXT_PAST_STRING;
		}
		else
		{
			_state = StateFlash.PresentInitial;
			_differencesGameLogic.differenceSetScript.HideDifferences();
			timeText.Text = TIME_TEXT_PRESENT_STRING;
			
			_differencesGameLogic.ReactFlashToPresent();
		}
	}

	void InputBlockSelected(ref POINTER_INFO ptr)
	{
		ptr.evt = POINTER_INFO.INPUT_EVENT.NO_CHANGE;	// avoid other reactions
	}

	void TimedToggle()
	{
		// Toggling plays the button's transition; the view changes only when that animation
		// completes.
		_inputBlock.ToggleState();
	}

	void FlashbackAnimCompleteDelegate(SpriteBase sprite)
	{
		if (_inputBlock.StateName == PRESENT_STATE_NAME)
		{
			_state = StateFlash.Present;
			_differencesGameLogic.differenceSetScript.HideDifferences();
			timeText.Text = TIME_TEXT_PRESENT_STRING;

			_differencesGameLogic.ReactFlashToPresent();
		}
		else
		{
			_state = StateFlash.Past;
			_differencesGameLogic.differenceSetScript.UnHideDifferences();
			timeText.Text = TIME_TEXT_PAST_STRING;
			
			// Each return to the past restarts the countdown, so the next switch to the present
			// comes after another full interval.
			_toggleTimer.StartTimer();
		}
	}

	public void StartFlash()
	{
		if (_state == DifferencesFlash.StateFlash.PastInitial)
		{
			_toggleTimer.StartTimer();
			_state = StateFlash.Past;
		}
	}

	public void Pause()
	{
		if (_state == StateFlash.Past)
		{
			_state = StateFlash.PastPaused;

			_toggleTimer.Pause();
		}
	}

	public void Resume()
	{
		if (_state == StateFlash.PastPaused)
		{
			_state = StateFlash.Past;

			_toggleTimer.Resume();
		}
	}

	public void Flashback()
	{
		// Toggles only from the present; the completed animation then takes the past branch and
		// restarts the timer.
		if (_inputBlock.StateName == PRESENT_STATE_NAME)
		{
			_inputBlock.ToggleState();
		}
	}
}
