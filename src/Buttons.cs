/*
 * Handles both the menu screen buttons and the level-select buttons. The panel methods swap which
 * UI objects are active. Escape backs out of the level list, then the help panel, then the app. A
 * level button unlocks from a PlayerPrefs flag and starts the Game scene at its level.
 */
using UnityEngine;

public class Buttons : MonoBehaviour
{
	public bool play;
	public bool help;
	public bool menu;

	public GameObject menu_UI;
	public GameObject help_UI;
	public GameObject home;
	public GameObject levels;
	public GameObject game;

	public Game gameScript;

	int level;
	bool levelCompleted;

	public UI2DSprite lockedSprite;
	public UILabel levelNumber;

	// Use this for initialization
	void Start ()
	{
		TwitterAndroid.init(  "YOUR_TWITTER_CONSUMER_KEY", "YOUR_TWITTER_CONSUMER_SECRET" );
		if(play == false)
		{
			// A level button reads its one-based number from its child label. Level 1 is always
			// playable; any other level needs the PlayerPrefs key with its number set to 1, which
			// Game writes.
			level = System.Convert.ToInt32(GetComponentInChildren<UILabel>().text);

			if(level != 1)
			{
				if(PlayerPrefs.GetInt(level.ToString() , -1) == 1)
				{
					levelCompleted = true;
					levelNumber.enabled = true;
					lockedSprite.enabled = false;
				}
				else
				{
					levelNumber.enabled = false;
					lockedSprite.enabled = true;
					levelCompleted = false;
				}
			}
			else
			{
				levelCompleted = true;
			}
		}
	}

	public void Help()
	{
		menu_UI.SetActive(false);
		help_UI.SetActive(true);
	}

	public void Menu()
	{
		menu_UI.SetActive(true);
		help_UI.SetActive(false);
	}

	public void ShowLevels()
	{
		levels.SetActive(true);
		home.SetActive(false);
	}

	public void Back()
	{
		home.SetActive(true);
		levels.SetActive(false);
	}

	void OnClick()
	{
		if(levelCompleted)
		{
			// Game indexes levels from zero, so label 3 becomes currentLevel 2; resetting the
			// level score makes the win check start counting from zero.
			Game.currentLevel = level - 1;
			Game.currentLevelScore = 0;
			Application.LoadLevel("Game");
		}
	}

	void Update() {
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			if(levels.active)
			{
				home.SetActive(true);
				levels.SetActive(false);
			}
			else if(home.active)
			{
				// On the home screen, Escape quits only from the main menu panel; from the help
				// panel it returns to the menu.
				if(menu_UI.active)
					Application.Quit();
				else
					Menu();
			}
		}
	}
}
