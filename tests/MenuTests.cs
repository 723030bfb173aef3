/*
 * Tests the main and level menus by sending messages to GameNavigation after Menu() has left the
 * title. They check button sprites, audio, panel animations, labels and stage colliders. Some
 * tests write stars into GameManager before a message, so that the redraw that message causes
 * picks them up.
 */
using UnityEngine;
using Xunit;
using static Game;

public class MenuTests
{
	/// <summary>
	/// Each panel slides by an Animation clip. Going back replays the same clip at speed -1 instead
	/// of playing another clip.
	/// </summary>
	static Animation Panel(string name) { return Get<Animation>(name); }

	[Fact]
	public void MusicFollowsTheSavedFlagAndToggles()
	{
		Menu();
		Assert.Equal("button_sound", Sprite("MusicButton"));
		Assert.True(Get<AudioSource>("GameNavigation").isPlaying);
		Do("send GameNavigation MusicStopSettings");
		Assert.Equal("button_soundoff", Sprite("MusicButton"));
		Assert.False(Get<AudioSource>("GameNavigation").isPlaying);
		// The trip through loading and back builds a new menu, and the music stays off there, so
		// the flag is carried across scenes.
		Do("send GameNavigation LvlFromStart", "wait 0.1");
		Assert.Equal("button_soundoff", Sprite("MusicButton"));
		Assert.False(Get<AudioSource>("GameNavigation").isPlaying);
		Do("send GameNavigation MusicStopSettings");
		// A second toggle clears the flag and restarts the music as a loop.
		Assert.False(GM.musicStoppped);
		Assert.True(Get<AudioSource>("GameNavigation").isPlaying && Get<AudioSource>("GameNavigation").loop);
	}

	[Fact]
	public void LinksOpenTheirAddresses()
	{
		Menu();
		Do("send GameNavigation OpenWebpage", "send GameNavigation SendEmail");
		Assert.True(Logged("OpenURL: http://www.solreno.com", "OpenURL: mailto:support%40solreno.com?subject="));
	}

	[Fact]
	public void StartOpensTheLevelMenu()
	{
		Menu();
		Do("send GameNavigation OnStartClicked");
		Assert.True(Logged("scene characterscene", "scene LevelSelectionMenu"));
	}

	[Fact]
	public void ChoosingALevelSlidesThePanelsAndCountsItsStars()
	{
		Menu();
		GM.levelStarsArray[2, 0] = 3;
		GM.levelStarsArray[2, 1] = 2;
		// SetLevel03 selects row 2 of levelStarsArray: 3 + 2 stars gives the "5 /  27" label.
		Do("send GameNavigation SetLevel03");
		Assert.Equal(2, GM.currentlevel);
		Assert.Equal(("StagesInAnimation", 1f), (Panel("StagesPanel").playing, Panel("StagesPanel")["StagesInAnimation"].speed));
		Assert.Equal(("LevelsOutAnimation", 1f), (Panel("LevelsPanel").playing, Panel("LevelsPanel")["LevelsOutAnimation"].speed));
		Assert.Equal("5 /  27 Stars", Text("Label(totalComplete)"));
		Assert.False(Shown("SettingsButton") || Shown("MusicButton") || Shown("TwitterButton") || Shown("FacebookButton"));
		Do("send GameNavigation BackLevels");
		// Back reverses the stage clip from its end (time 1, speed -1) rather than playing a
		// separate out clip.
		Assert.Equal((-1f, 1f), (Panel("StagesPanel")["StagesInAnimation"].speed, Panel("StagesPanel")["StagesInAnimation"].time));
		Assert.Equal(-1f, Panel("LevelsPanel")["LevelsOutAnimation"].speed);
		Assert.True(Shown("SettingsButton") && Shown("MusicButton") && Shown("TwitterButton") && Shown("FacebookButton"));
	}

	[Fact]
	public void SettingsPanelSlidesInAndBack()
	{
		Menu();
		Do("send GameNavigation SetLevel05", "send GameNavigation BackLevels", "send GameNavigation SetSettings");
		// The level chosen before going back reads 0 afterwards.
		Assert.Equal(0, GM.currentlevel);
		Assert.Equal(("SettingsInAnimation", 1f), (Panel("SettingsPanel").playing, Panel("SettingsPanel")["SettingsInAnimation"].speed));
		Do("send GameNavigation BackSettings");
		Assert.Equal(-1f, Panel("SettingsPanel")["SettingsInAnimation"].speed);
		Assert.True(Shown("SettingsButton"));
	}

