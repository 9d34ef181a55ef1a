/*
 * Runs xUnit tests over the mini-game rounds: the shared timer and menu flow, a win and its
 * replay, the last level, time running out with misses, and the memory, differences, connect and
 * hidden-items games. LoadRound builds a round with Scene.MiniGame together with named Yes and
 * Replay load buttons, which the Button helper later finds by name. In each test play begins with
 * a press on the instructions panel; before that press the round clock does not move. Time is
 * advanced with Engine.Frame, and the asserts check texts, panel visibility, enabled flags and
 * IsGameFinished.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MiniGameTests
{
	/// <summary>
	/// xUnit builds a new instance of the class for each test, so every test starts after
	/// Engine.Reset.
	/// </summary>
	public MiniGameTests()
	{
		Engine.Reset();
	}

	/// <summary>
	/// Returns the logic component created by Scene.MiniGame inside the build delegate, which
	/// Scene.Load runs before LoadRound returns.
	/// </summary>
	static MiniGameLogic LoadRound(string level)
	{
		MiniGameLogic logic = null;
		Scene.Load(level, () =>
		{
			logic = Scene.MiniGame<MiniGameLogic>();
			Scene.Add<UIBtnLoadScene>("Yes").With<ButtonYes>();
			Scene.Add<UIBtnLoadScene>("Replay").With<ButtonReplay>();
		});
		return logic;
	}

	/// <summary>
	/// Looks a button up by its object name and returns its T component.
	/// </summary>
	static T Button<T>(string name) where T : Component
	{
		return GameObject.Find(name).GetComponent<T>();
	}

	[Fact]
	public void MiniGameRound_TimerAndMenu()
	{
		// Before the instructions press, a second of frames leaves the clock at 1:30 and the input
		// block shown.
		MiniGameLogic logic = LoadRound("Level1");
		SpriteText timerText = logic.timer.GetComponent<SpriteText>();
		Engine.Frame(1.0f);
		Assert.Equal("1:30", timerText.Text);
		Assert.False(logic.blockInputButton.IsHidden());

		// The press starts the round: a second later the clock reads 1:29, the block is hidden and
		// the instructions panel is gone.
		Scene.Press(logic.instructionsPanel);
		Engine.Frame(1.0f);
		Assert.Equal("1:29", timerText.Text);
		Assert.True(logic.blockInputButton.IsHidden());
		Assert.False(Scene.Shown(logic.instructionsPanel));

		// While the menu is open, 5 s of frames leave the clock at 1:29; after Continue, one more
		// second brings it to 1:28.
		logic.ReactMenuButtonPressed();
		Engine.Frame(5.0f);
		Assert.Equal("1:29", timerText.Text);
		logic.panelMenuMiniGame.Continue();
		Engine.Frame(1.0f);
		Assert.Equal("1:28", timerText.Text);

		// Exit shows the confirmation panel, and Yes loads SubArea1 one short frame later.
		logic.panelMenuMiniGame.Exit();
		Assert.True(Scene.Shown(logic.panelMenuConfirmation.GetComponent<UIBistateInteractivePanel>()));
		Scene.Press(Button<UIBtnLoadScene>("Yes"));
		Engine.Frame(0.02f);
		Assert.Equal("SubArea1", Application.loadedLevelName);
	}

	[Fact]
	public void MiniGameRound_Win()
	{
		MiniGameLogic logic = LoadRound("Level1");
		PanelEndMiniGame end = logic.panelEnd;
		UIBtnLoadScene next = end.buttonNextLevelSubArea.GetComponent<UIBtnLoadScene>();
		// Next is disabled before the win; after the win Level2 is unlocked and Next is enabled.
		Assert.False(next.controlIsEnabled);
		Scene.Press(logic.instructionsPanel);
		// A win at 20 s: the backpack item panel is still hidden 1 s after Win and shown at 2 s.
		// The end panel reads score 70, time 0:20, highscore 70, three stars and a visible badge,
		// and it appears only after the item panel is pressed.
		Engine.Frame(20.0f);
		logic.Win();
		Engine.Frame(1.0f);
		Assert.False(Scene.Shown(logic.panelBackpackItemWin));
		Engine.Frame(1.0f);
		Assert.Equal("Score: 70", end.scoreText.Text);
		Assert.Equal("Time: 0:20", end.timeText.Text);
		Assert.Equal("Highscore: 70", end.highscoreText.Text);
		Assert.Equal("3", end.scoreStarsSprite.CurrentAnim);
		Assert.False(end.highscoreBadgeSprite.IsHidden());
		Assert.Equal("Well done!", end.titleText.Text);
		Assert.False(PlayerID.IsLocked("Level2"));
		Assert.True(next.controlIsEnabled);
		Assert.True(Scene.Shown(logic.panelBackpackItemWin));
		Assert.False(Scene.Shown(end.Panel));
		Scene.Press(logic.panelBackpackItemWin);
		Assert.True(Scene.Shown(end.Panel));

		// A replay with a lower score: no badge, the end panel at once.
		Scene.Press(Button<UIBtnLoadScene>("Replay"));
		Engine.Frame(0.02f);
		Assert.Equal("Level1", Application.loadedLevelName);
		// The replay rebuilt the scene, so the logic is found again by its object name.
		logic = GameObject.Find("MiniGameLogic").GetComponent<MiniGameLogic>();
		Scene.Press(logic.instructionsPanel);
		// A win at 35 s gives two stars, while the highscore text and highscore stars keep the
		// first round's 70 and three stars.
		Engine.Frame(35.0f);
		logic.Win();
		Engine.Frame(2.0f);
		Assert.Equal("2", logic.panelEnd.scoreStarsSprite.CurrentAnim);
		Assert.Equal("Highscore: 70", logic.panelEnd.highscoreText.Text);
		Assert.Equal("3", logic.panelEnd.highscoreStarsSprite.CurrentAnim);
		Assert.True(logic.panelEnd.highscoreBadgeSprite.IsHidden());
		Assert.True(Scene.Shown(logic.panelEnd.Panel));
		Assert.False(Scene.Shown(logic.panelBackpackItemWin));
	}

	[Fact]
	public void MiniGameRound_LastLevelEnds()
	{
		// Level5 is unlocked before the load; its Next button reads "End" and, after a win, loads
		// the conclusion scene.
		PlayerID.SetLocked("Level5", false);
		MiniGameLogic logic = LoadRound("Level5");
		UIBtnLoadScene next = logic.panelEnd.buttonNextLevelSubArea.GetComponent<UIBtnLoadScene>();
		Assert.Equal("End", next.Text);
		Scene.Press(logic.instructionsPanel);
		logic.Win();
		Engine.Frame(2.0f);
		Scene.Press(next);
		Engine.Frame(0.02f);
		Assert.Equal(SceneManager.CONCLUSION_SCENE_NAME, Application.loadedLevelName);
	}

	[Fact]
	public void MiniGameRound_TimeUpAndMisses()
	{
		MiniGameLogic logic = LoadRound("Level1");
		// With a threshold of 2 and a penalty of 10, the first miss adds nothing: 1.0 s has been
		// spent after one second. The second miss adds 10 s, so the two following seconds take the
		// total to at least 1 + 10 + 2 = 13 and start the dropping sound.
		logic.missCounterThreshold = 2;
		logic.missTimePenaltySeconds = 10;
		Scene.Press(logic.instructionsPanel);
		logic.ReactMiss();
		Engine.Frame(1.0f);
		Assert.Equal(1.0f, logic.timer.TimeSpent());
		logic.ReactMiss();
		Engine.Frame(1.0f);
		Engine.Frame(1.0f);
		Assert.True(logic.timer.TimeSpent() >= 13.0f);
		Assert.True(logic.timer.soundDropping.SoundAudioSource.isPlaying);

		// 100 more seconds pass the 1:30 clock, so the round ends with no score, the time-up
		// title, a clock of 0:00 and the end panel shown.
		Engine.Frame(100.0f);
		Assert.True(logic.IsGameFinished);
		Assert.Equal("No Score", logic.panelEnd.scoreText.Text);
		Assert.Equal("Time is up!", logic.panelEnd.titleText.Text);
		Assert.Equal("0:00", logic.timer.GetComponent<SpriteText>().Text);
		Assert.True(Scene.Shown(logic.panelEnd.Panel));
	}

	[Fact]
	public void Memory()
	{
		MemoryGameLogicScript logic = null;
		MemoryButtonSetScript set = null;
		System.Action build = () =>
		{
			logic = Scene.MiniGame<MemoryGameLogicScript>();
			set = Scene.Add<MemoryButtonSetScript>("Tiles");
			set.memoryGameLogicScript = logic;
			// Three pairs of two tiles; only pair 0 gets MemoryButtonPairShowScript and a
			// Highlight sprite.
			for (int pair = 0; pair < 3; pair++)
			{
				GameObject pairObject = Scene.Obj("Pair", set.gameObject);
				if (pair == 0)
				{
					pairObject.AddComponent<MemoryButtonPairShowScript>();
					Scene.Add<PackedSprite>("Highlight", pairObject);
				}
				else
				{
					pairObject.AddComponent<MemoryButtonPairScript>();
				}
				for (int tile = 0; tile < 2; tile++)
				{
					// Each tile is named after its starting x, from 0 to 5, so a tile whose name
					// no longer matches its x has been moved.
					UIStateToggleBtn button = Scene.Add<UIStateToggleBtn>("" + (pair * 2 + tile), pairObject);
					button.stateNames = new[] { "Back", "Face" };
					button.soundToPlay = button.With<AudioSource>();
					button.transform.position = new Vector3(pair * 2 + tile, 0, 0);
				}
			}
		};
		bool moved = false;
		// Up to five loads: each one checks that the x values are still exactly 0 to 5, and the
		// loop stops once any tile has moved. The retries allow for a deal that leaves every tile
		// in place.
		for (int i = 0; i < 5 && !moved; i++)
		{
			Scene.Load("Level1", build);
			UIStateToggleBtn[] all = set.GetComponentsInChildren<UIStateToggleBtn>();
			Assert.Equal(new float[] { 0, 1, 2, 3, 4, 5 }, all.Select(b => b.transform.position.x).OrderBy(x => x));
			moved = all.Any(b => b.gameObject.name != "" + b.transform.position.x);
		}
		Assert.True(moved);

		UIStateToggleBtn[][] pairs = set.GetComponentsInChildren<MemoryButtonPairScript>().Select(p => p.Buttons).ToArray();
		Scene.Press(logic.instructionsPanel);
		// After three first tiles from different pairs, the test expects the first two to be
		// disabled and the third still enabled. Once buttonShowDuration has passed, the first two
		// are enabled again.
		Scene.Press(pairs[0][0]);
		Scene.Press(pairs[1][0]);
		Scene.Press(pairs[2][0]);
		Assert.False(pairs[0][0].controlIsEnabled || pairs[1][0].controlIsEnabled);
		Assert.True(pairs[2][0].controlIsEnabled);
		Engine.Frame(set.buttonShowDuration + 0.1f);
		Assert.True(pairs[0][0].controlIsEnabled && pairs[1][0].controlIsEnabled);

		// Both tiles of pair 0 stay disabled after the show time, and the pair's Highlight sprite
		// plays "On".
		Scene.Press(pairs[0][0]);
		Scene.Press(pairs[0][1]);
		Engine.Frame(set.buttonShowDuration + 0.1f);
		Assert.False(pairs[0][0].controlIsEnabled || pairs[0][1].controlIsEnabled);
		Assert.Equal("On", pairs[0][0].transform.parent.GetComponentsInChildren<PackedSprite>()[0].CurrentAnim);
		// Matching the remaining two pairs finishes the game, and 2 s later the backpack item
		// panel is shown.
		foreach (UIStateToggleBtn tile in pairs[1].Concat(pairs[2]))
		{
			Scene.Press(tile);
		}
		Engine.Frame(2.0f);
		Assert.True(logic.IsGameFinished);
		Assert.True(Scene.Shown(logic.panelBackpackItemWin));
	}

	[Fact]
	public void Differences()
	{
		DifferencesGameLogic logic = null;
		UIStateToggleBtn hint = null;
		Scene.Load("Level2", () =>
		{
			logic = Scene.MiniGame<DifferencesGameLogic>();
			DifferenceSetScript set = logic.differenceSetScript = Scene.Add<DifferenceSetScript>();
			set.numberDifferencesToBeFound = 3;
			set.differencesGameLogic = logic;
			set.differencesCounter = Scene.Add<DifferencesCounter>();
			set.differencesCounter.differencesCounterText = Scene.Text("");
			// Four difference buttons but three to find: the asserts expect three shown at load
			// and a counter of 0/3.
			for (int i = 0; i < 4; i++)
			{
				UIStateToggleBtn button = Scene.Add<UIStateToggleBtn>("Difference", set.gameObject);
				button.stateNames = new[] { "Hidden", "Shown" };
				button.soundToPlay = button.With<AudioSource>();
				button.With<DifferenceScript>();
			}
			UIStateToggleBtn inputBlock = Scene.Add<UIStateToggleBtn>("Flash");
			inputBlock.stateNames = new[] { "Flashback", "Present" };
			inputBlock.With<TimerSimple>();
			logic.differencesFlash = inputBlock.With<DifferencesFlash>();
			logic.differencesFlash.flashIntervalSeconds = 5;
			logic.differencesFlash.timeText = Scene.Text("");
			hint = Scene.Add<UIStateToggleBtn>("Hint");
			hint.stateNames = new[] { "Active", "Cooling Down", "Disabled" };
			logic.buttonHint = hint.With<ButtonHint>();
		});
		SpriteText counter = logic.differenceSetScript.differencesCounter.differencesCounterText;
		SpriteText flashText = logic.differencesFlash.timeText;
		UIStateToggleBtn[] shown = logic.differenceSetScript.GetComponentsInChildren<UIStateToggleBtn>().Where(b => !b.IsHidden()).ToArray();
		Assert.Equal(3, shown.Length);
		Assert.Equal("0/3", counter.Text);
		Assert.Equal(DifferencesFlash.TIME_TEXT_PAST_STRING, flashText.Text);
		// Before play the flash shows the past and the hint is disabled.
		Assert.False(hint.controlIsEnabled);

		Scene.Press(logic.instructionsPanel);
		// One second of play, ten seconds with the menu open, then 4.1 s after Continue: the
		// present appears after 5.1 s of unpaused time, just past the 5 s interval, while 11 s
		// including the menu time did not bring it.
		Engine.Frame(1.0f);
		logic.ReactMenuButtonPressed();
		Engine.Frame(10.0f);
		Assert.Equal(DifferencesFlash.TIME_TEXT_PAST_STRING, flashText.Text);
		logic.panelMenuMiniGame.Continue();
		Engine.Frame(4.1f);
		Assert.Equal(DifferencesFlash.TIME_TEXT_PRESENT_STRING, flashText.Text);
		// With the present shown, the hint is Active and enabled; pressing it moves to Cooling
		// Down and flashes back to the past.
		Assert.Equal("Active", hint.StateName);
		Assert.True(hint.controlIsEnabled);
		Scene.Press(hint);
		Assert.Equal("Cooling Down", hint.StateName);
		Assert.Equal(DifferencesFlash.TIME_TEXT_PAST_STRING, flashText.Text);

		// Another 5.1 s brings back the present and an Active hint.
		Engine.Frame(5.1f);
		Assert.Equal(DifferencesFlash.TIME_TEXT_PRESENT_STRING, flashText.Text);
		Assert.Equal("Active", hint.StateName);

		// A second press on the same difference does not count again, so the counter reads 1/3.
		Scene.Press(shown[0]);
		Scene.Press(shown[0]);
		Assert.Equal("1/3", counter.Text);
		Scene.Press(shown[1]);
		Scene.Press(shown[2]);
		Assert.Equal("3/3", counter.Text);
		Engine.Frame(2.0f);
		Assert.True(logic.IsGameFinished);
	}

	[Fact]
	public void Connect()
	{
		ConnectGameLogic logic = null;
		ConnectPiece[] pieces = null;
		Scene.Load("Level4", () =>
		{
			logic = Scene.MiniGame<ConnectGameLogic>();
			ConnectPieceSet set = Scene.Add<ConnectPieceSet>();
			set.connectGameLogic = logic;
			// One piece for each PIECE_TYPE value from 0 to 3, all solved at RIGHT.
			pieces = new ConnectPiece[4];
			for (int i = 0; i < 4; i++)
			{
				pieces[i] = Scene.Add<ConnectPiece>("Piece", set.gameObject);
				pieces[i].pieceType = (ConnectPiece.PIECE_TYPE)i;
				pieces[i].solutionOrientation = ConnectPiece.ORIENTATION.RIGHT;
			}
		});
		// At most two pieces start solved, so the load is expected to turn the others away from
		// their solution.
		Assert.True(pieces.Count(p => p.IsInSolutionOrientation) <= 2);
		Scene.Press(logic.instructionsPanel);

		ConnectPiece l = pieces[0], line = pieces[2];
		while (!l.IsInSolutionOrientation)
		{
			l.Turn();
		}
		// One Turn is expected to lower z by exactly 90, and piece 0 needs four turns to come back
		// to its solution.
		float z = l.transform.eulerAngles.z;
		l.Turn();
		Assert.Equal(z - 90, l.transform.eulerAngles.z);
		l.Turn();
		l.Turn();
		Assert.False(l.IsInSolutionOrientation);
		l.Turn();
		Assert.True(l.IsInSolutionOrientation);
		// Piece 2 is solved again after two turns, not four.
		while (!line.IsInSolutionOrientation)
		{
			line.Turn();
		}
		line.Turn();
		Assert.False(line.IsInSolutionOrientation);
		line.Turn();
		Assert.True(line.IsInSolutionOrientation);

		foreach (ConnectPiece piece in pieces)
		{
			while (!piece.IsInSolutionOrientation)
			{
				piece.Turn();
			}
		}
		// With every piece solved, the game is finished 2 s later.
		Engine.Frame(2.0f);
		Assert.True(logic.IsGameFinished);
	}

	[Fact]
	public void HiddenItems()
	{
		HiddenItemsGameLogic logic = null;
		FoundObjToggle[] items = new FoundObjToggle[2];
		Hint_btn hint = null;
		MissDetector miss = null;
		Scene.Load("Level3", () =>
		{
			logic = Scene.MiniGame<HiddenItemsGameLogic>();
			logic.With<TimerSimple>();
			logic.hiddenItemsPanel = Scene.Panel("Found", false).With<HiddenItemsPanel>();
			logic.numItens = 2;
			logic.objects = new GameObject[2];
			logic.spark = new ParticleEmitter[2];
			GameObject highlight = Scene.Obj("Highlight");
			for (int i = 0; i < 2; i++)
			{
				items[i] = Scene.Add<FoundObjToggle>();
				items[i].logic = logic;
				items[i].button = Scene.Add<UIStateToggleBtn>();
				items[i].button.soundToPlay = items[i].button.With<AudioSource>();
				items[i].found_object = logic.objects[i] = Scene.Obj("Found");
				// Each found object starts inactive and sits at x equal to its index, which the
				// highlight asserts below rely on.
				items[i].found_object.active = false;
				items[i].found_object.transform.position = new Vector3(i, 1, 0);
				items[i].lost_object = Scene.Obj("Lost");
				items[i].panel = logic.hiddenItemsPanel.GetComponent<UIBistateInteractivePanel>();
				items[i].highlight = highlight;
				logic.spark[i] = Scene.Add<ParticleEmitter>();
			}
			// The hint text starts at "2", the same as number.
			hint = Scene.Text("2").With<Hint_btn>();
			hint.button = Scene.Add<UIButton>();
			hint.number = 2;
			hint.logic = logic;
			miss = Scene.Add<UIButton>().With<MissDetector>();
			miss.missSprite = Scene.Add<PackedSprite>();
			miss.positionZMiss = 5;
		});
		UIBistateInteractivePanel panel = items[0].panel;
		Scene.Press(logic.instructionsPanel);
		// A hint press lowers the text to "1" and starts item 0's sparks, which have stopped by
		// 0.3 s later.
		Scene.Press(hint.button);
		Assert.Equal("1", hint.GetComponent<SpriteText>().Text);
		Assert.True(logic.spark[0].emit);
		Engine.Frame(0.3f);
		Assert.False(logic.spark[0].emit);

		// Finding item 0 shows the panel, the found object and the highlight, hides the lost
		// object, disables the button and moves the highlight to x 0.
		Scene.Press(items[0].button);
		Assert.True(Scene.Shown(panel));
		Assert.True(items[0].found_object.active && items[0].highlight.active);
		Assert.False(items[0].lost_object.active || items[0].button.controlIsEnabled);
		Assert.Equal(0, items[0].highlight.transform.position.x);
		// The press 2 s after the find does not close the panel: it is still shown at 4 s and gone
		// by 5 s.
		Engine.Frame(2.0f);
		Scene.Press(panel);
		Engine.Frame(2.0f);
		Assert.True(Scene.Shown(panel));
		Engine.Frame(1.0f);
		Assert.False(Scene.Shown(panel));

		// With item 0 found, the next hint sparks item 1.
		Scene.Press(hint.button);
		Assert.True(logic.spark[1].emit);
		// A press on the miss button shows the miss sprite at z 5 from positionZMiss, and a
		// RELEASE hides it.
		Scene.Press(miss.GetComponent<UIButton>());
		Assert.False(miss.missSprite.IsHidden());
		Assert.Equal(new Vector3(3, 4, 5), miss.missSprite.transform.position);
		Scene.Press(miss.GetComponent<UIButton>(), POINTER_INFO.INPUT_EVENT.RELEASE);
		Assert.True(miss.missSprite.IsHidden());

		// Finding the last item moves the highlight to x 1, and 2 s later the game is finished.
		Scene.Press(items[1].button);
		Assert.Equal(1, items[1].highlight.transform.position.x);
		Engine.Frame(2.0f);
		Assert.True(logic.IsGameFinished);
	}
}
