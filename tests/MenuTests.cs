/*
 * Runs xUnit tests over the menu scripts: sound options, purchase panels, a sub-area screen, the
 * backpack, the map and the collider-world story panel. Each test hands Scene.Load a build
 * delegate that creates the scene's objects and stores them in local variables, and many load
 * twice to check what carries over from one load to the next. The scene is driven with Scene.Press
 * and with Engine.Frame, whose argument the timer assertions treat as seconds passed. The asserts
 * then read the state of the controls, sprites and panels, such as UISlider.Value,
 * UIStateToggleBtn.StateNum or UIBistateInteractivePanel.State.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// xUnit makes a new instance of the class for each test, so Engine.Reset runs before every
	/// test in it.
	/// </summary>
	public MenuTests()
	{
		Engine.Reset();
	}

	[Fact]
	public void SoundOptions()
	{
		// These locals are assigned inside build, so each load rebinds them to that load's new
		// objects, and asserts after a load read the latest ones.
		UISlider music = null, fx = null;
		UIStateToggleBtn checkbox = null;
		SoundFX sound = null;
		System.Action build = () =>
		{
			Scene.Common();
			sound = Scene.Add<SoundFX>();
			sound.With<AudioSource>();
			music = Scene.Add<UISlider>("Music");
			music.With<SliderAmbientSound>();
			fx = Scene.Add<UISlider>("FX");
			fx.With<SliderSoundFX>().changeSound = sound;
			checkbox = Scene.Add<UIStateToggleBtn>("Sound");
			checkbox.stateNames = new[] { "On", "Off" };
			checkbox.With<SoundCheckbox>();
		};
		// The first load makes AudioManager.Instance available for storing settings, and the
		// second load checks that the controls start from the stored music 0.4, effects 0.5 and
		// sound-off values.
		Scene.Load("Options", build);
		AudioManager manager = AudioManager.Instance;
		manager.StoreMusicVolume(0.4f);
		manager.StoreSoundFXVolume(0.5f);
		manager.StoreSoundOn(false);
		Scene.Load("Options", build);
		Assert.Same(manager, AudioManager.Instance);
		Assert.Equal(0.4f, music.Value);
		Assert.Equal(0.5f, fx.Value);
		// State 1 is "Off" in stateNames, which matches the sound-off value stored above.
		Assert.Equal(1, checkbox.StateNum);
		Assert.Equal(0.5f, sound.SoundAudioSource.volume);

		// The UISlider.Value setter calls ValueChanged, and the test expects that call to reach
		// the manager's AudioSource volume at once.
		music.Value = 0.2f;
		Assert.Equal(0.2f, manager.GetComponent<AudioSource>().volume);
		fx.Value = 0.7f;
		// The test expects a RELEASE on the effects slider to play the sample sound at the
		// slider's new volume of 0.7.
		Scene.Press(fx, POINTER_INFO.INPUT_EVENT.RELEASE);
		Assert.Equal(0.7f, sound.SoundAudioSource.volume);
		Assert.True(sound.SoundAudioSource.isPlaying);
		// The checkbox goes from state 1 to (1 + 1) % 2 = 0, "On", so the listener volume returns
		// to 1 and the three stored values read back as 0.2, 0.7 and true.
		Scene.Press(checkbox);
		Assert.Equal(1.0f, AudioListener.volume);
		Assert.Equal(0.2f, manager.LoadMusicVolume());
		Assert.Equal(0.7f, manager.LoadSoundFXVolume());
		Assert.True(manager.LoadSoundOn());

		// The test expects SoundFX.Play to place the sound at the main camera's position, and it
		// checks the z of 3.
		Camera.main.transform.position = new Vector3(1, 2, 3);
		sound.Play();
		Assert.Equal(3, sound.transform.position.z);

		// A new AudioManager applies the stored settings.
		manager.StoreSoundOn(false);
		// Destroying the manager's object before the load makes AudioManager.Instance after the
		// load belong to another object.
		Object.Destroy(manager.gameObject);
		Scene.Load("Options", build);
		Assert.Equal(0.2f, AudioManager.Instance.GetComponent<AudioSource>().volume);
		// The 0.0 comes from the sound-off value stored just before the destroy, not from the
		// checkbox state that was set earlier.
		Assert.Equal(0.0f, AudioListener.volume);
	}

	[Fact]
	public void PurchasePanels()
	{
		PanelPurchaseFailed failed = null;
		PanelPurchaseSuccess success = null;
		PanelSubAreaStory story = null;
		PurchaseTimer timer = null;
		System.Action build = () =>
		{
			Scene.Common();
			story = Scene.Add<PanelSubAreaStory>();
			story.With<UIBistateInteractivePanel>();
			story.text = Scene.Add<SpriteText>();
			story.onlyShowIfUnblocked = true;
			failed = Scene.Add<PanelPurchaseFailed>();
			failed.With<UIBistateInteractivePanel>();
			failed._spriteText = Scene.Add<SpriteText>();
			failed.textTimedOut = "Timed out";
			success = Scene.Add<PanelPurchaseSuccess>();
			success.With<UIBistateInteractivePanel>();
			success._spriteText = Scene.Add<SpriteText>();
			success.panelPurchaseInputBlock = Scene.Add<UIBistateInteractivePanel>();
			success.textPurchaseSuccess = "Thank you";
			PanelProcessingPurchase processing = Scene.Add<PanelProcessingPurchase>();
			processing.With<UIBistateInteractivePanel>();
			timer = processing.With<PurchaseTimer>();
			PanelPurchase purchase = Scene.Add<PanelPurchase>();
			purchase.With<UIBistateInteractivePanel>();
			purchase.panelProcessingPurchase = processing;
			purchase.panelRestoringPurchase = Scene.Add<PanelRestoringPurchase>();
			purchase.panelPurchaseFailed = failed;
			// The purchase panel and the success panel get one and the same input-block panel
			// object.
			purchase.panelPurchaseInputBlock = success.panelPurchaseInputBlock;
			purchase.panelSubAreaStory = story;
		};
		// On the first load of SubArea5 the story panel is IN with sub-area 5's story text; after
		// the second load it is OUT.
		Scene.Load("SubArea5", build);
		Assert.Equal(UIBistateInteractivePanel.STATE.IN, story.GetComponent<UIBistateInteractivePanel>().State);
		Assert.Equal(TextXmlProxy.Instance.GetSubAreaStory(5), story.text.Text);
		Scene.Load("SubArea5", build);
		Assert.Equal(UIBistateInteractivePanel.STATE.OUT, story.GetComponent<UIBistateInteractivePanel>().State);

		int timeUps = 0;
		// With a 2-second countdown, 1.5 s of frames is not enough to fire. At 2.5 s the delegate
		// has fired, and at 3.5 s it has still fired only once, with HasTimedOut set.
		timer.CountDownSeconds = 2;
		timer.SetTimeIsUpDelegate(() => timeUps++);
		timer.StartTimer();
		Engine.Frame(1.5f);
		Assert.Equal(0, timeUps);
		Engine.Frame(1.0f);
		Engine.Frame(1.0f);
		Assert.Equal(1, timeUps);
		Assert.True(timer.HasTimedOut);

		success.UseTextPurchaseSuccess();
		Assert.Equal("Thank you", success._spriteText.Text);
		success.Reveal();
		// The block panel is set IN by hand, so the assert below shows that the press on the
		// success panel moved it to OUT.
		success.panelPurchaseInputBlock.Reveal();
		Scene.Press(success.GetComponent<UIBistateInteractivePanel>());
		Assert.Equal(UIBistateInteractivePanel.STATE.OUT, success.panelPurchaseInputBlock.State);

		failed.UseTextTimedOut();
		Assert.Equal("Timed out", failed._spriteText.Text);
		failed.Reveal();
		// The press is expected to spawn a clone of the prefab named by
		// ButtonWithLoading.LOADING_PREFAB_NAME, and the Map scene is expected to be loaded one
		// short frame later.
		Scene.Press(failed.GetComponent<UIBistateInteractivePanel>());
		Assert.True(GameObject.Find("Loading(Clone)"));
		Engine.Frame(0.02f);
		Assert.Equal("Map", Application.loadedLevelName);
	}

	[Fact]
	public void SubArea()
	{
		PanelSubArea panel = null;
		PanelSubAreaStory story = null;
		UIBtnLoadScene back = null, forward = null, level = null;
		PanelContextMenu menu = null;
		// Build reads this flag at each load, so changing it before a load changes only that
		// load's story panel.
		bool onlyShowIfUnblocked = false;
		System.Action build = () =>
		{
			Scene.Common();
			panel = Scene.Add<PanelSubArea>();
			panel.areaLabel = Scene.Add<SpriteText>();
			panel.levelLabel = Scene.Add<SpriteText>();
			panel.scoreStars = Scene.Add<PackedSprite>();
			story = Scene.Add<PanelSubAreaStory>();
			story.With<UIBistateInteractivePanel>();
			story.text = Scene.Add<SpriteText>();
			story.onlyShowIfUnblocked = onlyShowIfUnblocked;
			back = Scene.Add<UIBtnLoadScene>("Back");
			back.With<ButtonMoveSubArea>().direction = ButtonMoveSubArea.DIRECTION.Backward;
			forward = Scene.Add<UIBtnLoadScene>("Forward");
			forward.With<ButtonMoveSubArea>();
			level = Scene.Add<UIBtnLoadScene>("Level");
			level.With<ButtonLevel>();
			menu = Scene.Add<PanelContextMenu>();
			menu.With<UIBistateInteractivePanel>();
			menu.panelMenuOptions = Scene.Add<UIBistateInteractivePanel>();
			menu.panelBackpack = Scene.Add<UIBistateInteractivePanel>();
		};
		// A delegate rather than a value, because build replaces story at every load.
		System.Func<bool> storyShown = () => Scene.Shown(story.GetComponent<UIBistateInteractivePanel>());
		// Level2 is unlocked and given two stars, which is what the stars sprite's "2" animation
		// below reflects. Registering build under SubArea1 makes the Back press rebuild the scene,
		// so back and forward then refer to the new controls.
		PlayerID.SetLocked("Level2", false);
		PlayerID.SaveStarsState("Level2", Score.StarsState.TwoStars);
		Engine.Scenes["SubArea1"] = build;
		Scene.Load("SubArea2", build);
		Assert.Equal("Supermarket", panel.areaLabel.Text);
		Assert.Equal("Aisles", panel.levelLabel.Text);
		Assert.Equal("2", panel.scoreStars.CurrentAnim);
		Assert.Equal(TextXmlProxy.Instance.GetSubAreaStory(2), story.text.Text);
		Assert.True(storyShown());
		Assert.True(back.controlIsEnabled);
		Assert.False(forward.controlIsEnabled);

		// Continue hides the context menu, Options and Backpack each reveal their own panel, and
		// MainMenu loads its scene one short frame later.
		menu.Reveal();
		menu.Continue();
		Assert.Equal(UIBistateInteractivePanel.STATE.OUT, menu.GetComponent<UIBistateInteractivePanel>().State);
		menu.Options();
		menu.Backpack();
		Assert.Equal(UIBistateInteractivePanel.STATE.IN, menu.panelMenuOptions.State);
		Assert.Equal(UIBistateInteractivePanel.STATE.IN, menu.panelBackpack.State);
		menu.MainMenu();
		Engine.Frame(0.02f);
		Assert.Equal("MainMenu", Application.loadedLevelName);

		// A second visit to SubArea2 leaves the story hidden.
		Scene.Load("SubArea2", build);
		Assert.False(storyShown());

		// After the move to sub-area 1, the enabled flags are the reverse of those in sub-area 2.
		Scene.Press(back);
		Engine.Frame(0.02f);
		Assert.Equal("SubArea1", Application.loadedLevelName);
		Assert.False(back.controlIsEnabled);
		Assert.True(forward.controlIsEnabled);
		Scene.Press(level);
		Engine.Frame(0.02f);
		Assert.Equal("Level1", Application.loadedLevelName);

		// With the visited flag cleared, the three loads differ only in Purchase.SetBlocked: not
		// yet called, then true, then false. The test expects the story only on the last of them.
		PlayerID.SetVisited("SubArea2", false);
		onlyShowIfUnblocked = true;
		Scene.Load("SubArea2", build);
		Assert.False(storyShown());
		Purchase.SetBlocked(true);
		Scene.Load("SubArea2", build);
		Assert.False(storyShown());
		Purchase.SetBlocked(false);
		Scene.Load("SubArea2", build);
		Assert.True(storyShown());
	}

	[Fact]
	public void Backpack()
	{
		PanelBackpack backpack = null;
		System.Action build = () =>
		{
			Scene.Common();
			backpack = Scene.Add<PanelBackpack>();
			// Five item buttons are created; button 1 is the one expected to become enabled once
			// Level2 has a star.
			backpack.itemButtons = new UIRadioBtn[5];
			for (int i = 0; i < 5; i++)
			{
				backpack.itemButtons[i] = Scene.Add<UIRadioBtn>();
			}
			backpack.itemSpriteText = Scene.Add<SpriteText>();
			backpack.itemDetail = Scene.Add<PackedSprite>();
			backpack.itemButtonPressedSound = Scene.Add<AudioSource>().With<SoundFX>();
			backpack.buttonBack = Scene.Add<UIButton>();
			backpack.noItemPressedString = "Pick an item";
		};
		// With no stars saved, the item text is empty and button 0 is disabled.
		Scene.Load("SubArea1", build);
		Assert.Equal("", backpack.itemSpriteText.Text);
		Assert.False(backpack.itemButtons[0].controlIsEnabled);

		// One star on Level2 enables button 1 and switches the text to the no-item prompt, while
		// button 0 stays disabled.
		PlayerID.SaveStarsState("Level2", Score.StarsState.OneStar);
		Scene.Load("SubArea1", build);
		Assert.Equal("Pick an item", backpack.itemSpriteText.Text);
		Assert.False(backpack.itemButtons[0].controlIsEnabled);
		Assert.True(backpack.itemButtons[1].controlIsEnabled);
		// For button 1 the test expects item 2's text, detail animation "1" and the detail sprite
		// shown. The Back button hides the detail and brings the prompt back.
		Scene.Press(backpack.itemButtons[1]);
		Assert.Equal(TextXmlProxy.Instance.GetItemText(2), backpack.itemSpriteText.Text);
		Assert.Equal("1", backpack.itemDetail.CurrentAnim);
		Assert.False(backpack.itemDetail.IsHidden());
		Scene.Press(backpack.buttonBack);
		Assert.True(backpack.itemDetail.IsHidden());
		Assert.Equal("Pick an item", backpack.itemSpriteText.Text);
	}

	[Fact]
	public void Map()
	{
		MapAreas map = null;
		// Filled inside the build delegate, one button per area index from 0 to 5.
		ButtonSubArea[] buttons = new ButtonSubArea[6];
		PanelMapSubArea tunnels = null;
		PlayerID.SetLocked("Level2", false);
		PlayerID.SaveStarsState("Level2", Score.StarsState.TwoStars);
		PlayerID.SetLocked("Level4", false);
		Scene.Load("Map", () =>
		{
			Scene.Common();
			map = Scene.Add<MapAreas>();
			map.areaButtons = new UIPanelTab[6];
			for (int i = 0; i < 6; i++)
			{
				map.areaButtons[i] = Scene.Add<UIPanelTab>("Area" + i);
				map.areaButtons[i].stateNames = new[] { "False", "True" };
				map.areaButtons[i].panel = Scene.Panel("PanelArea" + i, false);
				map.areaButtons[i].With<ButtonArea>();
				buttons[i] = Scene.Add<UIBtnLoadScene>().With<ButtonSubArea>();
				buttons[i].subAreaNumber = i;
				buttons[i].scoreStars = Scene.Add<PackedSprite>();
			}
			tunnels = Scene.Add<PanelMapSubArea>();
			tunnels.area = SceneManager.Area.Tunnel;
			tunnels.areaLabel = Scene.Text("");
		});
		// Skip(1) drops area 0, so the expected pattern covers areas 1 to 5: 1 and 2 shown, 3 to 5
		// hidden.
		Assert.Equal(new[] { false, false, true, true, true }, map.areaButtons.Skip(1).Select(b => b.IsHidden()));
		Assert.Equal("Tunnels", tunnels.areaLabel.Text);
		// Sub-area 2 shows the text "2", two stars and is enabled; sub-area 3 shows zero stars and
		// is disabled.
		UIBtnLoadScene second = buttons[2].GetComponent<UIBtnLoadScene>(), third = buttons[3].GetComponent<UIBtnLoadScene>();
		Assert.Equal("2", second.Text);
		Assert.Equal("2", buttons[2].scoreStars.CurrentAnim);
		Assert.Equal("0", buttons[3].scoreStars.CurrentAnim);
		Assert.True(second.controlIsEnabled);
		Assert.False(third.controlIsEnabled);

		UIPanelTab hotel = map.areaButtons[1];
		// UIPanelTab.React toggles the panel before the tab's own state, so the panel goes IN and
		// the tab moves from state 0, "False", to 1, "True".
		Scene.Press(hotel);
		Assert.True(Scene.Shown(hotel.panel));
		Assert.Equal("True", hotel.StateName);
		// A null target is a press on empty space under UIManager.SendInput, so no control's
		// OnInput runs, and the test expects the tab to close its panel and return to "False".
		Scene.Press(null);
		Assert.False(Scene.Shown(hotel.panel));
		Assert.Equal("False", hotel.StateName);

		// The third button is disabled, so UIControl.OnInput returns before React and no scene
		// loads, leaving the level at Map.
		Scene.Press(third);
		Engine.Frame(0.02f);
		Assert.Equal("Map", Application.loadedLevelName);
		Scene.Press(second);
		Engine.Frame(0.02f);
		Assert.Equal("SubArea2", Application.loadedLevelName);
	}

	[Fact]
	public void ColliderWorld()
	{
		PanelTextColliderWorld panel = null;
		// This build skips Scene.Common and adds only the story panel and its controls.
		Scene.Load(SceneManager.COLLIDER_WORLD_SCENE_NAME, () =>
		{
			panel = Scene.Add<PanelTextColliderWorld>();
			panel.characterThumbnails = new[] { Scene.Add<UIButton>(), Scene.Add<UIButton>() };
			panel.characterTexts = new[] { new TextAsset("The physicist"), new TextAsset("The guard") };
			panel.synopsisThumbnail = Scene.Add<UIButton>();
			panel.synopsisText = new TextAsset("The story so far");
			panel.facebookButton = Scene.Add<UIButton>();
			panel.textStory = Scene.Text("");
		});
		// The synopsis text is shown as soon as the scene loads.
		Assert.Equal("The story so far", panel.textStory.Text);
		Scene.Press(panel.characterThumbnails[1]);
		Assert.Equal("The guard", panel.textStory.Text);
		Scene.Press(panel.synopsisThumbnail);
		Assert.Equal("The story so far", panel.textStory.Text);

		// Console output is captured while the Facebook button is pressed, and the console is
		// restored before the assert, so a failed assert leaves the output in place.
		System.IO.TextWriter console = System.Console.Out;
		System.IO.StringWriter printed = new System.IO.StringWriter();
		System.Console.SetOut(printed);
		Scene.Press(panel.facebookButton);
		System.Console.SetOut(console);
		Assert.Contains(panel.facebookWebsite, printed.ToString());
	}
}
