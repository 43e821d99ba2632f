/*
 * Runs the levels. The static currentLevel picks which level object is active. Update compares
 * currentLevelScore, which popped bubbles raise, with GameTools.levels to advance or win, and
 * counts down GameTools.levelTimes from timer to end the game. Escape and the next-level panel
 * pause the countdown; NextLevel and No restart it by resetting timer. The share methods post the
 * static score through the Facebook and Twitter plugins.
 */
using UnityEngine;

public class Game : MonoBehaviour
{
	public GameObject[] levels;

	public static int currentLevel;
	public UILabel levelNumber;

	public UILabel timerLabel;

	public static int currentLevelScore;

	float timer;

	public GameObject gameOver;
	public GameObject win;
	public GameObject nextLevel;
	public GameObject dialog;
	public GameObject game_UI;
	public GameObject home_UI;
	bool paused;
	int pausedTime;

	public static bool init;

	void Start()
	{
		Init();
	}

	public void Init()
	{
		timer = Time.time;
		levels[currentLevel].SetActive(true);
	}

	// Update is called once per frame
	void Update ()
	{
		Debug.Log("Ad Height  " + AdMobAndroid.getAdViewHeight());
		if(GameTools.levels[currentLevel] == currentLevelScore)
		{
			// Index 19 is the last of the 20 entries in GameTools.levels, so that level shows the
			// win screen instead of advancing.
			if(currentLevel != 19)
			{
				levels[currentLevel].SetActive(false);
				currentLevel++;
				currentLevelScore = 0;
				// Unlock key is the next level's one-based number, matching its button label.
				PlayerPrefs.SetInt((currentLevel + 1).ToString() , 1);
				paused = true;
				nextLevel.SetActive(true);
			}
			else
			{
				win.SetActive(true);
				win.transform.position += new Vector3(0 , 0 , -1);
				PlayerPrefs.SetInt((currentLevel + 1).ToString() , 1);
				levels[currentLevel].SetActive(false);
				// Disabling the component stops Update, so the win and game-over checks run only
				// once.
				enabled = false;
			}

		}

		if(!paused)
		{
			if(Time.time - timer >= GameTools.levelTimes[currentLevel])
			{
				gameOver.SetActive(true);
				levels[currentLevel].SetActive(false);
				enabled = false;
			}

			levelNumber.text = "Level: " + (currentLevel + 1);
			// The +1 makes the label start at the full limit: with 10 s and 0.4 s elapsed,
			// (int)10.6 shows 10.
			int timeLeft = (int)(GameTools.levelTimes[currentLevel] - (Time.time - timer) + 1);
			timerLabel.text = timeLeft + "";
			timerLabel.color = timeLeft >= 10 ? Color.black : Color.red;

			if(Input.GetKeyDown(KeyCode.Escape))
			{

				paused = true;
				levels[currentLevel].SetActive(false);
				// Stores the whole seconds already used, for example 10 - 7 = 3, so that No can
				// set timer back by that amount.
				pausedTime = (int)(GameTools.levelTimes[currentLevel] - timeLeft);
				Debug.Log(pausedTime);
				dialog.SetActive(true);
			}
		}
	}

	public void NextLevel()
	{
		levels[currentLevel].SetActive(true);
		timer = Time.time;
		paused = false;
		PlayerPrefs.SetInt("Score" , GameTools.score);
		nextLevel.SetActive(false);
	}

	public void Yes()
	{
		Application.LoadLevel(0);
	}

	public void No()
	{
		paused = false;
		levels[currentLevel].SetActive(true);
		// The extra second offsets the +1 in timeLeft: if the game paused at 7 with a 10 s limit,
		// pausedTime is 3, elapsed time restarts at 4 and the label shows 7 again.
		timer = Time.time - pausedTime - 1;
		dialog.SetActive(false);

	}
	
	public void FB()
	{
		FacebookAndroid.logout();
		new WaitForSeconds(0.2f);
		Facebook.instance.postMessageWithLink( "Bubble Up! I just scored: " + GameTools.score , "https://play.google.com/store/apps/details?id=com.rennevel.bubbleup", "Bubble Up!", completionHandler );
		
	}
	
	void FacebookManager_reauthorizationSucceededEvent()
	{
		Facebook.instance.postMessage( "im posting this from Unity: " + Time.deltaTime, completionHandler );
	}
	
	
	public void Twitter_Share()
	{
		TwitterAndroid.showLoginDialog();
		TwitterManager.loginSucceededEvent -= TwitterManager_loginSucceededEvent;
		// Removing the handler before adding it keeps a single subscription when the share button
		// is pressed repeatedly.
		TwitterManager.loginSucceededEvent += TwitterManager_loginSucceededEvent;
		
	}
	
	void TwitterManager_loginSucceededEvent( string obj )
	{
		TwitterAndroid.postStatusUpdate( "Bubble Up! I just scored: " + GameTools.score );
	}

	/// <summary>
	/// Logs the plugin's error string when there is one, otherwise the result object of the
	/// successful post.
	/// </summary>
	void completionHandler( string error, object result )
	{
		if( error != null )
		{
			Debug.LogError( error );
		}
		else
		{
			Prime31.Utils.logObject( result );
		}
	}
}
