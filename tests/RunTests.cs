using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// A run played from the start: steering, road, traffic, pickups, crash, score table, saved preferences, input.
public class RunTests {
	/// <summary>
	/// The sideways move per frame at full steer, about 0.533. Six frames move the car 3.2.
	/// </summary>
	const float step = 32f / 60;

	[Fact]
	public void CarSteersWithKeysAndTiltAndStopsAtTheRoadsEdge(){
		Play.New();
		Play.Click("MainMenu_Start");
		Play.Do("press LeftArrow");
		Play.Do("frames 6");
		Assert.Equal(-6 * step, Play.Car.x, 3);
		Play.Do("release LeftArrow");
		Play.Do("press D");
		Play.Do("frames 40");
		// Forty frames at full steer go far past the edge. The car ends at the limit or at most
		// one frame's move beyond it.
		Assert.InRange(Play.Car.x, Player.Instance.limit, Player.Instance.limit + step);
		Play.Do("release D");
		Play.Do("press A");
		Play.Do("frames 40");
		Assert.InRange(Play.Car.x, -Player.Instance.limit - step, -Player.Instance.limit);
		Play.Do("release A");
		float x = Play.Car.x;
		Play.Do("tilt 0.5");
		Play.Do("frames 6");
		// A tilt of 0.5 steers at half speed, so six frames move the car by 3 steps.
		Assert.Equal(x + 3 * step, Play.Car.x, 3);
		Assert.True(Player.Instance.controller.isGrounded);
		Assert.Equal(-2, Play.Car.y, 3);
	}

	[Fact]
	public void RoadIsLaidAheadAndRetiredBehind(){
		Play.New();
		Play.Click("MainMenu_Start");
		Play.Do("press A");
		Play.Do("frames 1200");
		Assert.Equal(LevelManager.LevelStates.GAME, LevelManager.Instance.levelstate);
		List<RoadElement> road = Play.Live<RoadElement>();
		List<float> z = road.Where(r => r.isActive).Select(r => r.transform.position.z).OrderBy(v => v).ToList();
		// Active road pieces reach past 900 on both sides of the car and lie exactly 100 apart,
		// with no gaps.
		Assert.True(z[0] < -900 && z[z.Count - 1] > 900);
		for(int i = 1; i < z.Count; i++) Assert.Equal(100, z[i] - z[i - 1], 2);
		// After 1200 frames the pieces are still no more than 23, so retired ones are reused.
		Assert.True(road.Count <= 23);
	}

	[Fact]
	public void TrafficComesInLanesFasterWithTheScoreAndLeavesThePool(){
		Play.New();
		Play.Click("MainMenu_Start");
		Play.Do("press A");
		List<Enemy> cars = Play.Live<Enemy>();
		int n = 0;
		while(!cars.Any(e => e.isActive) && n++ < 200) Play.Do("frames 1");
		Enemy car = cars.First(e => e.isActive);
		foreach(Enemy e in cars.Where(e => e.isActive)){
			// Traffic appears only in the three lanes at x -3, 0 and 3.
			Assert.Contains(e.transform.position.x, new float[]{ -3, 0, 3 });
			Assert.InRange(e.transform.position.z, 345, 350);
		}
		float z = car.transform.position.z;
		Play.Do("frames 1");
		// With no score, traffic closes in by 96/60 = 1.6 per frame.
		Assert.Equal(96f / 60, z - car.transform.position.z, 3);
		LevelManager.Instance.coin_count = 500;
		z = car.transform.position.z;
		Play.Do("frames 1");
		// At 500 coins the speed gains 7.5 * ln 11, about 17.98, so a car moves about 113.98 / 60,
		// or 1.90, per frame.
		Assert.Equal((96 + 7.5f * Mathf.Log(11, LevelManager.EulerNumber)) / 60, z - car.transform.position.z, 3);
		for(n = 0; car.isActive && n < 600; n++){
			z = car.transform.position.z;
			Play.Do("frames 1");
		}
		// z holds the car's last active position, within 3 before the disabler point where it
		// leaves the pool.
		Assert.InRange(z, LevelManager.disablerPoint - 3, LevelManager.disablerPoint);
		// about ten patterns more: at most two patterns of two cars are on the road at once
		Play.Do("frames 1200");
		Assert.True(Play.Live<Enemy>().Count <= 4);
	}

	[Fact]
	public void CoinsAndSacksScoreWithAPopup(){
		Play.New();
		Play.Click("MainMenu_Start");
		Play.CoinAhead();
		PowerUp coin = Play.Live<PowerUp>().First(p => p.isActive);
		Play.Do("frames 25");
		Assert.Equal(25, LevelManager.Instance.coin_count);
		Assert.False(coin.isActive);
		GUIText popup = Play.Live<GUIText>().Single();
		Assert.Equal("+25p", popup.text);
		Assert.Equal(0.5f, popup.transform.position.x, 3);
		Assert.Equal("25", Play.Drawn("Game_TXScore").text);
		Play.Do("frames 20");
		Assert.Empty(Play.Live<GUIText>());
		// After these 36 add-ons, the pickup brought by CoinAhead scores 100 instead of 25.
		for(int i = 0; i < 36; i++) LevelManager.Instance.CallAddOn(new Vector3(-3, 0, 300));
		Play.CoinAhead();
		Play.Do("frames 25");
		Assert.Equal(125, LevelManager.Instance.coin_count);
		Assert.Equal("+100p", Play.Live<GUIText>().Single().text);
	}

