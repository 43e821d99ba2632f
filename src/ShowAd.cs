/*
 * Initialises the ad plugin on Awake, then on Start loads the saved score into GameTools.score and
 * shows a bottom banner.
 */
using UnityEngine;
using AnimationOrTween;
using Prime31;

public class ShowAd : MonoBehaviour {
	
	
	
	void Awake()
	{
		AdMobAndroid.init("YOUR_ADMOB_PUBLISHER_ID");  	

	}
	
	
	// Use this for initialization
	void Start () {
		
		
		GameTools.score = PlayerPrefs.GetInt("Score" , 0);
		AdMobAndroid.createBanner(AdMobAndroidAd.SMART_BANNER, AdMobAdPlacement.BOTTOM_CENTER  );
	}
}
