/*
 * Plays one level of the memory mini-game without a real host. Main registers BuildLevel1 as the
 * builder for scene Level1, asks Application to load it, and drives time with Engine.Frame, which
 * performs the load and then sends Awake, Start and Update. BuildLevel1 creates every object
 * through Add, Panel and Text and sets their fields before any Awake runs, since Awake waits for
 * the next frame. Main then presses the instructions panel, every tile pair by pair, and the
 * item-win panel. It prints what the end panel shows, then presses the next-level button and
 * prints the scene that loads.
 */
using System;
using System.IO;
using UnityEngine;

// The start: does Unity's part for one level, a memory mini-game, and prints what the player sees.
static class Program
{
	/// <summary>
	/// Creates a named GameObject, optionally placed under parent, and returns the new T on it. The
	/// component gets Awake only at the next Engine.Frame, so callers can fill its fields first.
	/// </summary>
	static T Add<T>(string name, GameObject parent = null) where T : Component, new()
	{
		GameObject gameObject = new GameObject(name);
		if (parent != null)
		{
			gameObject.transform.parent = parent.transform;
		}
		return gameObject.AddComponent<T>();
	}

	static UIBistateInteractivePanel Panel(string name)
	{
		UIBistateInteractivePanel panel = Add<UIBistateInteractivePanel>(name);
		panel.dismissable = true;
		return panel;
	}

	static SpriteText Text(string text)
	{
		SpriteText spriteText = Add<SpriteText>("Text");
		spriteText.Text = text;
		return spriteText;
	}

	static void Press(IUIObject target)
	{
		UIManager.instance.SendInput(POINTER_INFO.INPUT_EVENT.PRESS, target, new Vector3());
	}