	[Fact]
	public void CrashLeavesAWreckSkidsAndEndsTheGame(){
		Play.New();
		Play.Crash();
		RagDestruction wreck = Play.Live<RagDestruction>().Single();
		float z = wreck.transform.position.z;
		Play.Do("frames 60");
		// The wreck slides forward, more than 20 in 60 frames.
		Assert.True(wreck.transform.position.z > z + 20);
		Assert.Equal(LevelManager.LevelMode.SKID, LevelManager.Instance.levelmode);
		Enemy car = Play.Live<Enemy>().First(e => e.isActive);
		z = car.transform.position.z;
		Play.Do("frames 1");
		// In skid mode traffic all but stops, moving less than 0.01 per frame.
		Assert.True(z - car.transform.position.z < 0.01f);
		Play.Do("frames 100");
		Assert.Equal(LevelManager.LevelStates.GAME, LevelManager.Instance.levelstate);
		Play.Do("frames 30");
		// Game over comes between 161 and 190 frames after the skid check.
		Assert.Equal(LevelManager.LevelStates.GAMEOVER, LevelManager.Instance.levelstate);
		Assert.Equal("Your Score was 25", Play.Drawn("GameOver_YouScoreTX").text);
		Assert.Equal(new[]{ 25, 0, 0 }, Preferences.Instance.score);
		Assert.Equal(25, PlayerPrefs.GetInt("score_0"));
		// One interstitial comes at start; the second comes from the game over.
		Assert.Equal(2, Play.Said("Chartboost: interstitial ad"));
	}

	[Fact]
	public void ScoreTableLeadsBackToTheMenuAndANewRunStartsClean(){
		Play.New();
		Play.Crash();
		Play.Do("frames 200");
		Play.Click("GameOver_toScore");
		Assert.Equal(new[]{ "1 ... 25", "2 ... 0", "3 ... 0" }, GUI.drawn.Where(s => s.what == "Label").Select(s => s.text));
		Play.Click("Score_toMenu");
		Play.Click("MainMenu_GameCenter");
		string board = Play.Out.ToString().Split('\n').Last(l => l.StartsWith("Play Games: YOUR_LEADERBOARD_ID "));
		// "Play Games: " is 12 characters and the leaderboard id plus its space is 20, so 32 skips
		// the prefix.
		Assert.Contains("25", board.Substring(32).Split(", "));
		Play.Click("MainMenu_Start");
		Assert.Equal(0, LevelManager.Instance.coin_count);
		Assert.Equal(new Vector3(0, -2, -5).ToString(), Play.Car.ToString());
		Assert.DoesNotContain(Play.Live<Enemy>(), e => e.isActive);
		Assert.Empty(Play.Live<RagDestruction>());
	}

	[Fact]
	public void PreferencesLastFromOneStartToTheNext(){
		Play.New();
		Assert.True(Preferences.Instance.musicEnabled && Preferences.Instance.fxEnabled);
		Assert.Equal(new[]{ 0, 0, 0 }, Preferences.Instance.score);
		Play.Crash();
		Play.Do("frames 200");
		Play.Click("GameOver_toScore");
		Play.Click("Score_toMenu");
		Play.Click("MainMenu_Settings");
		Play.Click("Settings_MusicON");
		Play.New(true);
		Assert.False(Preferences.Instance.musicEnabled);
		Assert.Equal(new[]{ 25, 0, 0 }, Preferences.Instance.score);
	}

	[Fact]
	public void InsertScoreKeepsTheTopThreeInOrder(){
		Play.New();
		Preferences p = Preferences.Instance;
		foreach(int s in new[]{ 50, 100, 75, 10, 75 }) p.InsertScore(s);
		// Duplicates are kept and the lowest drops out. lastScore is the last score inserted, even
		// when it ties.
		Assert.Equal(new[]{ 100, 75, 75 }, p.score);
		Assert.Equal(75, p.lastScore);
	}

	[Fact]
	public void InputManagerCountsAClickInsideARegionAndReturn(){
		Play.New();
		Rect region = new Rect(100, 100, 50, 50);
		// The click's y counts from the bottom: 640 - 520 = 120 falls inside 100..150. 640 - 300 =
		// 340 does not.
		Play.Do("click 120 520");
		Assert.True(InputManager.Instance.GetTouchOn(region));
		Play.Do("click 120 300");
		Assert.False(InputManager.Instance.GetTouchOn(region));
		Play.Do("press Return");
		Play.Do("frames 1");
		// Return counts as a touch for one frame only.
		Assert.True(InputManager.Instance.GetAnyTouch());
		Play.Do("frames 1");
		Assert.False(InputManager.Instance.GetAnyTouch());
	}
}
