/*
 * Handles taps on the game-over panel; its play, exit and next flags select reloading the scene,
 * returning to scene 0, or re-enabling Game.
 */
using UnityEngine;

public class GameOverButtons : MonoBehaviour
{
	public bool play;
	public bool exit;
	public bool next;

	public Game game;
	// Use this for initialization
	void Start ()
	{
		PlayerPrefs.SetInt("Score" , GameTools.score);
	}
	
	public GameObject levels;
	public GameObject game_UI;
	
	void OnMouseDown()
	{
		if(play)
		{
			// Takes back the level's 10 points per popped bubble before replaying.
			GameTools.score -= Game.currentLevelScore * 10;
			Game.currentLevelScore = 0;
			Application.LoadLevel(Application.loadedLevel);
		}
		else if(exit)
		{
			Application.LoadLevel(0);
		}
		
		else if(next)
		{
			game.enabled = true;
			transform.parent.gameObject.SetActive(false);
		}
	}
}
