// Stand-in for the NGUI widgets the scripts use: a label and a sprite, shown while enabled.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text;
	public Color color;
}

public class UI2DSprite : MonoBehaviour
{
}
