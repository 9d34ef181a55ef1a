/*
 * Builds scenes in code for the tests, in place of scene files. Load registers a builder for a
 * level name and loads that level. Common adds the SceneManager, texts, audio and camera these
 * scenes need, and MiniGame adds on top the panels, timer and buttons a mini-game expects. Obj,
 * Add and With create objects, attach components and chain further components onto the same
 * object.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The stand-ins hold static state: one test at a time, each from Engine.Reset().
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Builds a scene's objects, components and inspector fields, as its scene file would hold them.
static class Scene
{
	public static GameObject Obj(string name, GameObject parent = null)
	{
		GameObject o = new GameObject(name);
		if (parent != null)
		{
			o.transform.parent = parent.transform;
		}
		return o;
	}

	public static T Add<T>(string name = null, GameObject parent = null) where T : Component, new()
	{
		// With no name given, the object is named after the component type: Add<TextXmlProxy>()
		// makes an object called TextXmlProxy.
		return Obj(name ?? typeof(T).Name, parent).AddComponent<T>();
	}

	public static T With<T>(this Component c) where T : Component, new()
	{
		// Adds to c's own object rather than a new one and returns the new component, so calls
		// chain as in Panel("Menu").With<PanelMenuMiniGame>().
		return c.gameObject.AddComponent<T>();
	}

	// SceneManager (five levels in five areas, index 0 not a level), TextXmlProxy, AudioManager, camera.
	public static SceneManager Common()
	{
		SceneManager m = Add<SceneManager>("SceneManager");
		// Every array is indexed by level number with slot 0 as filler, so Level2 sits at index 2
		// in each: sub-area SubArea2, area Supermarket, label Aisles.
		m.levelSubAreaNames = new[] { "dummy", "SubArea1", "SubArea2", "SubArea3", "SubArea4", "SubArea5" };
		m.levelNames = new[] { "dummy", "Level1", "Level2", "Level3", "Level4", "Level5" };
		m.levelAreas = new[] { SceneManager.Area.dummy, SceneManager.Area.Hotel, SceneManager.Area.Supermarket,
			SceneManager.Area.Tunnel, SceneManager.Area.PowerPlant, SceneManager.Area.CERNLabs };
		m.levelLabels = new[] { "", "Lobby", "Aisles", "Rails", "Turbines", "Labs" };
		// The relative path resolves against the working directory of the test run.
		Add<TextXmlProxy>().textAsset = new TextAsset(File.ReadAllText("Texts.txt"));
		Add<AudioManager>().With<AudioSource>();
		Camera camera = Add<Camera>("Camera");
		// The MainCamera tag is what Unity's Camera.main looks up.
		camera.gameObject.tag = "MainCamera";
		camera.With<CameraResolutionAdapterScript>();
		return m;
	}

	public static void Load(string level, Action build = null)
	{
		// Without a builder the level gets only the common parts. An earlier builder stored under
		// the same name is replaced.
		Engine.Scenes[level] = build ?? (() => Common());
		Application.LoadLevel(level);
		// One 0.02-second frame is stepped before returning, so callers assert on the scene as it
		// stands after that frame.
		Engine.Frame(0.02f);
	}

	public static void Press(IUIObject target, POINTER_INFO.INPUT_EVENT evt = POINTER_INFO.INPUT_EVENT.PRESS)
	{
		UIManager.instance.SendInput(evt, target, new Vector3(3, 4, 0));
	}

	public static SpriteText Text(string text)
	{
		SpriteText spriteText = Add<SpriteText>();
		spriteText.Text = text;
		return spriteText;
	}

	public static UIBistateInteractivePanel Panel(string name, bool dismissable = true)
	{
		UIBistateInteractivePanel panel = Add<UIBistateInteractivePanel>(name);
		panel.dismissable = dismissable;
		return panel;
	}

	public static bool Shown(UIBistateInteractivePanel panel)
	{
		// Only the IN state counts as shown, and any other state reads as hidden.
		return panel.State == UIBistateInteractivePanel.STATE.IN;
	}

	// The common parts, then the panels, timer and buttons that MiniGameLogic and PanelEndMiniGame check for.
	public static T MiniGame<T>() where T : MiniGameLogic, new()
	{
		Common();
		T logic = Add<T>("MiniGameLogic");
		logic.instructionsPanel = Panel("Instructions");
		logic.blockInputButton = Add<UIActionBtn>();
		// The timer is a TimerScript on a SpriteText object, and its dropping sound is a SoundFX
		// on a separate AudioSource object.
		logic.timer = Add<SpriteText>("Timer").With<TimerScript>();
		logic.timer.soundDropping = Add<AudioSource>().With<SoundFX>();
		logic.timer.droppingSpeed = 10;
		logic.panelMenuMiniGame = Panel("Menu").With<PanelMenuMiniGame>();
		logic.panelMenuOptions = Panel("Options");
		logic.panelMenuConfirmation = Panel("Confirmation").With<PanelConfirmationMenuMiniGame>();
		logic.panelBackpackItemWin = Panel("ItemWin");
		PanelBackpackItemWin itemWin = logic.panelBackpackItemWin.With<PanelBackpackItemWin>();
		itemWin.itemIcon = Add<PackedSprite>();
		itemWin.text = Text("");
		PanelEndMiniGame end = logic.panelEnd = Panel("End").With<PanelEndMiniGame>();
		// The next button is a UIBtnLoadScene with ButtonNextLevelSubArea on the same object.
		end.buttonNextLevelSubArea = Add<UIBtnLoadScene>("Next").With<ButtonNextLevelSubArea>();
		end.winTitle = "Well done!";
		end.timeIsUpTitle = "Time is up!";
		end.titleText = Text("");
		end.scoreText = Text("Score:");
		end.timeText = Text("Time:");
		end.highscoreText = Text("Highscore:");
		end.highscoreBadgeText = Text("New highscore!");
		// The new-highscore badge text and sprite start hidden, as they would be in the scene
		// before any highscore.
		end.highscoreBadgeText.Hide(true);
		end.highscoreBadgeSprite = Add<PackedSprite>();
		end.highscoreBadgeSprite.Hide(true);
		end.scoreStarsSprite = Add<PackedSprite>();
		end.highscoreStarsSprite = Add<PackedSprite>();
		return logic;
	}
}
