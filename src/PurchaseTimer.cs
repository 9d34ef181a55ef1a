/*
 * Counts down in real time for a purchase operation. StartTimer records Time.realtimeSinceStartup,
 * so the time scale has no effect. While Running, Update calls the handler set by
 * SetTimeIsUpDelegate once more than CountDownSeconds have passed, then switches to Stopped so
 * that HasTimedOut becomes true.
 */
using UnityEngine;

public class PurchaseTimer : MonoBehaviour
{
	public enum StatePurchaseTimer
	{
		NotStarted,
		Running,
		Stopped
	}

	public delegate void TimeIsUpDelegate();

	private StatePurchaseTimer _state;
	private float _countDownSeconds;
	private float _startTime;
	private TimeIsUpDelegate TimeIsUpHandler;

	public float CountDownSeconds
	{
		set { _countDownSeconds = value; }
	}

	public bool HasTimedOut
	{
		get { return _state == StatePurchaseTimer.Stopped; }
	}

	// Update is called once per frame
	void Update()
	{
		if (_state == StatePurchaseTimer.Running)
		{
			if (Time.realtimeSinceStartup - _startTime > _countDownSeconds)
			{
				TimeIsUpHandler();
				
				// Set after the handler runs, so the handler still sees HasTimedOut as false. The
				// state change stops any further calls.
				_state = StatePurchaseTimer.Stopped;
			}
		}
	}

	public void StartTimer()
	{
		_state = StatePurchaseTimer.Running;
		_startTime = Time.realtimeSinceStartup;
	}

	public void ResetTimer()
	{
		_state = StatePurchaseTimer.NotStarted;
	}
	
	public void RestartTimer()
	{
		ResetTimer();
		StartTimer();
	}

	public void SetTimeIsUpDelegate(TimeIsUpDelegate timeIsUpDelegate)
	{
		TimeIsUpHandler = timeIsUpDelegate;
	}
}
