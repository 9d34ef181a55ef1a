/*
 * Drives the shared flow of each mini game. Awake links the timer, hint button and menu back to
 * this object and sets the countdown to maxTime. Start blocks input behind the instructions panel,
 * and the first press on that panel unblocks input and starts the timer. Win waits briefly, then
 * scores the time left, shows stars, the highscore and the time, saves a better highscore and
 * unlocks the next level. TimeIsUp shows the end panel with no score, and subclasses hook the
 * instruction, menu and hint events.
 */
using UnityEngine;
using System.Collections;

public class MiniGameLogic : MonoBehaviour 
{
	private string NO_SCORE_TEXT = "No Score";
	
	// Win delay helps keep winner button sound from being clipped when the sounds gets loaded.
	private const float _winDelayDuration = 1.5f;
	protected SceneManager _sceneManager;
	
	public PanelEndMiniGame panelEnd;
	public UIBistateInteractivePanel instructionsPanel;
	public UIActionBtn blockInputButton;
	public TimerScript timer;
	public PanelMenuMiniGame panelMenuMiniGame;
	public UIBistateInteractivePanel panelMenuOptions;
	public PanelConfirmationMenuMiniGame panelMenuConfirmation;
	public ButtonHint buttonHint;
	public UIBistateInteractivePanel panelBackpackItemWin;
	
	public bool hasBeenCompleted;
	
	public int maxTime = 90;
	public int twoStarsThreshold = 50;
	public int threeStarsThreshold = 60;
	public int missTimePenaltySeconds;
	public int missCounterThreshold;
	
	bool _instructionsShown;
	protected bool _isGameFinished;
	protected int _missCounter;
	protected int _missTotal;
	uint _numberHintsUsed;
	
	public bool IsGameFinished
	{
		get{return _isGameFinished;}
	}
	
	virtual protected void Awake()
	{
		// Only ButtonHint is allowed to be unused in this object.
		if (!panelEnd || !instructionsPanel || !blockInputButton || !timer || !panelMenuMiniGame || !panelMenuOptions || !panelMenuConfirmation || !panelBackpackItemWin)
		{
			Debug.LogWarning(GetType().Name + " is missing one of its required references");
			return;
		}
		
		timer.MiniGameLogic = this;
		// The timer counts down from maxTime seconds, the same value CalculateScore subtracts
		// from.
		timer.CountDownSeconds = maxTime;
		
		if(buttonHint)
		{
			buttonHint.MiniGameLogic = this;
		}
		
		panelMenuMiniGame.MiniGameLogic = this;
		
		// Used to reference LevelNames
		GameObject gObject = GameObject.Find("SceneManager");
		if (!gObject)
		{
			Debug.LogWarning("SceneManager not defined in scene.");
			return;
		}
		
		_sceneManager = gObject.GetComponent<SceneManager>();
	}

	// Use this for initialization
	virtual protected void Start () 
	{
		// Showing the blocking button keeps the game from taking input until the instructions are
		// dismissed.
		blockInputButton.Hide(false);
		instructionsPanel.Reveal();
       	instructionsPanel.AddInputDelegate(InstructionsPanelReceivedInput);
		panelBackpackItemWin.AddInputDelegate(PanelBackpackItemWinReceivedInput);
	}
	
