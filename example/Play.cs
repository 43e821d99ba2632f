// The start: builds the two scenes in code from the project's classes, with the fields their
// inspectors would set, and plays them by typed commands.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

// Stands for NGUI's UIButton On Click list: a tap runs the method.
public class Click : MonoBehaviour
{
	public Action run;

	void OnClick()
	{
		run();
	}
}

public static class Play
{
	/// <summary>
	/// Builds the menu, then plays one command per line until input ends or the game quits; quit is
	/// tested before each read, so nothing more is read after it.
	/// </summary>
	static void Main()
	{
		Console.WriteLine("Commands: tap NAME, key escape, wait SECONDS, show");
		Start();
		for(string line; !Application.quit && (line = Console.ReadLine()) != null; )
			Do(line);
	}

	/// <summary>
	/// Sets the 1280×720 screen the Scalers fit to, lists the scenes with the menu at index 0,
	/// clears quit and runs one frame. In that frame the pending LoadLevel(0) destroys all objects
	/// and builds the menu; the tests call this again to restart.
	/// </summary>
	public static void Start()
	{
		Screen.width = 1280;
		Screen.height = 720;
		Application.scenes = new List<(string, Action)> { ("Menu", Menu), ("Game", GameScene) };
		Application.quit = false;
		Application.LoadLevel(0);
		Engine.Frame();
	}

	public static void Do(string line)
	{
		// Split with a count of 2 keeps everything after the first space as one name, so "wait
		// 0.3" gives ("wait", "0.3") and "tap" alone gives an empty name.
		var words = line.Trim().Split(' ', 2);
		var name = words.Length > 1 ? words[1] : "";
		// show and key escape are matched against the untrimmed line, unlike the other commands.
		if(line == "show")
			Show(null, "");
		else if(words[0] == "wait" && float.TryParse(name, out var seconds))
			for(int i = 0; i < seconds / Time.deltaTime && !Application.quit; i++)
				Engine.Frame();
		else if(line == "key escape")
		{
			// The key counts as down for this one frame only, so GetKeyDown is true in a single
			// round of Update calls.
			Input.down = KeyCode.Escape;
			Engine.Frame();
			Input.down = null;
		}
		else if(words[0] == "tap" && GameObject.Find(name) is GameObject target && target.GetComponent<Collider2D>()?.enabled != false)
		{
			// Both messages go to every script on the object, and each script runs the method only
			// if it defines it.
			target.SendMessage("OnMouseDown");
			target.SendMessage("OnClick");
			Engine.Frame();
		}
		else
			Console.WriteLine(words[0] == "tap" ? "Nothing to tap named " + name : "Unknown command: " + line);
	}

	/// <summary>
	/// Prints live objects as a tree, depth first, starting from the roots when parent is null;
	/// disabled labels are left out and disabled sprites are marked hidden.
	/// </summary>
	static void Show(Transform parent, string indent)
	{
		foreach(var g in GameObject.all.Where(g => g.transform.parent == parent && g.live))
		{
			var label = g.GetComponent<UILabel>();
			var mesh = g.GetComponent<TextMesh>();
			Console.WriteLine(indent + g.name + (label?.enabled == true ? $" \"{label.text}\" {label.color}" : "") + (mesh != null ? $" \"{mesh.text}\"" : "")
				+ (g.GetComponent<UI2DSprite>()?.enabled == false ? " hidden" : "") + $" at {g.transform.position} scale {g.transform.localScale}");
			Show(g.transform, indent + "  ");
		}
	}

	static GameObject Make(string name, GameObject parent, bool active = true)
	{
		var g = new GameObject(name);
		g.transform.parent = parent?.transform;
		// An inactive object is skipped by Find, by Show and by the engine's Awake, Start and
		// Update until it and all its parents are active.
		g.SetActive(active);
		return g;
	}

	static UILabel Label(string name, GameObject parent, string text = "")
	{
		var label = Make(name, parent).AddComponent<UILabel>();
		label.text = text;
		return label;
	}

	static void Button(string name, GameObject parent, Action run)
	{
		Make(name, parent).AddComponent<Click>().run = run;
	}

