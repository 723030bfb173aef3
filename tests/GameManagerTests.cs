/*
 * Checks that GameManager keeps its progress through SaveData and LoadData when the scene changes,
 * that LoadData with nothing saved yields defaults, and what ResetGame clears. Each test starts
 * from Engine.Reset. Parallel runs are turned off because the tests share the static engine, the
 * GameManager singleton and the stored prefs.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameManagerTests
{
	static void NewScene()
	{
		// A no-op builder makes "next" an empty scene, so GameManager.Instance afterwards returns
		// a new object with nothing loaded yet.
		Engine.sceneBuilder = name => { };
		Engine.Load("next");
	}

	[Fact]
	public void SavedDataLoadsBackInTheNextScene()
	{
		Engine.Reset();
		GameManager gm = GameManager.Instance;
		gm.musicStoppped = true;
		gm.currentlevel = 3;
		gm.currentstage = 5;
		gm.loadScene = "Soda lvl04-06";
		gm.shiftsclear = 7;
		gm.levelStarsArray[11, 8] = 2;
		gm.levelPointsArray[3, 5] = 360;
		gm.Money = 99;
		gm.SaveData();
		NewScene();
		GameManager next = GameManager.Instance;
		Assert.NotSame(gm, next);
		// Money is not part of the saved data, so it still reads 0 after LoadData.
		Assert.Equal(0, next.Money);
		next.LoadData();
		Assert.True(next.musicStoppped);
		Assert.Equal((3, 5, "Soda lvl04-06", 7), (next.currentlevel, next.currentstage, next.loadScene, next.shiftsclear));
		Assert.Equal(2, next.levelStarsArray[11, 8]);
		Assert.Equal(360, next.levelPointsArray[3, 5]);
		Assert.Equal(0, next.Money);
	}

	[Fact]
	public void NothingSavedReadsAsDefaults()
	{
		Engine.Reset();
		GameManager gm = GameManager.Instance;
		gm.currentlevel = 4;
		gm.levelStarsArray[0, 0] = 3;
		gm.LoadData();
		// LoadData overwrites the values set above even when nothing is stored.
		Assert.Equal((false, 0, 0, "", 0), (gm.musicStoppped, gm.currentlevel, gm.currentstage, gm.loadScene, gm.shiftsclear));
		Assert.Equal(0, gm.levelStarsArray[0, 0]);
	}

	[Fact]
	public void ResetGameClearsStarsPointsAndDaysButKeepsMusic()
	{
		Engine.Reset();
		GameManager gm = GameManager.Instance;
		gm.musicStoppped = true;
		gm.currentlevel = 2;
		gm.shiftsclear = 4;
		gm.levelStarsArray[2, 3] = 3;
		gm.levelPointsArray[2, 3] = 500;
		gm.SaveData();
		gm.ResetGame();
		gm.LoadData();
		// After ResetGame, the reload returns 0 for stars, points and shifts, but the music flag
		// and current level survive.
		Assert.Equal((0, 0, 0), (gm.levelStarsArray[2, 3], gm.levelPointsArray[2, 3], gm.shiftsclear));
		Assert.True(gm.musicStoppped);
		Assert.Equal(2, gm.currentlevel);
	}
}