	protected void InstructionsPanelReceivedInput(ref POINTER_INFO ptr) 
	{
		// The flag lets only the first press start the game, so presses on an instructions panel
		// reopened from the menu do not restart the timer.
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS && !_instructionsShown)
		{
			_instructionsShown = true;
			InstructionsPanelDismissed();
		}
	}
	
	protected void PanelBackpackItemWinReceivedInput(ref POINTER_INFO ptr) 
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS)
		{
			panelEnd.Panel.Reveal();
		}
	}
	
	virtual protected void InstructionsPanelDismissed()
	{
		blockInputButton.Hide(true);
		timer.StartToCount();
	}

	void SetWinText(int score, string currentLevelName)
	{
		// The += appends to the label text the panel already holds, so each label keeps its prefix
		// and gets the value after a space.
		panelEnd.scoreText.Text += " " + score;
		string timeText;
		TimerScript.SecondsToString(timer.TimeSpent(), out timeText);
		panelEnd.timeText.Text += " " + timeText;
	}

	void UpdateHighscore(int score, string currentLevelName)
	{
		bool shouldUpdateHighscore = false;
		// A score is saved only when no highscore exists or when it strictly beats the stored one;
		// an equal score leaves the record and the badge untouched.
		if(PlayerID.HasHighscore(currentLevelName))
		{
			int current = PlayerID.GetHighscore(currentLevelName);
			if(current < score)
			{
				shouldUpdateHighscore = true;
			}
		}
		else
		{
			shouldUpdateHighscore = true;
		}
		
		if(shouldUpdateHighscore)
		{
			PlayerID.SaveHighscore(currentLevelName, score);
			Score.StarsState starsState = ScoreStarsState(score);
			PlayerID.SaveStarsState(currentLevelName, starsState);

			panelEnd.highscoreBadgeSprite.Hide(false);
			panelEnd.highscoreBadgeText.Hide(false);
		}
	}
	
	void SetScoreStarsState(int score)
	{
		Score.StarsState starsState = ScoreStarsState(score);
		panelEnd.SetScoreStarsState(starsState);
	}

	protected void SetHighscore(string currentLevelName)
	{
		if(PlayerID.HasHighscore(currentLevelName))
		{
			Score.StarsState starsState = PlayerID.GetStarsState(currentLevelName);
			panelEnd.SetHighscoreStarsState(starsState);

			panelEnd.highscoreText.Text += " " + PlayerID.GetHighscore(currentLevelName);
		}
		else
		{
			panelEnd.highscoreStarsSprite.Hide(true);
			panelEnd.highscoreText.Hide(true);
		}
	}
	
	Score.StarsState ScoreStarsState(int score)
	{
		// The thresholds are exclusive: with the defaults 50 and 60, a score of 61 gives three
		// stars, 51 to 60 give two, and 50 or less gives one.
		if(score > threeStarsThreshold)
		{
			return Score.StarsState.ThreeStars;
		}
		else if(score > twoStarsThreshold)
		{
			return Score.StarsState.TwoStars;
		}
		else
		{
			return Score.StarsState.OneStar;
		}
	}

	private void UnlockNextLevel(string currentLevelName)
	{
		uint currentLevelNumber = _sceneManager.GetLevelNumber(currentLevelName);
		int nextLevelNumber = (int)currentLevelNumber + 1;
		// Example: with three level names and current level 2, the next number 3 is out of range
		// and nothing is unlocked.
		if(nextLevelNumber < _sceneManager.levelNames.Length)
		{
			string nextLevelName = _sceneManager.levelNames[nextLevelNumber];
			// Unlocks the next level when it has no lock record or is still locked, and resets its
			// stars to none; a level that is already unlocked is left as it is.
			if(!PlayerID.HasLocked(nextLevelName) || PlayerID.IsLocked(nextLevelName))
			{
				PlayerID.SetLocked(nextLevelName, false);
				PlayerID.SaveStarsState(nextLevelName, Score.StarsState.NoStars);
				panelEnd.buttonNextLevelSubArea.EnableIfValid();
			}
		}
	}

	virtual public void Win()
	{
		hasBeenCompleted = true;
		blockInputButton.Hide(false);
		timer.Stop();
		StartCoroutine(WinDelayed());	// Allows win message voice to be played.
	}
	
	IEnumerator WinDelayed()
	{
		yield return new WaitForSeconds(_winDelayDuration);
		
		int score = CalculateScore();
		
		string currentLevelName = SceneManager.CurrentLevelName();
		bool hasBeenFinishedBefore = PlayerID.WasFinished(currentLevelName);
				
		
		SetScoreStarsState(score);
		// UpdateHighscore runs before SetHighscore, so the highscore line shows a score saved in
		// this same win.
		UpdateHighscore(score, currentLevelName);
		SetHighscore(currentLevelName);
		SetWinText(score, currentLevelName);
		UnlockNextLevel(currentLevelName);

		panelEnd.SetWinTitleText();
		
		// Reveal end panel or reveal win panel and have a click on it reveal the end panel.
		if(hasBeenFinishedBefore)
		{
			panelEnd.Panel.Reveal();
		}
		else
		{
			panelBackpackItemWin.Reveal();
		}
		
		_isGameFinished = true;
	}
	
	virtual protected int CalculateScore()
	{
		uint seconds = (uint)timer.TimeSpent();
		// Example: with maxTime 90, 35.8 seconds spent truncate to 35 and give a score of 55.
		int score = (int)(maxTime - seconds);
		return score;
	}

	virtual public void TimeIsUp()
	{
		string currentLevelName = SceneManager.CurrentLevelName();
		SetHighscore(currentLevelName);
		blockInputButton.Hide(false);
		panelEnd.SetTimeIsUpTitleText();
		panelEnd.HideWinChildren();
		panelEnd.scoreText.Text = NO_SCORE_TEXT;
		panelEnd.Panel.Reveal();
		_isGameFinished = true;
	}
	
	virtual public void ReactMenuButtonPressed()
	{
		blockInputButton.Hide(false);
		panelMenuMiniGame.Reveal();
		timer.Pause();
	}
	
	virtual public void ReactMenuDismissed()
	{
		blockInputButton.Hide(true);
		timer.Resume();
	}
	
	virtual public void ReactHintButtonPressed()
	{
		++_numberHintsUsed;
	}
	
	virtual public void ReactMiss()
	{
		++_missCounter;
		++_missTotal;
		// Every missCounterThreshold misses cost missTimePenaltySeconds and restart the count;
		// with a threshold of 3, the third miss drops the time and the count returns to 0.
		if(_missCounter >= missCounterThreshold)
		{
			timer.Drop(missTimePenaltySeconds);
			_missCounter = 0;
		}
	}
}