	static void Menu()
	{
		Make("ad", null).AddComponent<ShowAd>();
		var home = Make("home", null);
		var menu = Make("menu_UI", home);
		var help = Make("help_UI", home, false);
		var levels = Make("levels", null, false);
		Buttons Buttons(string name, GameObject parent, Action<Buttons> run)
		{
			var b = Make(name, parent).AddComponent<Buttons>();
			// Level buttons get no action and no Click, so a tap on one reaches only their Buttons
			// script; play marks the others.
			b.play = run != null;
			b.home = home;
			b.levels = levels;
			b.menu_UI = menu;
			b.help_UI = help;
			if(run != null)
				b.gameObject.AddComponent<Click>().run = () => run(b);
			return b;
		}
		// Buttons update in this order, so that one Escape is handled once: menu_UI's before
		// help_UI's, and home's before those of the level select.
		Buttons("Play", menu, b => b.ShowLevels());
		Buttons("Help", menu, b => b.Help());
		Buttons("Menu", help, b => b.Menu());
		for(int i = 1; i <= 20; i++)
		{
			var b = Buttons("Level" + i, levels, null);
			b.levelNumber = Label("number", b.gameObject, i + "");
			b.lockedSprite = Make("lock", b.gameObject).AddComponent<UI2DSprite>();
			b.lockedSprite.enabled = false;
		}
		Buttons("Back", levels, b => b.Back());
	}

	static void GameScene()
	{
		var background = Make("background", null).AddComponent<Scaler>();
		background.background = true;
		var ui = Make("game_UI", null);
		var game = Make("game", null).AddComponent<Game>();
		game.levelNumber = Label("level", ui);
		game.timerLabel = Label("timer", ui);
		game.timerLabel.transform.position = new Vector3(4, 3);
		// Both the background and the timer label fit a 960×640 design size; only the background
		// is flagged as one.
		foreach(var fit in new[] { background, game.timerLabel.gameObject.AddComponent<Scaler>() })
		{
			fit.edithorWidth = 960;
			fit.edithorHeight = 640;
		}
		var score = Label("score", ui);
		Make("total", ui).AddComponent<TextMesh>().gameObject.AddComponent<Score>();
		Button("Facebook", ui, game.FB);
		Button("Twitter", ui, game.Twitter_Share);
		var sound = new AudioClip { length = 0.5f };
		game.levels = new GameObject[20];
		for(int i = 0; i < 20; i++)
		{
			game.levels[i] = Make("level" + (i + 1), null, false);
			// GameTools.levels[i] is read as the bubble count of level i + 1.
			for(int j = 1; j <= GameTools.levels[i]; j++)
			{
				var bubble = Make("bubble" + j, game.levels[i]).AddComponent<Bubble>();
				// Integer division lays the bubbles out five to a row: bubble 1 sits at (-2, -3)
				// and bubble 5 at (-4, -1).
				bubble.transform.position = new Vector3(j % 5 * 2 - 4, j / 5 * 2 - 3);
				bubble.maxTapCounts = 2;
				bubble.popSpeed = 5;
				bubble.text = score;
				bubble.gameObject.AddComponent<Rigidbody2D>();
				bubble.gameObject.AddComponent<Collider2D>();
				bubble.gameObject.AddComponent<Renderer>();
				bubble.gameObject.AddComponent<AudioSource>().clip = sound;
			}
		}
		game.gameOver = Panel("gameOver");
		game.win = Panel("win");
		game.nextLevel = Make("nextLevel", null, false);
		var next = Make("Next", game.nextLevel).AddComponent<GameOverButtons>();
		next.next = true;
		next.game = game;
		next.gameObject.AddComponent<Click>().run = game.NextLevel;
		game.dialog = Make("dialog", null, false);
		Button("Yes", game.dialog, game.Yes);
		Button("No", game.dialog, game.No);
	}

	static GameObject Panel(string name)
	{
		var panel = Make(name, null, false);
		Make("Replay", panel).AddComponent<GameOverButtons>().play = true;
		Make("Exit", panel).AddComponent<GameOverButtons>().exit = true;
		return panel;
	}
}