	/// <summary>
	/// Each pair of messages saves a scene name before loading. SetLevel02 with LoadLevel03 gives
	/// lvl02-03, while SetLevel09 and SetLevel10 both give lvl07 scenes.
	/// </summary>
	[Theory]
	[InlineData("SetLevel02", "LoadLevel03", "Soda lvl02-03")]
	[InlineData("SetLevel09", "LoadLevel09", "Soda lvl07-09")]
	[InlineData("SetLevel10", "LoadLevel02", "Soda lvl07-02")]
	public void ChoosingAStageOpensItsRoundThroughLoading(string level, string stage, string scene)
	{
		Menu();
		Do("send GameNavigation " + level, "send GameNavigation " + stage, "wait 0.1");
		// The name is read back from PlayerPrefs, which shows the choice reaches the loading scene
		// as saved data.
		Assert.Equal(scene, PlayerPrefs.GetString("loadScene"));
		Assert.True(Logged("scene loading", "scene " + scene));
		Assert.True(Shown("LevelControl"));
	}

	[Fact]
	public void BackReturnsToTheLevelMenuThroughLoading()
	{
		Menu();
		Do("send GameNavigation LvlFromStart", "wait 0.1");
		Assert.True(Logged("scene loading", "scene LevelSelectionMenu"));
	}

	[Fact]
	public void ResetProgressClearsStarsAndRefreshes()
	{
		Menu();
		GM.levelStarsArray[0, 0] = 3;
		GM.levelPointsArray[0, 0] = 400;
		GM.SaveData();
		Do("send GameNavigation SetLevel01");
		Assert.Equal("3 /  27 Stars", Text("Label(totalComplete)"));
		// ResetSaved clears the stored stars and points, then redraws the open level. The total
		// drops to 0, the stage-1 star disappears and stage 2 locks again.
		Do("send GameNavigation ResetSaved");
		Assert.Equal((0, 0), (GM.levelStarsArray[0, 0], GM.levelPointsArray[0, 0]));
		Assert.Equal("0 /  27 Stars", Text("Label(totalComplete)"));
		Assert.False(Shown("Stage1 Star1"));
		Assert.True(Shown("Stage2 Lock"));
	}

	[Fact]
	public void StageDisplayLocksUnlocksAndColours()
	{
		// The stars are set between Title and the start click, so the level menu is built with
		// them.
		Title();
		GM.levelStarsArray[7, 8] = 3;
		Do("send GameStart OnStartClicked");
		// With only levelStarsArray[7, 8] set, Level9 shows as Available while Level2 stays
		// locked.
		Assert.True(Get<Collider>("Stage1").enabled && Get<Collider>("Level1").enabled);
		Assert.False(Get<Collider>("Stage2").enabled || Shown("Stage2 Number") || Get<Collider>("Level2").enabled);
		Assert.Equal("Locked", Text("Level2 Label"));
		Assert.True(Get<Collider>("Level9").enabled);
		Assert.False(Shown("Level9 Lock"));
		Assert.Equal("Available", Text("Level9 Label"));
		// In level index 3, stage 1 has 3 stars and stage 2 has 1. Stage 2 is unlocked and shows
		// its number and one star, while stage 3 stays locked.
		GM.levelStarsArray[3, 0] = 3;
		GM.levelStarsArray[3, 1] = 1;
		Do("send GameNavigation SetLevel04");
		Assert.True(Shown("Stage1 Star3") && Shown("Stage2 Star1") && Get<Collider>("Stage2").enabled && Shown("Stage2 Number"));
		Assert.False(Shown("Stage2 Star2") || Shown("Stage2 Lock") || Get<Collider>("Stage3").enabled);
		// Stage backgrounds take the buttonBGColor entry for the chosen level index, here 3.
		Assert.Equal(Get<NGUIStagesDisplay>("GameNavigation").buttonBGColor[3].r, Get<UISprite>("Stage9 BG").color.r);
		GM.levelStarsArray[4, 0] = 1;
		// Opening another level redraws the stars, so level index 4 shows one star and none of the
		// three left from level index 3.
		Do("send GameNavigation BackLevels", "send GameNavigation SetLevel05");
		Assert.True(Shown("Stage1 Star1"));
		Assert.False(Shown("Stage1 Star2") || Shown("Stage1 Star3"));
	}
}
