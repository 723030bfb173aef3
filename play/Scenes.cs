// The scenes, built in code as the editor's scene files would hold them: each object the scripts
// find by name or hold in public fields. Art and sound are names only.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

static class Scenes
{
	/// <summary>
	/// Order matters: index i pairs each crate with its number sprite, and the bottles join
	/// prefabList in this order after the gift, so Blue is index 1 and Brown index 6.
	/// </summary>
	static readonly string[] Colours = {"Blue", "Red", "Green", "Pink", "Yellow", "Brown"};

	/// <summary>
	/// Both menu scene names build the same objects; every name beginning "Soda lvl" builds a
	/// round, and only "Soda lvl01-01" adds the tutorial parts.
	/// </summary>
	public static void Build(string name)
	{
		Console.WriteLine("scene " + name);
		if (name == "title") Title();
		else if (name == "characterscene" || name == "LevelSelectionMenu") Menu();
		else if (name == "loading") Loading();
		else if (name.StartsWith("Soda lvl")) Round(name == "Soda lvl01-01");
		else Debug.LogError("no scene named " + name);
	}

	static GameObject Obj(string name, GameObject parent = null)
	{
		GameObject g = new GameObject(name);
		if (parent != null) g.transform.parent = parent.transform;
		return g;
	}

	/// <summary>
	/// The object is not a prefab, so AddComponent already runs a script's Awake and OnEnable here;
	/// fields set after this call are first seen by the script in Start.
	/// </summary>
	static T Add<T>(string name, GameObject parent = null) where T : Component, new()
	{
		return Obj(name, parent).AddComponent<T>();
	}

	// Gives every AudioClip field of the script a clip named after the field.
	static void Clips(object script)
	{
		// GetFields without flags lists public fields only, so non-public clip fields are left
		// alone; each clip is named after its field, so show prints that name.
		foreach (FieldInfo f in script.GetType().GetFields())
			if (f.FieldType == typeof(AudioClip)) f.SetValue(script, new AudioClip(f.Name));
	}

	static void Title()
	{
		GameObject titleObject = Obj("GameStart");
		// The AudioSource goes on first, so it is already there when the script's Awake and
		// OnEnable run inside AddComponent.
		titleObject.AddComponent<AudioSource>();
		GameStart start = titleObject.AddComponent<GameStart>();
		start.startButton = Obj("StartButton");
		start.gamecenterButton = Obj("GameCenterButton");
		start.resetButton = Obj("ResetButton");
		start.loadingTxt = Add<UILabel>("LoadingLabel");
		start.loadingSprite = Add<UISprite>("LoadingSprite").gameObject;
		start.mechButton = Obj("MechButton");
		Clips(start);
		NGUIDelayShowSprite copyright = Add<NGUIDelayShowSprite>("Copyright");
		copyright.delayedSprite = Add<UISprite>("CopyrightSprite").gameObject;
		copyright.delayedlabel = Add<UILabel>("CopyrightLabel");
	}

	static void Menu()
	{
		GameObject menu = Obj("GameNavigation");
		menu.AddComponent<AudioSource>().clip = new AudioClip("menu_music");
		GameNavigation navigation = menu.AddComponent<GameNavigation>();
		NGUIStagesDisplay stages = menu.AddComponent<NGUIStagesDisplay>();
		navigation.menuStagesPanel = Add<Animation>("StagesPanel");
		navigation.menuLevelsPanel = Add<Animation>("LevelsPanel");
		navigation.menuSettingsPanel = Add<Animation>("SettingsPanel");
		navigation.musicSprite = Add<UISprite>("MusicButton");
		navigation.musicSpriteButton = navigation.musicSprite.gameObject;
		navigation.settingsButton = Obj("SettingsButton");
		navigation.twitterButton = Obj("TwitterButton");
		navigation.faceboookButton = Obj("FacebookButton");
		GameObject stagesPanel = navigation.menuStagesPanel.gameObject, levelsPanel = navigation.menuLevelsPanel.gameObject;
		// Nine passes 1 to 9, so these are Stage1 to Stage9 under StagesPanel, and the lines below
		// reach each child's button with i - 1.
		stages.buttonObjects = Nine(i => Obj("Stage" + i, stagesPanel));
		foreach (GameObject button in stages.buttonObjects) button.AddComponent<Collider>();
		stages.starsSpriteFirst = Nine(i => Obj("Stage" + i + " Star1", stages.buttonObjects[i - 1]));
		stages.starsSpriteSecond = Nine(i => Obj("Stage" + i + " Star2", stages.buttonObjects[i - 1]));
		stages.starsSpriteThird = Nine(i => Obj("Stage" + i + " Star3", stages.buttonObjects[i - 1]));
		stages.locksSprite = Nine(i => Obj("Stage" + i + " Lock", stages.buttonObjects[i - 1]));
		stages.numbersSprite = Nine(i => Obj("Stage" + i + " Number", stages.buttonObjects[i - 1]));
		stages.newLabel = Nine(i => Obj("Stage" + i + " New", stages.buttonObjects[i - 1]));
		stages.buttonBGSprite = Nine(i => Add<UISprite>("Stage" + i + " BG", stages.buttonObjects[i - 1]));
		stages.levelbuttonObjects = Nine(i => Obj("Level" + i, levelsPanel));
		foreach (GameObject button in stages.levelbuttonObjects) button.AddComponent<Collider>();
		stages.levellocksSprite = Nine(i => Obj("Level" + i + " Lock", stages.levelbuttonObjects[i - 1]));
		stages.unlockedLabels = Nine(i => Add<UILabel>("Level" + i + " Label", stages.levelbuttonObjects[i - 1]));
		// The lock objects of the first stage and the first level start inactive.
		stages.locksSprite[0].SetActive(false);
		stages.levellocksSprite[0].SetActive(false);
		stages.buttonBGColor = new Color[12];
		// i = 0 gives RGB (0, 1, 0.5), i = 5 gives about (0.45, 0.55, 0.5) and i = 11 gives (1, 0,
		// 0.5).
		for (int i = 0; i < 12; i++) stages.buttonBGColor[i] = new Color(i / 11f, 1f - i / 11f, 0.5f);
		GameObject total = Obj("Label(totalComplete)");
		total.AddComponent<UILabel>();
		total.AddComponent<NGUICompletedLevels>();
		Obj("Prime31Calls").AddComponent<Prime31Calls>();
	}