	// The scene "Level1", as its scene file would hold it.
	static MemoryGameLogicScript BuildLevel1()
	{
		SceneManager sceneManager = Add<SceneManager>(SceneManager.OBJECT_NAME);
		// Entry 0 of each of these four arrays is a placeholder, so index n lines up with level n:
		// index 1 gives Level1, SubArea1, Hotel and the label Lobby.
		sceneManager.levelSubAreaNames = new[] { "dummy", "SubArea1", "SubArea2", "SubArea3", "SubArea4", "SubArea5" };
		sceneManager.levelNames = new[] { "dummy", "Level1", "Level2", "Level3", "Level4", "Level5" };
		sceneManager.levelAreas = new[] { SceneManager.Area.dummy, SceneManager.Area.Hotel, SceneManager.Area.Supermarket,
			SceneManager.Area.Tunnel, SceneManager.Area.PowerPlant, SceneManager.Area.CERNLabs };
		sceneManager.levelLabels = new[] { "", "Lobby", "Aisles", "Rails", "Turbines", "Labs" };
		// File.ReadAllText throws if Texts.txt is not beside the executable, and that exception
		// leaves the Engine.Frame call that builds the scene.
		Add<TextXmlProxy>("TextXmlProxy").textAsset = new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Texts.txt")));
		// AudioManager shares its object with an AudioSource because its Awake takes that source
		// for music and only logs a warning when there is none.
		Add<AudioSource>("AudioManager").gameObject.AddComponent<AudioManager>();
		Add<Camera>("Camera").gameObject.tag = "MainCamera";

		MemoryGameLogicScript logic = Add<MemoryGameLogicScript>("MemoryGameLogic");
		logic.instructionsPanel = Panel("Instructions");
		logic.blockInputButton = Add<UIActionBtn>("BlockInput");
		logic.timer = Add<TimerScript>("Timer");
		logic.timer.gameObject.AddComponent<SpriteText>();
		logic.timer.soundDropping = Add<AudioSource>("Dropping").gameObject.AddComponent<SoundFX>();
		logic.panelMenuMiniGame = Panel("Menu").gameObject.AddComponent<PanelMenuMiniGame>();
		logic.panelMenuOptions = Panel("Options");
		logic.panelMenuConfirmation = Panel("Confirmation").gameObject.AddComponent<PanelConfirmationMenuMiniGame>();
		logic.panelBackpackItemWin = Panel("ItemWin");
		PanelBackpackItemWin itemWin = logic.panelBackpackItemWin.gameObject.AddComponent<PanelBackpackItemWin>();
		itemWin.itemIcon = Add<PackedSprite>("ItemIcon");
		itemWin.text = Text("");

		PanelEndMiniGame end = Panel("End").gameObject.AddComponent<PanelEndMiniGame>();
		// The Next object carries both UIBtnLoadScene and ButtonNextLevelSubArea, and Main later
		// reaches the button it presses through GetComponent<UIBtnLoadScene>.
		end.buttonNextLevelSubArea = Add<UIBtnLoadScene>("Next").gameObject.AddComponent<ButtonNextLevelSubArea>();
		end.winTitle = "Well done!";
		end.timeIsUpTitle = "Time is up!";
		end.titleText = Text("");
		end.scoreText = Text("Score:");
		end.timeText = Text("Time:");
		end.highscoreText = Text("Highscore:");
		end.highscoreBadgeText = Text("New highscore!");
		end.highscoreBadgeSprite = Add<PackedSprite>("Badge");
		end.scoreStarsSprite = Add<PackedSprite>("ScoreStars");
		end.highscoreStarsSprite = Add<PackedSprite>("HighscoreStars");
		logic.panelEnd = end;

		// Three pairs of tiles
		MemoryButtonSetScript tiles = Add<MemoryButtonSetScript>("Tiles");
		tiles.memoryGameLogicScript = logic;
		for (int pair = 0; pair < 3; pair++)
		{
			MemoryButtonPairScript pairScript = Add<MemoryButtonPairScript>("Pair" + pair, tiles.gameObject);
			for (int tile = 0; tile < 2; tile++)
			{
				UIStateToggleBtn button = Add<UIStateToggleBtn>("Tile", pairScript.gameObject);
				button.stateNames = new[] { "Back", "Face" };
				button.soundToPlay = button.gameObject.AddComponent<AudioSource>();
				// Tiles lie along x at pair * 2 + tile: pair 0 at 0 and 1, pair 1 at 2 and 3, pair
				// 2 at 4 and 5.
				button.transform.position = new Vector3(pair * 2 + tile, 0, 0);
			}
		}
		return logic;
	}

	static void Main()
	{
		MemoryGameLogicScript logic = null;
		// The builder runs only when Engine.Frame performs the pending load, so logic stays null
		// until the first Frame call returns.
		Engine.Scenes["Level1"] = () => logic = BuildLevel1();
		Application.LoadLevel("Level1");
		Engine.Frame(0.5f);

		Press(logic.instructionsPanel);
		// GetComponentsInChildren walks children in the order they were parented, so the pairs
		// come out as Pair0, Pair1 and Pair2.
		foreach (MemoryButtonPairScript pair in GameObject.Find("Tiles").GetComponentsInChildren<MemoryButtonPairScript>())
		{
			foreach (UIStateToggleBtn tile in pair.Buttons)
			{
				Press(tile);
				Engine.Frame(1.0f);
			}
		}
		Engine.Frame(1.0f);
		Press(logic.panelBackpackItemWin);

		PanelEndMiniGame end = logic.panelEnd;
		Console.WriteLine(end.titleText.Text);
		Console.WriteLine(end.scoreText.Text);
		Console.WriteLine(end.timeText.Text);
		Console.WriteLine(end.highscoreText.Text);
		Console.WriteLine("Stars: " + end.scoreStarsSprite.CurrentAnim);
		Console.WriteLine("Level2 unlocked: " + !PlayerID.IsLocked("Level2"));

		Press(end.buttonNextLevelSubArea.GetComponent<UIBtnLoadScene>());
		// Application.loadedLevelName changes only when a frame performs the pending load, so this
		// frame must come before the print.
		Engine.Frame(0.5f);
		Console.WriteLine("Next loads: " + Application.loadedLevelName);
	}
}
