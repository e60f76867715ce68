// Stand-in for the Android plug-in's singletons, ads and Google Play games services: nothing is sent anywhere; each call is logged.
using UnityEngine;

public class SA_Singleton<T> : UnionAssets.FLE.EventDispatcher where T : class, new() {
	static T _instance;
	public static T instance { get { return _instance ?? (_instance = new T()); } }
}

public enum GADBannerSize { SMART_BANNER }

// Loaded as soon as it is created.
public class GoogleMobileAdBanner {
	public bool IsLoaded { get { return true; } }
	public bool IsOnScreen { get; private set; }
	/// <summary>
	/// Not acted on here: the banner stays off screen until Show is called, while the real banner
	/// shows itself once loaded when this is true.
	/// </summary>
	public bool ShowOnLoad = true;

	public void Show() {
		IsOnScreen = true;
		Debug.Log("banner shown");
	}

	public void Hide() {
		IsOnScreen = false;
		Debug.Log("banner hidden");
	}
}

public class AndroidAdMobController : SA_Singleton<AndroidAdMobController> {
	public bool IsInited { get; private set; }
	public string BannersUunitId { get; private set; }
	public string InterstisialUnitId { get; private set; }

	public void Init(string unitId) {
		IsInited = true;
		BannersUunitId = InterstisialUnitId = unitId;
		Debug.Log("AdMob init " + unitId);
	}

	public void SetBannersUnitID(string unitId) { BannersUunitId = unitId; }
	public void SetInterstisialsUnitID(string unitId) { InterstisialUnitId = unitId; }

	public GoogleMobileAdBanner CreateAdBanner(TextAnchor anchor, GADBannerSize size) {
		Debug.Log("banner created for " + BannersUunitId);
		return new GoogleMobileAdBanner();
	}

	public void StartInterstitialAd() {
		Debug.Log("interstitial ad for " + InterstisialUnitId);
	}
}

public class GooglePlayManager : SA_Singleton<GooglePlayManager> {
	public void reportAchievementById(string achievementId) { Debug.Log("achievement reported: " + achievementId); }
	public void submitScoreById(string leaderboardId, int score) { Debug.Log("score submitted: " + score + " to " + leaderboardId); }
	public void showLeaderBoardById(string leaderboardId) { Debug.Log("leaderboard shown: " + leaderboardId); }
	public void showAchievementsUI() { Debug.Log("achievements shown"); }
}

public class GooglePlayConnection : SA_Singleton<GooglePlayConnection> {
	public void connect() { Debug.Log("Google Play connect"); }
}

public static class SA_StatusBar {
	public static string text { set { Debug.Log("status bar: " + value); } }
}

public class AndroidMessage {
	public static AndroidMessage Create(string title, string message) {
		Debug.Log("message: " + title + ": " + message);
		return new AndroidMessage();
	}
}
