/*
 * Plays the game the way the console does, through Play.Start and Play.Do, with one fact per
 * behaviour, checking the object tree by name, the game's static fields, the saved PlayerPrefs and
 * the console text. Statics and the prefs file outlive each test. The constructor therefore
 * deletes the file, zeroes the score fields, captures the console and restarts on the menu before
 * every test. Time passes only through wait commands, at a fixed 1/32 s per frame.
 */
using System.IO;
using UnityEngine;
using Xunit;

// One test for each thing the game does, played through the start's scenes and commands.
public class GameTests
{
	StringWriter output = new StringWriter();

	public GameTests()
	{
		File.Delete(PlayerPrefs.file);
		GameTools.score = Game.currentLevel = Game.currentLevelScore = 0;
		System.Console.SetOut(output);
		Play.Start();
	}

	static void Do(params string[] lines)
	{
		foreach(var line in lines)
			Play.Do(line);
	}

	static bool Shown(string name) => GameObject.Find(name) != null;
	/// <summary>
	/// Looks on the named live object first, then down its live children depth first, so
	/// Get&lt;UI2DSprite&gt;("Level2") finds that button's lock sprite.
	/// </summary>
	static T Get<T>(string name) where T : Component => GameObject.Find(name).transform.GetComponentInChildren<T>();

	/// <summary>
	/// Taps bubbles 1 to n twice each, then runs 32 frames.
	/// </summary>
	static void Pop(int bubbles)
	{
		for(int i = 1; i <= bubbles; i++)
			Do("tap bubble" + i, "tap bubble" + i);
		Do("wait 1");
	}

	[Fact]
	public void MenuNavigation()
	{
		Do("tap Help");
		Assert.False(Shown("menu_UI"));
		Do("key escape");
		Assert.True(Shown("menu_UI"));
		Do("tap Help", "tap Menu", "tap Play");
		Assert.True(Shown("levels"));
		Do("tap Back", "tap Play", "key escape");
		Assert.True(Shown("menu_UI"));
		// A single Escape must close the level select and nothing more; the game quits only on the
		// next Escape, from the menu.
		Assert.False(Shown("levels") || Application.quit);
		Do("key escape");
		Assert.True(Application.quit);
	}

	[Fact]
	public void LevelSelect()
	{
		// Only level 3 is marked open, so level 2 must show its lock, and tapping it must keep the
		// level select up.
		PlayerPrefs.SetInt("3", 1);
		Do("tap Play", "tap Level2");
		Assert.True(Get<UI2DSprite>("Level2").enabled);
		Assert.False(Get<UI2DSprite>("Level3").enabled);
		Assert.True(Shown("levels"));
		Do("tap Level3");
		Assert.True(Shown("level3"));
		Assert.Equal("Level: 3", Get<UILabel>("level").text);
	}

	[Fact]
	public void BubblePops()
	{
		Do("tap Play", "tap Level1");
		var body = Get<Rigidbody2D>("bubble1");
		var drift = body.velocity;
		Do("tap bubble1");
		Assert.True(body.velocity != drift && GameTools.score == 0);
		// Three taps must bring 10 points and one to the level count; the bubble is still shown
		// after 0.3 s and gone by 0.6 s.
		Do("tap bubble1", "tap bubble1", "wait 0.3");
		Assert.Equal(10, GameTools.score);
		Assert.Equal(1, Game.currentLevelScore);
		Assert.Equal("Score: 10", Get<UILabel>("score").text);
		Assert.True(Shown("bubble1"));
		Do("wait 0.3");
		Assert.False(Shown("bubble1"));
	}

	[Fact]
	public void TimerRunsOut()
	{
		Do("tap Play", "tap Level1", "wait 1");
		var timer = Get<UILabel>("timer");
		Assert.Equal(("10", Color.black), (timer.text, timer.color));
		// 0.1 s is 3.2 frames of 1/32 s, so four frames run after the first 32, and the timer must
		// then read 9 in red.
		Do("wait 0.1");
		Assert.Equal(("9", Color.red), (timer.text, timer.color));
		Do("wait 9");
		Assert.True(Shown("gameOver"));
		Assert.False(Shown("level1"));
	}

	[Fact]
	public void LevelCleared()
	{
		PlayerPrefs.SetInt("20", 1);
		Do("tap Play", "tap Level1");
		Pop(10);
		Assert.Equal(1, PlayerPrefs.GetInt("2", 0));
		Do("wait 20", "tap Next", "wait 1");
		Assert.False(Shown("nextLevel"));
		Assert.Equal(("Level: 2", "10"), (Get<UILabel>("level").text, Get<UILabel>("timer").text));
		Assert.Equal(100, PlayerPrefs.GetInt("Score", 0));
		Do("key escape", "tap Yes", "tap Play", "tap Level20");
		Pop(15);
		Assert.True(Shown("win"));
	}

	[Fact]
	public void PauseAndResume()
	{
		Do("tap Play", "tap Level1", "wait 3.5", "key escape");
		Assert.False(Shown("level1"));
		var left = Get<UILabel>("timer").text;
		Do("wait 5", "tap No");
		Assert.Equal(left, Get<UILabel>("timer").text);
		Assert.True(Shown("level1"));
		Do("key escape", "tap Yes");
		Assert.True(Shown("home"));
	}

	[Fact]
	public void PanelButtons()
	{
		GameTools.score = 50;
		Do("tap Play", "tap Level1");
		Pop(2);
		Do("wait 10");
		// The starting 50 plus two bubbles at 10 is saved as 70; Replay must put the score back to
		// 50.
		Assert.Equal(70, PlayerPrefs.GetInt("Score", 0));
		Do("tap Replay");
		Assert.Equal(50, GameTools.score);
		Assert.True(Shown("bubble1"));
		Do("wait 11", "tap Exit");
		Assert.True(Shown("home"));
	}

	[Fact]
	public void ScoreKept()
	{
		Do("tap Play", "tap Level1");
		Pop(1);
		Do("wait 10");
		GameTools.score = 0;
		Play.Start();
		Do("tap Play", "tap Level1");
		Assert.Equal("Score: 10", Get<TextMesh>("total").text);
	}

	[Fact]
	public void ScreenFit()
	{
		Do("tap Play", "tap Level1");
		// 1280/720 over 960/640 is about 1.185: the background widens by that factor only, while
		// the timer scales both ways and its x of 4 moves to about 4.74.
		var ratio = 1280 / 720f / (960 / 640f);
		var background = GameObject.Find("background").transform.localScale;
		var timer = GameObject.Find("timer").transform;
		Assert.Equal((ratio, 1f), (background.x, background.y));
		Assert.Equal((ratio, ratio, 4 * ratio), (timer.localScale.x, timer.localScale.y, timer.position.x));
	}

	[Fact]
	public void BannerAd()
	{
		Do("tap Play", "tap Level1");
		Assert.Contains("AdMob set up\nBanner SMART_BANNER at BOTTOM_CENTER\nAd Height  50", output.ToString());
	}

	[Fact]
	public void ShareScore()
	{
		GameTools.score = 30;
		Do("tap Play", "tap Level1", "tap Facebook", "tap Twitter");
		Assert.Contains("Facebook post: Bubble Up! I just scored: 30 Bubble Up! https://play.google.com/store/apps/details?id=com.rennevel.bubbleup", output.ToString());
		// The stub's TwitterManager answers in the frame Do runs after the tap, so the login line
		// comes before the status.
		Assert.Contains("Twitter login succeeded\nTwitter status: Bubble Up! I just scored: 30", output.ToString());
	}
}
