using UnityEngine;
using Xunit;
using static Game;

public class TitleTests
{
	[Fact]
	public void StartUpShowsButtonsThenMusicMechAndLoadsTheMenu()
	{
		Title();
		// The saved level is set before the reload so the test can see GM read it at start-up.
		PlayerPrefs.SetInt("currentlevel", 4);
		Engine.Load("title");
		// A short wait lets the scene's start-up run before anything is checked.
		Do("wait 0.02");
		Assert.Equal(4, GM.currentlevel);
		Assert.True(Shown("StartButton") && Shown("ResetButton"));
		Assert.False(Shown("GameCenterButton") || Shown("MechButton") || Shown("LoadingSprite"));
		Assert.Equal("", Text("LoadingLabel"));
		Do("wait 1");
		AudioSource music = Get<AudioSource>("GameStart");
		Assert.True(music.isPlaying && music.loop);
		Assert.Equal("musicSound", music.clip.name);
		Do("wait 5");
		Assert.True(Shown("MechButton"));
		Assert.False(Shown("LoadingSprite"));
		Do("wait 2");
		Assert.True(Logged("Loading...next level", "scene characterscene"));
		Assert.True(Shown("GameNavigation"));
	}

	[Fact]
	public void StartSavesAndOpensTheMenu()
	{
		Title();
		Do("send GameStart OnStartClicked");
		// Start writes level 0; the -1 default would show if nothing had been saved.
		Assert.Equal(0, PlayerPrefs.GetInt("currentlevel", -1));
		Assert.True(Shown("GameNavigation"));
	}

	[Fact]
	public void ResetWritesDefaultsAndReloadsGameManager()
	{
		Title();
		// A nonzero level shows that the reset reloads GM values instead of leaving them.
		GM.currentlevel = 7;
		Do("send GameStart ResetData");
		Assert.Equal(1800f, PlayerPrefs.GetFloat("cash"));
		Assert.Equal(1, PlayerPrefs.GetInt("level"));
		Assert.Equal("empty", PlayerPrefs.GetString("myItemSlotHolder616"));
		Assert.Equal(0, GM.currentlevel);
	}

	/// <summary>
	/// Only the Windows web-player case with an outside URL redirects; the OSX case uses the
	/// expected host and Linux is not a web player.
	/// </summary>
	[Theory]
	[InlineData(RuntimePlatform.WindowsWebPlayer, "http://copies.example/soda", true)]
	[InlineData(RuntimePlatform.OSXWebPlayer, "http://www.solreno.com/soda", false)]
	[InlineData(RuntimePlatform.LinuxPlayer, "http://copies.example/soda", false)]
	public void PiracyCheckRedirectsOnlyAWebPlayerElsewhere(RuntimePlatform platform, string url, bool redirected)
	{
		Title();
		Application.platform = platform;
		Application.absoluteURL = url;
		Engine.Load("title");
		Do("wait 0.02");
		Assert.Equal(redirected, Log.Contains("OpenURL: http://www.solreno.com/?g"));
	}

	[Fact]
	public void CopyrightShowsAfterItsDelay()
	{
		Title();
		// At 1.4 seconds the label holds a single space and the sprite is hidden; by 1.6 seconds
		// both appear.
		Do("wait 1.4");
		Assert.Equal(" ", Text("CopyrightLabel"));
		Assert.False(Shown("CopyrightSprite"));
		Do("wait 0.2");
		Assert.StartsWith("Copyright", Text("CopyrightLabel"));
		Assert.True(Shown("CopyrightSprite"));
	}
}
