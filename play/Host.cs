// The host: plays the engine's part that scene files and the editor do. It builds each scene's
// objects (Scenes), runs frames and turns typed commands into the messages a player's taps send.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public static class Host
{
	/// <summary>
	/// Seconds per frame; wait turns its seconds into frames with it, so "wait 1" runs Round(1 /
	/// 0.02) = 50 frames.
	/// </summary>
	public const float Step = 0.02f;
	/// <summary>
	/// Set by the scene builder and cleared only by Frame; a scene loaded during a wait leaves it
	/// set, so the next command's Frame runs one extra frame.
	/// </summary>
	static bool loaded;

	public static void Main()
	{
		Start();
		string line;
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit") Do(line);
	}

	public static void Start()
	{
		Engine.Reset();
		Engine.sceneBuilder = name => { loaded = true; Scenes.Build(name); };
		Engine.Load("title");
		// Load has already built the title objects and woken their scripts; this runs their first
		// Start and Update, then the extra frame that loaded asks for.
		Frame();
	}

	public static void Do(string line)
	{
		// At most four words, and the fourth keeps the rest of the line, so in "send Box Say two
		// words" the argument is "two words".
		string[] words = line.Trim().Split(' ', 4, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		// Everything after the command word, for click and show, whose object names may hold
		// spaces, such as "Sprite (hud_coffee)".
		string rest = line.Trim().Substring(words[0].Length).Trim();
		switch (words[0])
		{
		case "send":
			GameObject target = Find(words[1]);
			if (target == null) return;
			object arg = null;
			// An argument that parses as an integer is sent as an int, and any other as a string;
			// without one the message gets null.
			if (words.Length > 3) arg = int.TryParse(words[3], out int number) ? number : (object)words[3];
			target.SendMessage(words[2], arg);
			Frame();
			break;
		case "click":
			GameObject clicked = Find(rest);
			if (clicked == null) return;
			Engine.Send(clicked, "OnMouseOver", null);
			// The press lasts one frame, so scripts that poll GetMouseButtonDown in Update see the
			// tap once, between hover and OnMouseDown.
			Input.mouseDown = true;
			Engine.Frame(Step);
			Input.mouseDown = false;
			Engine.Send(clicked, "OnMouseDown", null);
			Engine.Send(clicked, "OnMouseExit", null);
			Frame();
			break;
		case "touch":
			GameObject item = Find(words[1]), other = Find(words[2]);
			if (item == null || other == null) return;
			Engine.Send(item, "OnTriggerEnter", other.collider);
			Frame();
			break;
		case "wait":
			int frames = (int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / Step);
			// These are raw frames: a scene loaded here is built by Engine.Frame itself, without
			// the extra frame that Frame adds.
			for (int i = 0; i < frames; i++) Engine.Frame(Step);
			break;
		case "show":
			foreach (GameObject g in Engine.Scene())
				if (rest == "" || g.name == rest) Console.WriteLine(Describe(g));
			break;
		default:
			Console.WriteLine("commands: send OBJECT MESSAGE [ARG], click OBJECT, touch OBJECT OTHER, wait SECONDS, show [OBJECT], quit");
			break;
		}
	}

	// One frame, and one more after each scene load so that the new scene has started.
	static void Frame()
	{
		Engine.Frame(Step);
		while (loaded)
		{
			loaded = false;
			Engine.Frame(Step);
		}
	}

	static GameObject Find(string name)
	{
		GameObject g = GameObject.Find(name);
		if (g == null) Console.WriteLine("no active object " + name);
		return g;
	}

	public static string Describe(GameObject g)
	{
		List<string> parts = new List<string>();
		foreach (Component c in g.components)
		{
			if (c is UILabel label) parts.Add("label \"" + label.text + "\" " + label.color);
			if (c is UISprite sprite) parts.Add("sprite " + sprite.spriteName + " " + sprite.color);
			if (c is Collider collider && !collider.enabled) parts.Add("collider off");
			if (c is Renderer renderer) parts.Add(renderer.enabled ? "colour " + renderer.material.color : "renderer off");
			if (c is Animation animation && animation.playing != null)
				parts.Add("anim " + animation.playing + " speed " + animation[animation.playing].speed);
			if (c is AudioSource audio)
				parts.Add("audio " + (audio.clip == null ? "-" : audio.clip.name) + (audio.isPlaying ? " playing" : " stopped") + (audio.loop ? " loop" : "")
					+ (audio.lastOneShot == null ? "" : " one-shot " + audio.lastOneShot.name));
		}
		parts.Add("pos " + g.transform.position + " rot " + g.transform.rotation.eulerAngles);
		return g.name + ": " + string.Join(" | ", parts);
	}
}
