/*
 * Runs a mini-game countdown, shown as m:ss on the object's SpriteText. While the state is Running
 * or Dropping, Update adds frame time to _timeElapsed. Drop queues extra seconds, and while
 * Dropping the elapsed time grows faster by droppingSpeed until those seconds are used up. When
 * the elapsed time passes CountDownSeconds, the timer stops, shows 0:00 and calls
 * MiniGameLogic.TimeIsUp. Both setters must run before Start, which checks the logic link and
 * displays the countdown.
 */
using UnityEngine;

public class TimerScript : MonoBehaviour
{
	public enum StateTimer
	{
		NotStarted,
		Running,
		PausedRunning,
		Dropping,
		PausedDropping,
		Stopped
	}

	public float droppingSpeed;
	public SoundFX soundDropping;
	private float _remainingSeconds;
	private float _timeElapsed;
	private string _remainingSecondsText;
	private StateTimer _state;
	/// <summary>
	/// Extra seconds still to burn. Drop adds to it, and the Dropping state uses it up at
	/// droppingSpeed per second.
	/// </summary>
	private float _droppingSeconds = 0.0f;
	private SpriteText _spriteText;
	private MiniGameLogic _miniGameLogic;
	private int _countDownSeconds;

	public MiniGameLogic MiniGameLogic
	{
		set { _miniGameLogic = value; }
	}

	public int CountDownSeconds
	{
		set { _countDownSeconds = value; }
	}

	// Use this for initialization
	void Start()
	{
		_spriteText = gameObject.GetComponent<SpriteText>();

		if (!_miniGameLogic)
		{
			Debug.LogWarning("Link with MiniGameLogic missing.");
			return;
		}

		if (!soundDropping)
		{
			Debug.LogWarning(GetType().Name + " is missing a reference.");
			return;
		}

		_remainingSeconds = _countDownSeconds;
		SecondsToString(_remainingSeconds, out _remainingSecondsText);
		_spriteText.Text = _remainingSecondsText;
	}
	
	// Update is called once per frame
	void Update()
	{
		if (_state == StateTimer.Running || _state == StateTimer.Dropping)
		{
			_timeElapsed += Time.deltaTime;

			if (_state == StateTimer.Dropping)
			{
				// Example: with droppingSpeed 5 and 2 dropped seconds, elapsed time grows 6 times
				// as fast for 0.4 s, so the 2 seconds are removed almost at once.
				_timeElapsed += droppingSpeed * Time.deltaTime;
				_droppingSeconds -= droppingSpeed * Time.deltaTime;

				if (_droppingSeconds < 0.0f)
				{
					_state = StateTimer.Running;
				}
			}

			if (_timeElapsed > _countDownSeconds)
			{
				// Clamped so that TimeSpent never reports more than the countdown.
				_timeElapsed = _countDownSeconds;

				Stop();

				SecondsToString(0.0f, out _remainingSecondsText);
				_spriteText.Text = _remainingSecondsText;
					
				_miniGameLogic.TimeIsUp();
			}
			else
			{
				_remainingSeconds = _countDownSeconds - _timeElapsed;

				SecondsToString(_remainingSeconds, out _remainingSecondsText);
				_spriteText.Text = _remainingSecondsText;
			}
		}
	}

	public float TimeSpent()
	{
		return _timeElapsed;
	}

	public void Stop()
	{
		_state = StateTimer.Stopped;
	}

	public void StartToCount()
	{
		_state = StateTimer.Running;
	}

	public void Pause()
	{
		if (_state == StateTimer.Running)
		{
			_state = StateTimer.PausedRunning;
		}

		if (_state == StateTimer.Dropping)
		{
			_state = StateTimer.PausedDropping;

			if (soundDropping.SoundAudioSource.isPlaying)
			{
				soundDropping.SoundAudioSource.Pause();
			}
		}
	}

	public void Resume()
	{
		if (_state == StateTimer.PausedRunning)
		{
			_state = StateTimer.Running;
		}

		if (_state == StateTimer.PausedDropping)
		{
			// Resuming a drop replays the sound through SoundFX.Play instead of unpausing the
			// source.
			soundDropping.Play();

			_state = StateTimer.Dropping;
		}
	}

	public void Drop(int seconds)
	{
		soundDropping.Play();

		_droppingSeconds += seconds;
		_state = StateTimer.Dropping;
	}

	public static void SecondsToString(float seconds, out string secondsString)
	{
		// Rounds up, so 59.2 shows 1:00 rather than 0:59, and 125.4 becomes 126, which shows as
		// 2:06. Minutes wrap at 60.
		int wholeSeconds = Mathf.CeilToInt(seconds);
		int secs = wholeSeconds % 60;
		int min = (wholeSeconds / 60) % 60;

		secondsString = min.ToString() + ":";
		
		if (secs > 9)
		{
			secondsString += secs.ToString();
		}
		else
		{
			secondsString += "0" + secs.ToString();
		}
	}
}
