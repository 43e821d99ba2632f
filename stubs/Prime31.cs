// Stand-ins for the Prime31 AdMob, Facebook and Twitter plug-ins: no network, they print what
// the real services would show or post.
using System;
using UnityEngine;

public enum AdMobAndroidAd { SMART_BANNER }

public enum AdMobAdPlacement { BOTTOM_CENTER }

public static class AdMobAndroid
{
	static float height;

	public static void init(string publisherId) => Debug.Log("AdMob set up");

	public static void createBanner(AdMobAndroidAd type, AdMobAdPlacement placement)
	{
		// The height is fixed at 50 in this stub, whatever the type or screen, unlike the plug-in,
		// which reports the banner's real height.
		height = 50;
		Debug.Log("Banner " + type + " at " + placement);
	}

	public static float getAdViewHeight() => height;
}

public static class FacebookAndroid
{
	public static void logout()
	{
	}
}

public class Facebook
{
	public static Facebook instance = new Facebook();

	public void postMessageWithLink(string message, string link, string linkName, Action<string, object> completionHandler)
	{
		postMessage(message + " " + linkName + " " + link, completionHandler);
	}

	public void postMessage(string message, Action<string, object> completionHandler)
	{
		completionHandler(null, "Facebook post: " + message);
	}
}

public static class TwitterAndroid
{
	public static void init(string consumerKey, string consumerSecret)
	{
	}

	// The login dialog answers on a later frame.
	public static void showLoginDialog() => new GameObject("twitter login").AddComponent<TwitterManager>();

	public static void postStatusUpdate(string status) => Debug.Log("Twitter status: " + status);
}

public class TwitterManager : MonoBehaviour
{
	public static event Action<string> loginSucceededEvent;

	void Update()
	{
		Debug.Log("Twitter login succeeded");
		loginSucceededEvent?.Invoke("player");
		Destroy(gameObject);
	}
}

namespace Prime31
{
	public static class Utils
	{
		public static void logObject(object obj) => Debug.Log(obj);
	}
}
