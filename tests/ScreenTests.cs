using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The menus, pause, scaling, music and mouse look, played from the start.
public class ScreenTests {

	[Fact]
	public void MenuShowsItsButtonsAndStartsARun(){
		Play.New();
		Assert.Equal(new[]{ "MainMenu_Background", "MainMenu_Start", "MainMenu_Settings", "MainMenu_More", "MainMenu_GameCenter" },
			GUI.drawn.ConvertAll(s => s.art));
		// Starting the program shows one interstitial.
		Assert.Equal(1, Play.Said("Chartboost: interstitial ad"));
		Play.Click("MainMenu_More");
		Assert.Equal(1, Play.Said("Chartboost: more games"));
		Play.Click("MainMenu_GameCenter");
		Assert.Equal(1, Play.Said("Play Games: leaderboards"));
		Play.Click("MainMenu_Start");
		Play.Do("frames 10");
		Assert.Equal(LevelManager.LevelStates.GAME, LevelManager.Instance.levelstate);
		Assert.NotNull(Play.Drawn("Game_PauseButton"));
		Assert.True(Player.Instance.controller.isGrounded);
		Assert.Equal(-5, Play.Car.z);
	}

	[Fact]
	public void SettingsTurnMusicOffAndOnAndLeadToTutorialRateAndBack(){
		Play.New();
		Play.Click("MainMenu_Settings");
		Play.Click("Settings_MusicON");
		// Once music is off, the ON button is no longer drawn and OFF takes its place.
		Assert.Null(Play.Drawn("Settings_MusicON"));
		Assert.Equal(0, PlayerPrefs.GetInt("musicenabled"));
		Assert.False(SoundManager.Instance.Menu.isPlaying);
		Play.Click("Settings_MusicOFF");
		Assert.Equal(1, PlayerPrefs.GetInt("musicenabled"));
		Assert.True(SoundManager.Instance.Menu.isPlaying);
		Play.Click("Settings_Tutorial");
		Assert.NotNull(Play.Drawn("Tutorial_Background"));
		Play.Click("Tutorial_Back");
		Play.Click("Settings_Rate");
		Assert.Equal(1, Play.Said("OpenURL https://itunes.apple.com/app/idYOUR_APP_STORE_ID"));
		Play.Click("Settings_Back");
		Assert.NotNull(Play.Drawn("MainMenu_Background"));
	}

	[Fact]
	public void PauseStopsTheRunAndItsButtonsWork(){
		Play.New();
		Play.Click("MainMenu_Start");
		Play.Click("Game_PauseButton");
		Assert.Equal(LevelManager.LevelStates.PAUSE, LevelManager.Instance.levelstate);
		// Pausing sets timeScale to 0 and stops the engine sound. Play sets it back to 1.
		Assert.Equal(0, Time.timeScale);
		Assert.False(Player.Instance.engineSource.isPlaying);
		Assert.Equal(2, Play.Said("Chartboost: interstitial ad"));
		Play.Click("Pause_More");
		Assert.Equal(1, Play.Said("Chartboost: more games"));
		Play.Click("Pause_Play");
		Assert.Equal(LevelManager.LevelStates.GAME, LevelManager.Instance.levelstate);
		Assert.Equal(1, Time.timeScale);
		// Sending the app to the background pauses a running game.
		Play.Do("background");
		Assert.Equal(LevelManager.LevelStates.PAUSE, LevelManager.Instance.levelstate);
		// A frame is played so the pause buttons are drawn before Click looks for them.
		Play.Do("frames 1");
		Play.Click("Pause_Menu");
		Assert.Equal(GUIManager_Main.MainStates.MENU, GUIManager_Main.Instance.mainstate);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void GuiScalesFromTheDesignToTheScreen(){
		Play.New();
		List<Rect> design = GUI.drawn.ConvertAll(s => s.rect);
		Play.New(false, 1920, 1280);
		// The layout is scaled from 960x640, so at 1920x1280 every rect is exactly twice as large.
		Assert.Equal(design.ConvertAll(r => new Rect(2 * r.x, 2 * r.y, 2 * r.width, 2 * r.height)), GUI.drawn.ConvertAll(s => s.rect));
		Play.Click("MainMenu_Start");
		Assert.Equal(GUIManager_Main.MainStates.GAME, GUIManager_Main.Instance.mainstate);
	}

	[Fact]
	public void MusicFollowsTheScreenAndTheSetting(){
		Play.New();
		SoundManager sound = SoundManager.Instance;
		Assert.True(sound.Menu.isPlaying && !sound.Level.isPlaying);
		Play.Click("MainMenu_Start");
		Assert.True(sound.Level.isPlaying && !sound.Menu.isPlaying && Player.Instance.engineSource.isPlaying);
		Play.Do("frames 30");
		// Thirty frames at 60 per second make half a second of engine sound.
		Assert.True(Player.Instance.engineSource.time > 0.5f);
		Play.Click("Game_PauseButton");
		Play.Click("Pause_Menu");
		Play.Click("MainMenu_Settings");
		Play.Click("Settings_MusicON");
		Play.Click("Settings_Back");
		Play.Click("MainMenu_Start");
		// With music off, neither track plays during a run, but the engine sound still does.
		Assert.False(sound.Level.isPlaying || sound.Menu.isPlaying);
		Assert.True(Player.Instance.engineSource.isPlaying);
	}

	[Fact]
	public void MouseTurnsTheCameraWithinThePitchLimits(){
		Play.New();
		Transform cam = Camera.main.transform;
		Play.Do("mouse 2 1");
		// One mouse unit turns the camera 15 degrees: 2 gives a yaw of 30, and 1 gives a pitch of
		// -15.
		Assert.Equal(30, cam.localEulerAngles.y);
		Assert.Equal(-15, cam.localEulerAngles.x);
		Play.Do("mouse 0 10");
		// Ten units would pitch to -165, but the pitch is held at -60.
		Assert.Equal(-60, cam.localEulerAngles.x);
		Play.Do("mouse 0 -1");
		// Moving back one unit from the limit gives -60 + 15 = -45.
		Assert.Equal(-45, cam.localEulerAngles.x);
	}
}
