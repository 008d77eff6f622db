/*
 * Keeps one persistent object that sets up the ad and games-service SDKs and gives other scripts
 * one place to show ads, open the more-games page, open the rating URL, submit scores and show
 * leaderboards. Awake destroys any later copy, marks the first as surviving scene loads, and runs
 * Initialize. A static flag guards Initialize, so SDK setup happens at most once per process.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MasterCenter_IOS:MonoBehaviour {
	
	/// <summary>
	/// Static, so it persists even if a new instance is created after the first is destroyed.
	/// </summary>
	public static bool Init = false;
	private static MasterCenter_IOS master = null;	
	
	// Revmob
	private RevMob revmob;
	
	private static readonly Dictionary<string,string> appIds = new Dictionary<string,string>
    {
        { "Android", "YOUR_REVMOB_ANDROID_APP_ID" },
        { "IOS", "YOUR_REVMOB_IOS_APP_ID" }
    };
	
	// Rate
	
	private string URL_RATE = "https://itunes.apple.com/app/idYOUR_APP_STORE_ID";
	
	// GAMECENTER
		
	private string GameCenter_LeaderBoard = "YOUR_LEADERBOARD_ID";
	
	public static MasterCenter_IOS Instance{
		get{
			return master;
		}
	}
	
	void Awake(){	
		// A second copy, such as one created when its scene loads again, destroys its own
		// GameObject, and master keeps pointing at the first.
		if(master != null){
			Destroy (gameObject);
			return;
		}
		DontDestroyOnLoad(gameObject);
		
		master = this;
		
		Initialize();
	}
	
	void Initialize(){
		
			if(!Init){
				
				Init = true;	
				
				ChartboostAndroid.init("YOUR_CHARTBOOST_APP_ID", "YOUR_CHARTBOOST_APP_SIGNATURE", true);
			    ChartboostAndroid.cacheInterstitial();
				ChartboostAndroid.cacheMoreApps();
				
				// revmob is assigned only inside the Init guard; any instance that skips this
				// block keeps a null revmob.
				revmob = RevMob.Start(appIds);
				
				PlayGameServices.enableDebugLog(true);
				PlayGameServices.init("YOUR_GOOGLE_CLIENT_ID", true, true, true);
				PlayGameServices.authenticate ();
				
			}			
	}
	
		
	// Login Better timing
	public IEnumerator WaitAndLogin(float waitTime) {
		
		// Only waits for waitTime seconds; no code runs after the wait.
		yield return new WaitForSeconds(waitTime);
	}
	
	// Showing Adds
	
	public void ChartboostShowAd (){		
			ChartboostAndroid.showInterstitial ();
	}
	
	
	
	public void ShowAd(){
		
		// The null check lets the second ad call still run when revmob was never set.
		if(revmob != null)
			revmob.ShowFullscreen();

      	ChartboostAndroid.showInterstitial ();
	}
	
	public void MoreGamesPage(){
		
		    ChartboostAndroid.showMoreApps();
		
	}

	public void RateIt(){
		Application.OpenURL(URL_RATE);		
	}
	
	public void OpenAdlink(){
        revmob.OpenAdLink();	
	}
	
	// GameCenter
	
	public void Leaderboard_Publish(float score) {	
	
		// The cast truncates toward zero: a score of 12.9 is submitted as 12.
		PlayGameServices.submitScore (GameCenter_LeaderBoard, (long)score);
	
	}
	
	public void Leaderboard_ShowLeaderboard(){
	
			PlayGameServices.showLeaderboards ();
		
	}
	
		
	// PUBLISH Version, Showing Leaderboard
	
	public void GameCenter() {
        
		PlayGameServices.showLeaderboard(GameCenter_LeaderBoard, GPGLeaderboardTimeScope.AllTime);
        
    }
	
}