	static T[] Nine<T>(Func<int, T> make)
	{
		T[] items = new T[9];
		// make gets the 1-based number i + 1 while the slot is i, so make(1) fills items[0].
		for (int i = 0; i < 9; i++) items[i] = make(i + 1);
		return items;
	}

	static void Loading()
	{
		Obj("LoadingNavigation").AddComponent<LoadingNavigation>().loadingSprite = Add<UISprite>("LoadingSprite").gameObject;
	}

	static void Round(bool tutorial)
	{
		// Pools is static and outlives scene loads, so each round replaces the three pools and
		// starts with no pooled instances.
		PoolManager.Pools["BottlesPool"] = new SpawnPool();
		PoolManager.Pools["GiftPool"] = new SpawnPool();
		PoolManager.Pools["ExplosionPool"] = new SpawnPool();
		// Prefabs are never found or updated and survive loads; only their copies made by
		// Instantiate or a pool's Spawn take part in frames.
		GameObject splash = Engine.Prefab("splash"), explosion = Engine.Prefab("explosion"), star = Engine.Prefab("starParticle");
		splash.AddComponent<destroyThisTimed_PM>();
		explosion.AddComponent<destroyThisTimed_PM>();
		star.AddComponent<destroyThisTimed_nonPM>();
		GameObject floating = Engine.Prefab("floatingText");
		floating.AddComponent<UILabel>();
		floating.AddComponent<TweenPosition>();
		FloatingText floatingText = floating.AddComponent<FloatingText>();
		// Every item prefab shares the same splash, explosion and floating text and is worth 10
		// points.
		Func<string, GiftController> item = itemName =>
		{
			GameObject prefab = Engine.Prefab(itemName);
			prefab.AddComponent<Collider>();
			GiftController controller = prefab.AddComponent<GiftController>();
			controller.pointValue = 10;
			controller.successpack = splash.transform;
			controller.explosion = explosion.transform;
			controller.floatingPrefab = floatingText;
			return controller;
		};
		GiftController coffee = item("coffee"), bonus = item("magicSoda"), gift = item("gift");
		coffee.isCoffee = true;
		gift.isGift = gift.StarterItem = true;
		gift.giftPrefabList = new List<GameObject> {coffee.gameObject, bonus.gameObject};

		GameObject control = Obj("LevelControl");
		control.AddComponent<AudioSource>();
		LevelControl level = control.AddComponent<LevelControl>();
		Clips(level);
		level.levelStartSpeed = 1f;
		level.starparticle = star.transform;
		// The gift comes first, then the six bottles, each tagged with its prefab's name, such as
		// "bottleRed".
		level.prefabList = new List<GameObject> {gift.gameObject};
		foreach (string colour in Colours)
		{
			GameObject bottle = Engine.Prefab("bottle" + colour);
			bottle.tag = "bottle" + colour;
			bottle.AddComponent<Collider>();
			level.prefabList.Add(bottle);
		}

		// levelHudGui is also the parent of every HUD label and sprite below.
		GameObject hud = level.levelHudGui = Obj("levelHudGui");
		hud.AddComponent<NGUICoffeeHUD>();
		Add<UISprite>("Sprite (hud_coffee)", hud);
		Add<UISprite>("Sprite (button_pause)", hud);
		Add<UILabel>("Label(level)", hud).gameObject.AddComponent<NGUICurrentLevel>();
		Add<UILabel>("Label(shifts)", hud).gameObject.AddComponent<NGUIShifts>();
		Profit("bottlesLeftLabel", hud).ItemsRemainText = true;
		Profit("Label(destroyed)", hud).BottlesDestroyedText = true;
		Profit("Label(packed)", hud).BottlesPackedText = true;
		Profit("Label(crates)", hud).CratesPackedText = true;
		Profit("Label(coffeeTimer)", hud).CoffeeTimerText = true;
		Profit("Label(dropped)", hud).BottlesDroppedText = true;
		Profit("Label(profit)", hud).ProfitText = true;
		// For i = 1, CrateRed holds CrateLidRed and CrateBoxRed, and the HUD gets NumberRed with
		// sprite "game_zeroRed", stored in the field redNumberUISprite found by name.
		for (int i = 0; i < 6; i++)
		{
			GameObject crate = Obj("Crate" + Colours[i]);
			level.crateLid[i] = Add<Animation>("CrateLid" + Colours[i], crate);
			level.crateBox[i] = Add<Animation>("CrateBox" + Colours[i], crate);
			UISprite number = Add<UISprite>("Number" + Colours[i], hud);
			number.spriteName = "game_zero" + Colours[i];
			typeof(LevelControl).GetField(Colours[i].ToLower() + "NumberUISprite").SetValue(level, number);
		}

		GameObject totals = Obj("UIPanel(Totals)");
		foreach (string part in new[] {"Sprite (BGCork)", "TiledSprite (Left)", "TiledSprite (Right)"}) Add<Animation>(part, totals);
		foreach (string part in new[] {"Sprite (Star01)", "Sprite (Star02)", "Sprite (Star03)", "Sprite (postit)", "Sprite (certified)"}) Add<UISprite>(part, totals);
		Add<UILabel>("Label(days)", totals);
		Profit("Label(endProfit)", totals).EndProfitText = true;
		Profit("Label(finalBottles)", totals).finalBottlesText = true;
		Obj("PauseAlert");
		Add<UISprite>("ReadySprite");
		Add<UISprite>("CompleteSprite");
		level.continueButton = Obj("ContinueButton");
		Obj("InGameNavigation").AddComponent<InGameNavigation>();
		// Objects with only a Collider, which a touch command can pass as its other object.
		foreach (string trigger in new[] {"Right", "Left", "Up", "Down", "Hole", "EndRed", "EndYellow", "EndPink", "EndBrown", "EndBlue", "EndGreen"})
			Obj(trigger).AddComponent<Collider>();

		foreach (string side in new[] {"Left", "Right"})
		{
			// Each side makes SwitchLeft or SwitchRight, holding its arm with the turn collider
			// below it and on and off objects with Renderers, so show reports each one's colour or
			// "renderer off".
			GameObject switchObject = Obj("Switch" + side);
			switchObject.AddComponent<Collider>();
			switchObject.AddComponent<AudioSource>();
			SwitcherScript01 switcher = switchObject.AddComponent<SwitcherScript01>();
			Clips(switcher);
			switcher.Left = side == "Left";
			switcher.Right = side == "Right";
			switcher.ArmModel = Obj("Arm" + side, switchObject);
			switcher.TurnCollider = Obj("TurnCollider" + side, switcher.ArmModel);
			switcher.TurnCollider.AddComponent<Collider>();
			switcher.SwitchOnObject = Add<Renderer>("SwitchOn" + side, switchObject).gameObject;
			switcher.SwitchOffObject = Add<Renderer>("SwitchOff" + side, switchObject).gameObject;
		}
		Obj("Gear").AddComponent<GearRot>().isRot = true;
		GameObject fade = Obj("UIPanel(Fade)");
		fade.AddComponent<TweenFadeTrans>();
		Add<UILabel>("Label(get to work)", fade).text = "Get to work!";

		if (tutorial)
		{
			level.isTutorial = level.isPointerArrow = true;
			level.pointerHud = Obj("PointerHud");
			// ArmLeft exists only because the switch loop above built it; moved above that loop,
			// this Find would give null and the next line would throw.
			level.armObject = GameObject.Find("ArmLeft");
			level.armObject.AddComponent<Renderer>();
			level.armObject.AddComponent<ColorAnimate_magicSoda>();
			level.tutorialGui = Obj("TutorialPanel");
			Add<UILabel>("Label(tutorial)", level.tutorialGui).gameObject.AddComponent<NGUICurrentLevel>().isTutorialText = true;
		}
	}

	static NGUIProfit Profit(string name, GameObject parent)
	{
		// A UILabel object with an NGUIProfit beside it; each caller sets the one flag that picks
		// which counter the label shows.
		return Add<UILabel>(name, parent).gameObject.AddComponent<NGUIProfit>();
	}
}
