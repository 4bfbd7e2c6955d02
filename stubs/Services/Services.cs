/*
 * Stand-ins for the outside services the game calls: Analytics (event tracking), AdmobAd
 * (interstitial ads), Unibiller (in-app billing: every purchase answers unpaid and credits
 * nothing), PlayGameServices (Google Play sign-in, achievements and leaderboards) and houseadnew
 * (house ads). Each logs one line saying what it was asked to do.
 */
using System.Collections.Generic;
using UnityEngine;

public class Analytics {
	public static readonly Analytics gua = new Analytics ();

	public void sendEventHit (string eventCategory, string eventAction, string eventLabel, int eventValue = -1)
	{
		Debug.Log ("Analytics: event " + eventCategory + " / " + eventAction + " / " + eventLabel + " / " + eventValue);
	}
}

public class AdmobAd {
	static readonly AdmobAd instance = new AdmobAd ();

	public static AdmobAd Instance ()
	{
		return instance;
	}

	public void Init (string adUnitId)
	{
		Debug.Log ("AdmobAd: init " + adUnitId);
	}

	public void LoadInterstitialAd ()
	{
		Debug.Log ("AdmobAd: interstitial ad requested");
	}
}

public static class Unibiller {
	/// <summary>
	/// Only logs. No store purchase flow starts and no success or failure callback follows, whereas
	/// the real billing call opens the platform's purchase dialog.
	/// </summary>
	public static void initiatePurchase (string purchasableId, string developerPayload)
	{
		Debug.Log ("Unibiller: purchase of " + purchasableId + " not paid");
	}
}

public static class PlayGameServices {
	internal static bool signedIn;
	public static readonly List<string> Unlocked = new List<string> ();

	public static void init (string clientId, bool requestAppStateScope, bool fetchMetadataAfterAuthentication, bool pauseUnityWhileShowingFullScreenViews)
	{
		Debug.Log ("PlayGameServices: init " + clientId);
	}

	public static void enableDebugLog (bool shouldEnable)
	{
		Debug.Log ("PlayGameServices: debug log " + shouldEnable);
	}

	/// <summary>
	/// Signs in at once and always succeeds, with no prompt, whereas the real sign-in is
	/// asynchronous and can fail.
	/// </summary>
	public static void authenticate ()
	{
		signedIn = true;
		Debug.Log ("PlayGameServices: signed in");
	}

	public static void signOut ()
	{
		signedIn = false;
		Debug.Log ("PlayGameServices: signed out");
	}

	public static bool isSignedIn ()
	{
		return signedIn;
	}

	public static void unlockAchievement (string achievementId, bool showsCompletionNotification)
	{
		Unlocked.Add (achievementId);
		Debug.Log ("PlayGameServices: achievement " + achievementId + " unlocked");
	}

	public static void submitScore (string leaderboardId, long score)
	{
		Debug.Log ("PlayGameServices: score " + score + " submitted to " + leaderboardId);
	}

	public static void showAchievements ()
	{
		Debug.Log ("PlayGameServices: achievements shown");
	}

	public static void showLeaderboards ()
	{
		Debug.Log ("PlayGameServices: leaderboards shown");
	}
}

public class houseadnew : MonoBehaviour {
	public bool startadonce;

	public void StartAds ()
	{
		Debug.Log ("houseadnew: house ad shown");
	}
}
