/*
 * Counts frame time up to CountDownSeconds while Running. It then clamps the elapsed time,
 * switches to Stopped and calls the handler set by SetTimeIsUpDelegate. StartTimer and
 * RestartTimer both start again from zero. Pause and Resume return false unless the timer is in
 * the state they leave.
 */
using UnityEngine;

public class TimerSimple : MonoBehaviour
{
	public enum StateTimer
	{
		NotStarted,
		Running,
		Paused,
		Stopped
	}

	public delegate void TimeIsUpDelegate();

	private StateTimer _state;
	private float _timeElapsed;
	private float _countDownSeconds;
	private TimeIsUpDelegate TimeIsUpHandler;
	
	public float CountDownSeconds
	{
		get { return _countDownSeconds; }
		set { _countDownSeconds = value; }
	}

	public float TimeElapsedSeconds
	{
		get { return _timeElapsed; }
	}

	// Update is called once per frame
	void Update()
	{
		if (_state == StateTimer.Running)
		{
			_timeElapsed += Time.deltaTime;

			if (_timeElapsed > _countDownSeconds)
			{
				_timeElapsed = _countDownSeconds;
				// Stopped is set before the handler runs, so the handler can call StartTimer to
				// begin a new countdown without that being overwritten.
				_state = StateTimer.Stopped;
				TimeIsUpHandler();
			}
		}
	}

	public void StartTimer()
	{
		_state = StateTimer.Running;
		_timeElapsed = 0.0f;
	}

	public void ResetTimer()
	{
		_state = StateTimer.NotStarted;
		_timeElapsed = 0.0f;
	}

	public void RestartTimer()
	{
		StartTimer();
	}

	public void Stop()
	{
		_state = StateTimer.Stopped;
	}

	public bool Pause()
	{
		bool success = true;

		if (_state == StateTimer.Running)
		{
			_state = StateTimer.Paused;
		}
		else
		{
			success = false;
		}

		return success;
	}

	public bool Resume()
	{
		bool success = true;

		if (_state == StateTimer.Paused)
		{
			_state = StateTimer.Running;
		}
		else
		{
			success = false;
		}

		return success;
	}

	public void SetTimeIsUpDelegate(TimeIsUpDelegate timeIsUpDelegate)
	{
		TimeIsUpHandler = timeIsUpDelegate;
	}
}
