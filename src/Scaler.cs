/*
 * Fits an object once at startup to the screen's aspect ratio, compared with the editor size it
 * was laid out for, then disables itself; background objects stretch only horizontally.
 */
using UnityEngine;

public class Scaler : MonoBehaviour {
	
	public float edithorWidth = 0;
	public float edithorHeight = 0;
	public bool background = false;
	
	public static float scaleX;
	public static float scaleY;
	public static float commonScale;
	
	void Awake()
	{
		float edithorRatio = edithorWidth / edithorHeight;
		float realRatio = (float)Screen.width / Screen.height;
		
		scaleX = Screen.width / edithorWidth;
		
		commonScale = edithorRatio > realRatio ? 1 : realRatio / edithorRatio;

		if(!background)
		{
			// On a screen wider than the editor, for example 16:9 against 4:3, the factor 1.78 /
			// 1.33 ≈ 1.33 scales and moves the object by about 1.33 on both axes.
			transform.localScale = new Vector3(transform.localScale.x * realRatio / edithorRatio, transform.localScale.y * realRatio / edithorRatio, transform.localScale.z);
			transform.position = new Vector3(transform.position.x * realRatio / edithorRatio , transform.position.y * realRatio / edithorRatio);
		}
		else
		{
			transform.localScale = new Vector3(transform.localScale.x * realRatio / edithorRatio, transform.localScale.y, transform.localScale.z);
			transform.position = new Vector3(transform.position.x * realRatio / edithorRatio , transform.position.y);
		}

		enabled = false;
	}
}
