// Stand-ins for the game's Android plugins: Chartboost and RevMob ads and Google Play Games sign-in and leaderboards.
// Not rebuilt: they print what the real services would show; the leaderboard keeps the scores submitted to it.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class ChartboostAndroid {
	/// <summary>
	/// Does nothing; the show calls below just print a line instead of an ad.
	/// </summary>
	public static void init(string appId, string appSignature, bool shouldRequestInterstitialsInFirstSession){
	}

	public static void cacheInterstitial(){
	}

	public static void cacheMoreApps(){
	}

	public static void showInterstitial(){
		Console.WriteLine("Chartboost: interstitial ad");
	}

	public static void showMoreApps(){
		Console.WriteLine("Chartboost: more games");
	}
}

public class RevMob {
	string appId;

	public static RevMob Start(Dictionary<string, string> appIds){
		RevMob r = new RevMob();
		r.appId = appIds[Application.platform == RuntimePlatform.Android ? "Android" : "IOS"];
		return r;
	}

	public void ShowFullscreen(){
		Console.WriteLine("RevMob: fullscreen ad for " + appId);
	}

	public void OpenAdLink(){
		Console.WriteLine("RevMob: ad link for " + appId);
	}
}

public enum GPGLeaderboardTimeScope { AllTime }

public static class PlayGameServices {
	static Dictionary<string, List<long>> boards = new Dictionary<string, List<long>>();

	public static void enableDebugLog(bool shouldEnable){
	}

	public static void init(string clientId, bool requestAppStateScope, bool fetchMetadataAfterAuthentication, bool pauseUnityWhileShowingFullScreenViews){
	}

	public static void authenticate(){
		Console.WriteLine("Play Games: signed in");
	}

	/// <summary>
	/// Every submission is kept, not only a player's best, and only for this run.
	/// </summary>
	public static void submitScore(string leaderboardId, long score){
		if(!boards.ContainsKey(leaderboardId)) boards[leaderboardId] = new List<long>();
		boards[leaderboardId].Add(score);
	}

	public static void showLeaderboards(){
		Console.WriteLine("Play Games: leaderboards");
		foreach(string id in boards.Keys) showLeaderboard(id, GPGLeaderboardTimeScope.AllTime);
	}

	public static void showLeaderboard(string leaderboardId, GPGLeaderboardTimeScope timeScope){
		List<long> s = boards.ContainsKey(leaderboardId) ? boards[leaderboardId] : new List<long>();
		s.Sort();
		s.Reverse();
		Console.WriteLine("Play Games: " + leaderboardId + " " + string.Join(", ", s));
	}
}
