/*
 * Checks that the loading scene shows 0% progress, then opens the round named by the saved
 * loadScene.
 */
using UnityEngine;
using Xunit;
using static Game;

public class LoadingTests
{
	[Fact]
	public void LoadingOpensTheSavedScene()
	{
		Title();
		GM.loadScene = "Soda lvl05-02";
		GM.SaveData();
		Engine.Load("loading");
		Do("wait 0.02");
		Assert.True(Logged("scene loading", "%: 0", "scene Soda lvl05-02"));
		Assert.True(Shown("LevelControl"));
	}
}
