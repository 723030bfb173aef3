using System;
using System.IO;
using UnityEngine;

// Starts the host and drives it with its own commands; the output is kept for assertions.
static class Game
{
	static StringWriter output;

	public static GameManager GM { get { return GameManager.Instance; } }
	public static string Log { get { return output.ToString(); } }

	public static void Title()
	{
		output = new StringWriter();
		Console.SetOut(output);
		FacebookAndroid.sessionValid = TwitterAndroid.loggedIn = TwitterAndroid.nextLoginFails = TwitterAndroid.nextPostFails = false;
		Host.Start();
	}

	public static void Menu()
	{
		Title();
		Do("send GameStart OnStartClicked");
	}

	// Opens a round scene as the loading scene does, with the level and stage chosen.
	public static void Round(string scene, int level = 1, int stage = 2)
	{
		Title();
		GM.currentlevel = level;
		GM.currentstage = stage;
		GM.SaveData();
		Engine.Load(scene);
		Do("wait 0.02");
	}

	public static void Do(params string[] lines)
	{
		foreach (string line in lines) Host.Do(line);
	}

	public static int Count(string line) { return Log.Split(line).Length - 1; }
	public static bool Shown(string name) { return GameObject.Find(name) != null; }
	public static T Get<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }
	public static string Text(string name) { return Get<UILabel>(name).text; }
	public static string Sprite(string name) { return Get<UISprite>(name).spriteName; }

	// Whether the log holds these lines in this order.
	public static bool Logged(params string[] lines)
	{
		int at = 0;
		foreach (string line in lines)
		{
			at = Log.IndexOf(line, at, StringComparison.Ordinal);
			if (at < 0) return false;
		}
		return true;
	}
}
