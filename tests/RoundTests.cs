/*
 * Tests a round scene through LevelControl. Game.Round opens the scene at level 1, stage 2 unless
 * told otherwise, and the tests drive it by messages, clicks, touches and waits on the engine
 * clock. Items are spawned from pool prefabs, and each copy gets a numbered name such as gift1
 * that later commands use. Results are read from GameManager counters, HUD sprites and labels,
 * animations and the log.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Game;

public class RoundTests
{
	static LevelControl Level { get { return Get<LevelControl>("LevelControl"); } }
	static AudioSource Audio { get { return Get<AudioSource>("LevelControl"); } }
	static string OneShot(string name) { return Get<AudioSource>(name).lastOneShot.name; }

	static GiftController SpawnItem(string pool, string prefab)
	{
		// Only the prefab is matched, not spawned copies, so the pool spawns a fresh copy at the
		// origin.
		GameObject source = Engine.objects.Find(g => g.name == prefab && g.IsPrefab);
		return PoolManager.Pools[pool].Spawn(source.transform, Vector3.zero, Quaternion.identity).GetComponent<GiftController>();
	}

	[Fact]
	public void StartResetsCountersShowsReadyThenSpawnsWithMusic()
	{
		Round("Soda lvl02-03");
		// On start, shiftsclear is 1 and both bottle counters are 20.
		Assert.Equal((1, 20, 20, 0, 0), (GM.shiftsclear, GM.BottlesRemain, GM.BottlesDestroyed, GM.Money, GM.CratesPacked));
		Assert.Equal("text_ready", Sprite("ReadySprite"));
		// The ready banner lasts about 5 s. At 4.9 s no bottle has spawned, and by 5.1 s the
		// banner is gone, the first bottle is out (20 → 19) and the music loops.
		Do("wait 4.9");
		Assert.True(Shown("ReadySprite"));
		Assert.Equal(20, GM.BottlesRemain);
		Do("wait 0.2");
		Assert.False(Shown("ReadySprite"));
		Assert.Equal(19, GM.BottlesRemain);
		Assert.True(Audio.isPlaying && Audio.loop);
		Assert.Equal("bgmusicClip", Audio.clip.name);
	}

	[Fact]
	public void MusicStaysOffWhenTheFlagIsSet()
	{
		Title();
		GM.musicStoppped = true;
		GM.SaveData();
		// Loading directly (not through Round) after saving the flag; 5.1 s is past the point
		// where the music would otherwise start.
		Engine.Load("Soda lvl02-03");
		Do("wait 5.1");
		Assert.False(Audio.isPlaying);
	}

	[Fact]
	public void TutorialPanelComesFirst()
	{
		// Level 0, stage 0 is the tutorial round. Its panel replaces the ready banner until
		// CloseTutorialUI.
		Round("Soda lvl01-01", 0, 0);
		Assert.True(Shown("TutorialPanel"));
		Assert.StartsWith("Click those [f8e122]switches[-] to get the soda sorted", Text("Label(tutorial)"));
		Assert.False(Shown("ReadySprite"));
		Do("send LevelControl CloseTutorialUI");
		Assert.False(Shown("TutorialPanel"));
		Assert.True(Shown("ReadySprite"));
	}

	[Fact]
	public void SpawningLimitsRepeatsCountsBottlesAndStops()
	{
		Round("Soda lvl02-03");
		Level.SpawnTime = 0.1f;
		Level.maximumRepeatColor = 2;
		Do("wait 10");
		// Trailing digits are stripped so copies compare by kind. For example, bottleRed3 and
		// bottleRed7 both become bottleRed.
		string[] spawned = Engine.objects.Where(g => !g.IsPrefab && (g.tag.StartsWith("bottle") || g.name.StartsWith("gift")))
			.Select(g => g.name.TrimEnd("0123456789".ToCharArray())).ToArray();
		Assert.Equal(20, spawned.Count(n => n.StartsWith("bottle")));
		Assert.Contains("gift", spawned);
		Assert.Equal(0, GM.BottlesRemain);
		// No three items in a row are the same kind, which matches maximumRepeatColor = 2.
		for (int i = 2; i < spawned.Length; i++)
			Assert.False(spawned[i] == spawned[i - 1] && spawned[i] == spawned[i - 2]);
	}

	[Fact]
	public void OnePrefabKeepsSpawning()
	{
		Round("Soda lvl02-03");
		// With one prefab, the repeat limit cannot be met by choosing another kind. The real-time
		// bound checks that 7.1 simulated seconds still pass quickly while all 20 bottles go out.
		Level.prefabList = Level.prefabList.GetRange(1, 1);
		Level.SpawnTime = 0.1f;
		System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
		Do("wait 7.1");
		Assert.True(clock.Elapsed.TotalSeconds < 2);
		Assert.Equal(0, GM.BottlesRemain);
	}

	[Fact]
	public void PackingAddsMoneyAndCratesWrapAfterFive()
	{
		Round("Soda lvl02-03");
		Do("send LevelControl BottlePacked 10", "send LevelControl MagicBottlePacked 5");
		// 10 + 5 money, but only BottlePacked adds to BottlesPacked.
		Assert.Equal((15, 1), (GM.Money, GM.BottlesPacked));
		for (int i = 0; i < 5; i++) Do("send LevelControl CrateFill blue");
		// Five fills show five and no crate yet. The sixth fill wraps the count to zero, adds a
		// crate and plays the close animations.
		Assert.Equal(("game_fiveBlue", 0), (Sprite("NumberBlue"), GM.CratesPacked));
		Do("send LevelControl CrateFill blue");
		Assert.Equal(("game_zeroBlue", 1), (Sprite("NumberBlue"), GM.CratesPacked));
		Assert.Equal(("CrateLid_close", "CratePacked_close"), (Get<Animation>("CrateLidBlue").playing, Get<Animation>("CrateBoxBlue").playing));
		// One second later, the next fill reopens the crate: the box plays its appear clip, the
		// lid's close clip runs backwards at speed -1, and blue reads one while red stays zero.
		Do("wait 1", "send LevelControl CrateFill blue");
		Assert.Equal(("CrateAppear_open", -1f), (Get<Animation>("CrateBoxBlue").playing, Get<Animation>("CrateLidBlue")["CrateLid_close"].speed));
		Assert.Equal(("game_oneBlue", "game_zeroRed"), (Sprite("NumberBlue"), Sprite("NumberRed")));
		for (int i = 0; i < 5; i++) Do("send LevelControl CrateFill blue");
		// Five more fills close the lid again at forward speed.
		Assert.Equal(("CrateLid_close", 1f), (Get<Animation>("CrateLidBlue").playing, Get<Animation>("CrateLidBlue")["CrateLid_close"].speed));
	}

	[Theory]
	[InlineData(0, "text_perfect")]
	[InlineData(1, "text_roundover")]
	public void LastBottleEndsTheRound(int drops, string banner)
	{
		Round("Soda lvl02-03");
		// With no drops, the 20th destroyed bottle shows the perfect banner and star particles.
		// One drop gives the round-over banner and no particles.
		for (int i = 0; i < drops; i++) Do("send LevelControl BottleDropped");
		Assert.Equal(drops, GM.BottlesDropped);
		for (int i = 0; i < 19; i++) Do("send LevelControl BottleDestroyed");
		Assert.False(Shown("CompleteSprite") || Shown("ContinueButton"));
		Do("send LevelControl BottleDestroyed");
		Assert.Equal(banner, Sprite("CompleteSprite"));
		Assert.True(Shown("ContinueButton"));
		Assert.Equal(drops == 0, Engine.Scene().Exists(g => g.name.StartsWith("starParticle")));
		Assert.Equal(1, PlayerPrefs.GetInt("shiftsclear"));
	}

	[Fact]
	public void BombEmptiesItsCrateAndResetsTheDays()
	{
		Round("Soda lvl02-03");
		Do("send LevelControl CrateFill red", "send LevelControl CrateFill red", "send LevelControl BombDestroyedCrate EndRed");
		// The bomb empties the red crate, counts one dropped bottle and sets shiftsclear back to
		// 0.
		Assert.Equal(("game_zeroRed", 1, 0), (Sprite("NumberRed"), GM.BottlesDropped, GM.shiftsclear));
		Do("send LevelControl BottlePacked 1", "send LevelControl BombClicked");
		Assert.Equal("bombClickedClip", OneShot("LevelControl"));
	}

	[Fact]
	public void PauseStopsAndResumesSpeedAndSpawning()
	{
		Round("Soda lvl02-03");
		// Two quick presses leave the game running; the wait then still falls inside the 5 s ready
		// time.
		Do("send LevelControl PauseGame", "send LevelControl PauseGame", "wait 0.1");
		Assert.Equal(20, GM.BottlesRemain);
		Do("wait 5", "send LevelControl PauseGame", "wait 10");
		// Paused just after the first spawn: speed is 0 and no more bottles come in 10 s.
		Assert.Equal((0f, 19), (Level.levelStartSpeed, GM.BottlesRemain));
		Assert.Equal("button_pause", Sprite("Sprite (button_pause)"));
		Assert.True(Shown("PauseAlert"));
		// Resuming restores speed 1 and spawning. The pause button sprite changes back, and the
		// alert hides.
		Do("send LevelControl PauseGame", "wait 6.5");
		Assert.Equal(1f, Level.levelStartSpeed);
		Assert.True(GM.BottlesRemain < 19);
		Assert.Equal("button_pauseoff", Sprite("Sprite (button_pause)"));
		Assert.False(Shown("PauseAlert"));
		int remain = GM.BottlesRemain;
		// Four presses end unpaused, and 3.3 s later exactly three more bottles are out.
		Do("send LevelControl PauseGame", "send LevelControl PauseGame", "send LevelControl PauseGame", "send LevelControl PauseGame", "wait 3.3");
		Assert.Equal(remain - 3, GM.BottlesRemain);
	}

	[Fact]
	public void CoffeeSlowsTheRoundForItsHoldTime()
	{
		Round("Soda lvl02-03");
		Assert.False(Shown("Sprite (hud_coffee)"));
		Do("send LevelControl ActivateCoffeeMode");
		// Coffee mode halves the speed (1 → 0.5), doubles SpawnTime (3.2 → 6.4) and starts a 10 s
		// timer.
		Assert.Equal((0.5f, 6.4f), (Level.levelStartSpeed, Level.SpawnTime));
		Assert.True(Shown("Sprite (hud_coffee)"));
		Assert.Equal(" 10", Text("Label(coffeeTimer)"));
		Do("send LevelControl PauseGame", "send LevelControl PauseGame");
		// Pausing and resuming during coffee mode returns to 0.5, not 1.
		Assert.Equal(0.5f, Level.levelStartSpeed);
		// Still on at 9.9 s and off by 10.1 s, with speed, SpawnTime, icon and timer label
		// restored.
		Do("wait 9.9");
		Assert.True(Level.coffeeMode);
		Do("wait 0.2");
		Assert.Equal((1f, 3.2f, false), (Level.levelStartSpeed, Level.SpawnTime, Level.coffeeMode));
		Assert.False(Shown("Sprite (hud_coffee)"));
		Assert.Equal(" ", Text("Label(coffeeTimer)"));
	}

	[Fact]
	public void TotalsShowStarsDaysAndPointsAndSaveTheBest()
	{
		Round("Soda lvl02-03");
		// 3 drops earn 2 stars. With 2 crates packed, the points are twice the money (60 → 120
		// here, 30 → 60 in the theory below).
		GM.BottlesDropped = 3;
		GM.Money = 60;
		GM.CratesPacked = 2;
		Do("send LevelControl ShowEndLevelGUI");
		Assert.True(Shown("UIPanel(Totals)"));
		Assert.False(Shown("levelHudGui"));
		Do("wait 3.5");
		Assert.True(Shown("Sprite (Star01)") && Shown("Sprite (Star02)"));
		Assert.False(Shown("Sprite (Star03)"));
		Assert.Equal(("1", 120), (Text("Label(days)"), GM.Money));
		Assert.True(Shown("Sprite (postit)") && Shown("Sprite (certified)"));
		// Best results are saved under keys built from level and stage, here 1 and 2.
		Assert.Equal((2, 120), (PlayerPrefs.GetInt("levelStars1_2"), PlayerPrefs.GetInt("levelPoints1_2")));
		Assert.Equal(" 120", Text("Label(endProfit)"));
	}

	/// <summary>
	/// Stars by drops: 2 → 3, 4 → 2, 6 → 1, 7 → 0. Stars and points each keep the better of old and
	/// new, so old 2 stars with 10 points and a 1-star, 60-point result stores 2 stars and 60
	/// points. The certified sprite appears only when the points change.
	/// </summary>
	[Theory]
	[InlineData(2, 0, 0, 3, 60)]
	[InlineData(4, 0, 0, 2, 60)]
	[InlineData(6, 0, 0, 1, 60)]
	[InlineData(7, 0, 0, 0, 60)]
	[InlineData(0, 3, 500, 3, 500)]
	[InlineData(6, 2, 10, 2, 60)]
	public void StarThresholdsAndBestResultsKept(int drops, int oldStars, int oldPoints, int stars, int points)
	{
		Round("Soda lvl02-03");
		GM.levelStarsArray[1, 2] = oldStars;
		GM.levelPointsArray[1, 2] = oldPoints;
		GM.BottlesDropped = drops;
		GM.Money = 30;
		GM.CratesPacked = 2;
		Do("send LevelControl ShowEndLevelGUI", "wait 4");
		Assert.Equal((stars, points), (GM.levelStarsArray[1, 2], GM.levelPointsArray[1, 2]));
		Assert.Equal(points != oldPoints, Shown("Sprite (certified)"));
	}

	[Fact]
	public void HudLabelsShowTheRound()
	{
		Round("Soda lvl02-03");
		Do("send LevelControl BottlePacked 10", "send LevelControl BottleDropped", "send LevelControl BottleDestroyed");
		// Remain still reads 20 because it counts spawns, not destroyed bottles, and destroyed
		// counts down from 20.
		Assert.Equal(("10", "Bottles Packed :1", "Bottles Dropped :1"), (Text("Label(profit)"), Text("Label(packed)"), Text("Label(dropped)")));
		Assert.Equal(("Bottles Remain :20", "Bottles Destroyed :19", "0  x"), (Text("bottlesLeftLabel"), Text("Label(destroyed)"), Text("Label(crates)")));
		// Level and stage show one above their indices (1, 2 → "2 / 3"), and shifts shows one
		// above shiftsclear (1 → "2").
		Assert.Equal(("2 / 3", "2"), (Text("Label(level)"), Text("Label(shifts)")));
	}

	[Fact]
	public void FirstSwitchClickTurnsOffTheTutorialArrow()
	{
		Round("Soda lvl01-01", 0, 0);
		ColorAnimate_magicSoda arm = Get<ColorAnimate_magicSoda>("ArmLeft");
		Assert.True(Shown("PointerHud"));
		Do("click SwitchRight");
		// The colour is taken right after the click; it is unchanged 0.1 s later, so the arm's
		// colour animation has stopped.
		Color stopped = Get<Renderer>("ArmLeft").material.color;
		Do("wait 0.1");
		Assert.False(Shown("PointerHud") || arm.isWorking);
		Assert.Equal(stopped, Get<Renderer>("ArmLeft").material.color);
	}

	[Fact]
	public void SwitchClicksTurnTheArmAndBack()
	{
		Round("Soda lvl02-03");
		Do("click SwitchLeft", "click SwitchRight");
		// The left arm turns to 270° and the right to 90°. The right switch swaps its on and off
		// renderers, hides its turn collider and plays gateclick.
		Assert.Equal((270f, 90f), (Get<Transform>("ArmLeft").rotation.eulerAngles.z, Get<Transform>("ArmRight").rotation.eulerAngles.z));
		Assert.False(Shown("TurnColliderRight") || Get<Renderer>("SwitchOnRight").enabled);
		Assert.True(Get<Renderer>("SwitchOffRight").enabled);
		Assert.Equal("gateclick", OneShot("SwitchRight"));
		// A second click turns the arm back to 0° and restores the switch.
		Do("click SwitchRight");
		Assert.Equal(0f, Get<Transform>("ArmRight").rotation.eulerAngles.z);
		Assert.True(Shown("TurnColliderRight") && Get<Renderer>("SwitchOnRight").enabled);
		Assert.False(Get<Renderer>("SwitchOffRight").enabled);
	}

	[Fact]
	public void ItemsMoveTurnAndEndAtTheCrates()
	{
		Round("Soda lvl02-03");
		GiftController gift = SpawnItem("BottlesPool", "gift");
		Do("wait 1");
		// A gift at the origin moves about 1 unit per second along -x. Touching Up turns it toward
		// -z, and touching EndRed removes it with an explosion and the collect sound.
		Assert.Equal(-1f, gift.transform.position.x, 1);
		Do("touch gift1 Up", "wait 1");
		Assert.Equal(-1f, gift.transform.position.z, 1);
		Do("touch gift1 EndRed");
		Assert.False(Shown("gift1"));
		Assert.True(Shown("explosion1"));
		Assert.Equal("giftCollect", OneShot("LevelControl"));
	}

	[Fact]
	public void TappedGiftGivesPointsAndABonusThatGoesOn()
	{
		Round("Soda lvl02-03");
		SpawnItem("BottlesPool", "gift");
		// A tapped gift splashes, adds 10 money and releases a coffee or magic soda bonus that
		// keeps the gift's direction.
		Do("wait 0.02", "touch gift1 Down", "click gift1");
		Assert.False(Shown("gift1"));
		Assert.True(Shown("splash1"));
		Assert.Equal(10, GM.Money);
		GiftController bonus = Engine.Scene().Find(g => g.name == "coffee1" || g.name == "magicSoda1").GetComponent<GiftController>();
		Assert.Equal("Down", bonus.direction);
	}

	[Fact]
	public void TappedCoffeeStartsCoffeeModeOnce()
	{
		Round("Soda lvl02-03");
		SpawnItem("GiftPool", "coffee");
		Do("click coffee1");
		Assert.True(Level.coffeeMode);
		Assert.Equal(0.5f, Level.levelStartSpeed);
		SpawnItem("GiftPool", "coffee");
		Do("click coffee1");
		// A second coffee tap while coffee mode is on does not slow the round further, but each
		// tap still adds 10 money.
		Assert.Equal((0.5f, 20), (Level.levelStartSpeed, GM.Money));
	}

	[Fact]
	public void FloatingTextRisesOverTheItem()
	{
		Round("Soda lvl02-03");
		SpawnItem("GiftPool", "magicSoda");
		Do("click magicSoda1");
		FloatingText text = Engine.Scene().Find(g => g.name == "floatingText(Clone)").GetComponent<FloatingText>();
		// A tapped magic soda shows a red "+10" that rises 1.5 units in one second.
		Assert.Equal(("+10", Color.red), (text.GetComponent<UILabel>().text, text.GetComponent<UILabel>().color));
		Vector3 start = text.transform.position;
		Do("wait 1");
		Assert.Equal(1.5f, text.transform.position.y - start.y, 1);
	}

	[Fact]
	public void TimedObjectsGoAfterTheirTime()
	{
		Round("Soda lvl02-03");
		for (int i = 0; i < 20; i++) Do("send LevelControl BottleDestroyed");
		SpawnItem("GiftPool", "magicSoda");
		// After all 20 bottles are gone, the explosion and star particles last 2 s: present at 1.9
		// s, gone at 2.0 s. The next explosion again appears as explosion1.
		Do("touch magicSoda1 Hole", "wait 1.9");
		Assert.True(Shown("explosion1") && Engine.Scene().Exists(g => g.name.StartsWith("starParticle")));
		Do("wait 0.1");
		Assert.False(Shown("explosion1") || Engine.objects.Exists(g => g.name.StartsWith("starParticle") && !g.IsPrefab));
		SpawnItem("GiftPool", "magicSoda");
		Do("touch magicSoda1 Hole");
		Assert.True(Shown("explosion1"));
	}

	[Fact]
	public void GearTurnsAndThePanelFades()
	{
		Round("Soda lvl02-03");
		Do("wait 0.98");
		// After 0.98 s the gear has turned about 5°. The fade label then goes from alpha 1 to
		// about 0.5 at 1.48 s and to 0 by 2.08 s, when the fade component is removed.
		Assert.Equal(5f, Get<Transform>("Gear").rotation.eulerAngles.z, 1);
		Assert.Equal(1f, Get<UILabel>("Label(get to work)").color.a);
		Do("wait 0.5");
		Assert.Equal(0.5f, Get<UILabel>("Label(get to work)").color.a, 1);
		Do("wait 0.6");
		Assert.Equal(0f, Get<UILabel>("Label(get to work)").color.a);
		Assert.Null(Get<TweenFadeTrans>("UIPanel(Fade)"));
	}

	/// <summary>
	/// OnStartClicked returns to the level menu. For LoadNextLevel, 2 drops move on to the next
	/// stage (02-03 → 02-04) and 3 drops replay the stage. Stage 8 moves to stage 01 of the next
	/// level and raises currentlevel, and level 11 stays at 11. ResetLoading reopens the saved
	/// scene.
	/// </summary>
	[Theory]
	[InlineData("OnStartClicked", 1, 2, 0, "LevelSelectionMenu", 1)]
	[InlineData("LoadNextLevel", 1, 2, 2, "Soda lvl02-04", 1)]
	[InlineData("LoadNextLevel", 1, 2, 3, "Soda lvl02-03", 1)]
	[InlineData("LoadNextLevel", 1, 8, 0, "Soda lvl03-01", 2)]
	[InlineData("LoadNextLevel", 8, 8, 0, "Soda lvl07-01", 9)]
	[InlineData("LoadNextLevel", 11, 8, 0, "Soda lvl07-01", 11)]
	[InlineData("ResetLoading", 1, 2, 0, "Soda lvl05-05", 1)]
	public void InGameNavigationGoesOnThroughLoading(string message, int level, int stage, int drops, string scene, int nextLevel)
	{
		Round("Soda lvl02-03", level, stage);
		// A saved scene is needed for ResetLoading to reopen. The other cases show that they
		// ignore it.
		GM.loadScene = "Soda lvl05-05";
		GM.SaveData();
		GM.BottlesDropped = drops;
		Do("send InGameNavigation " + message);
		Assert.True(Logged("scene loading", "scene " + scene));
		Assert.Equal(nextLevel, GM.currentlevel);
	}
}
