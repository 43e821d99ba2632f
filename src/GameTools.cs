/*
 * Holds shared static game state: per-level bubble targets and time limits, indexed by
 * Game.currentLevel, plus the running score.
 */
using UnityEngine;

public class GameTools : MonoBehaviour {
	
	public static int[] levels = {10 , 10 , 10 , 10 , 10 , 10 , 10 , 10 , 10 , 10 , 15 , 15 , 15 , 15 , 15 , 15 , 15 , 15 , 15 , 15};
	public static float[] levelTimes = {10 , 10 , 10 , 10 , 10 , 10 , 10 , 10 , 10 , 10 , 15 , 15 , 15 , 15 , 15 , 25 , 25 , 25 , 25 , 25};
	public static int score;
	public static int levelNumber;
}
