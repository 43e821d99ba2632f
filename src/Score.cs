using UnityEngine;

public class Score : MonoBehaviour
{
	TextMesh text;
	// Use this for initialization
	void Start ()
	{
		text = GetComponent<TextMesh>();	
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Refreshed every frame since the score is a static changed from several scripts.
		text.text = "Score: " + GameTools.score;
	}
}
