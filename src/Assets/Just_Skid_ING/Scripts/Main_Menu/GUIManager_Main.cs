/*
 * Draws the menu and the in-game overlay as an immediate-mode state machine. OnGUI picks the
 * screen from mainstate, and in GAME it picks again from LevelManager.levelstate. Awake stores the
 * instance, scales every GUIDefiner to the screen once, and shows an ad, so MasterCenter_IOS must
 * already be awake. Buttons either change mainstate or call into LevelManager, Preferences,
 * SoundManager and MasterCenter_IOS.
 */
using UnityEngine;

public class GUIManager_Main : GUIManager {
	
	
	/// <summary>
	/// Passed to every draw call, though GUIDefiner always draws its IPAD layout.
	/// </summary>
	public GUIDefiner.GUIS GUISDefined = GUIDefiner.GUIS.DEFAULT;
	
	private static GUIManager_Main instance = null;
	
	public enum MainStates{MENU,GAME,SETTINGS,TUTORIAL,GAMEOVER,SCORE}
	public MainStates mainstate = MainStates.MENU;
	private MainStates laststate = MainStates.MENU;
	
	////MENU GAMESTATE
	
	public GUIDefiner MainMenu_Background;
	
	public GUIDefiner MainMenu_Start;
	public GUIDefiner MainMenu_Settings;
	public GUIDefiner MainMenu_More;	
	public GUIDefiner MainMenu_GameCenter;
	
	////SETTINGS GAMESTATE

	public GUIDefiner Settings_Background;	
	public GUIDefiner Settings_MusicON;
	public GUIDefiner Settings_MusicOFF;
	public GUIDefiner Settings_Tutorial;
	public GUIDefiner Settings_Rate;
	public GUIDefiner Settings_Back;
	
	////TUTORIAL GAMESTATE
	
	public GUIDefiner Tutorial_Background;
	public GUIDefiner Tutorial_Back;

	////GAME
	
	public GUIDefiner Pause_Background;
	public GUIDefiner Pause_Menu;
	public GUIDefiner Pause_Play;
	public GUIDefiner Pause_More;
	public GUIDefiner Game_Score;
	public GUIDefiner Game_TXScore;
	public GUIDefiner Game_PauseButton;
	
	///GAMEOVER
	
	public GUIDefiner GameOver_Background;
	public GUIDefiner GameOver_toScore;
	public GUIDefiner GameOver_YouScoreTX;
	
	///SCORE
	
	public GUIDefiner Score_Background;
	public GUIDefiner Score_toMenu;
	public GUIDefiner Score_Score1;
	public GUIDefiner Score_Score2;
	public GUIDefiner Score_Score3;
	
	
	public static GUIManager_Main Instance{
		get{
			return instance;			
		}
	}
	
	void Awake(){
		instance = this;
		// Layouts are scaled once, from the screen size at Awake.
		CalculeRects();
		// Throws if MasterCenter_IOS has not run its Awake yet.
		MasterCenter_IOS.Instance.ShowAd();
	}
	
	void CalculeRects(){
		
		Calcule(ref MainMenu_Background);
		Calcule(ref MainMenu_Start);
		Calcule(ref MainMenu_Settings);
		Calcule(ref MainMenu_More);
		Calcule(ref MainMenu_GameCenter);
		
		Calcule(ref Settings_Background);	
		Calcule(ref Settings_MusicON);
		Calcule(ref Settings_MusicOFF);
		Calcule(ref Settings_Tutorial);
		Calcule(ref Settings_Rate);
		Calcule(ref Settings_Back);
		
		Calcule(ref Tutorial_Background);
		Calcule(ref Tutorial_Back);
		
		Calcule(ref Game_Score);
		Calcule(ref Game_TXScore);
		Calcule(ref Game_PauseButton);
		
		Calcule(ref Pause_Background);
		Calcule(ref Pause_Menu);
		Calcule(ref Pause_More);
		Calcule(ref Pause_Play);
		
		Calcule(ref GameOver_Background);
		Calcule(ref GameOver_toScore);
		Calcule(ref GameOver_YouScoreTX);
		
		Calcule(ref Score_Background);
		Calcule(ref Score_toMenu);
		Calcule(ref Score_Score1);
		Calcule(ref Score_Score2);
		Calcule(ref Score_Score3);
		
	}
	
	/// <summary>
	/// OnGUI can run several times per frame, once per GUI event, so each screen's sound call and
	/// its draws repeat within a frame.
	/// </summary>
	void OnGUI(){
			
				if(mainstate == MainStates.MENU){
					
			        GMENU();
					
				}
				else if(mainstate == MainStates.SETTINGS){
					
					GSETTINGS();
					
				}
				else if(mainstate == MainStates.TUTORIAL){
					
					GTUTORIAL();
					
				}
				else if(mainstate == MainStates.GAME){
					// In GAME, a levelstate other than GAME, PAUSE or GAMEOVER draws nothing.
					if(LevelManager.Instance.levelstate == LevelManager.LevelStates.GAME){
						
						GGAME_GAME();
						
					}
					else if(LevelManager.Instance.levelstate == LevelManager.LevelStates.PAUSE){
						
						GGAME_PAUSE();
						
					}
					else if(LevelManager.Instance.levelstate == LevelManager.LevelStates.GAMEOVER){
						
						GGAMEOVER();
						
					}
					
				}
				else if(mainstate == MainStates.SCORE){
					
					GSCORE();
					
				}
	}
	
	//Drawers
	

	void GMENU(){
		
		SoundManager.Instance.PlayMenu();
		
		MainMenu_Background.DrawTexture(GUISDefined);

		// In the else-if chain, once an earlier button reports a click, the buttons after it are
		// not drawn for that event.
		if(MainMenu_Start.DrawButton(GUISDefined)){			  
			      mainstate = MainStates.GAME;
				  // Reload runs before StartGame, so each run starts from a reset level.
				  LevelManager.Instance.Reload();
				  LevelManager.Instance.StartGame();
				  
			 }else if(MainMenu_Settings.DrawButton(GUISDefined)){
			      mainstate = MainStates.SETTINGS;
			 }else if(MainMenu_More.DrawButton(GUISDefined)){
			      MasterCenter_IOS.Instance.MoreGamesPage();
			 }else if(MainMenu_GameCenter.DrawButton(GUISDefined)){
			      MasterCenter_IOS.Instance.Leaderboard_ShowLeaderboard();
			}
			
	}
	
	void GSETTINGS(){
		
		SoundManager.Instance.PlayMenu();
		
		Settings_Background.DrawTexture(GUISDefined);
		
			// Only the button for the current setting is shown; clicking it flips the flag and
			// saves it at once.
			if(Preferences.Instance.musicEnabled){
				if(Settings_MusicON.DrawButton(GUISDefined)){
			        Preferences.Instance.musicEnabled = !Preferences.Instance.musicEnabled;
					Preferences.Instance.SaveConfigs();
				}
			}else{
				if(Settings_MusicOFF.DrawButton(GUISDefined)){
			        Preferences.Instance.musicEnabled = !Preferences.Instance.musicEnabled;	
					Preferences.Instance.SaveConfigs();
				}
			}
			
			if(Settings_Tutorial.DrawButton(GUISDefined)){			   
			   mainstate = MainStates.TUTORIAL;				
			  }else
			  if(Settings_Rate.DrawButton(GUISDefined)){		
			  	MasterCenter_IOS.Instance.RateIt();  
			}
			  else
			if(Settings_Back.DrawButton(GUISDefined)){			   
			      mainstate = MainStates.MENU;				
			}
		
	}
	

	
	void GTUTORIAL(){
		
		SoundManager.Instance.PlayMenu();
		
		Tutorial_Background.DrawTexture(GUISDefined);
		
			if(Tutorial_Back.DrawButton(GUISDefined)){			   
			      // Returns to SETTINGS, the screen the tutorial is opened from.
			      mainstate = MainStates.SETTINGS;				
		}
	}
	
	//LevelRelative
	
	void GGAMEOVER(){
		
		SoundManager.Instance.PlayMenu();
		
		GameOver_Background.DrawTexture(GUISDefined);
		GameOver_YouScoreTX.DrawText(GUISDefined,"Your Score was " + Preferences.Instance.lastScore);

		if(GameOver_toScore.DrawButton(GUISDefined)){
			mainstate = MainStates.SCORE;
		}
		
	}

	void GSCORE(){
		
		SoundManager.Instance.PlayMenu();
		
		Score_Background.DrawTexture(GUISDefined);
		// Preferences.score needs at least three entries, or indexing throws.
		Score_Score1.DrawText(GUISDefined,"1 ... " + Preferences.Instance.score[0]);
		Score_Score2.DrawText(GUISDefined,"2 ... " + Preferences.Instance.score[1]);
		Score_Score3.DrawText(GUISDefined,"3 ... " + Preferences.Instance.score[2]);
		
		if(Score_toMenu.DrawButton(GUISDefined)){
			mainstate = MainStates.MENU;
		}

	}

	//LevelRelative
	
	void GGAME_GAME(){
		
		SoundManager.Instance.PlayLevel();
		
		Game_Score.DrawTexture(GUISDefined);						
		// Shows the live coin count as the running score.
		Game_TXScore.DrawText(GUISDefined,(LevelManager.Instance.coin_count).ToString());
		
					
		if(Game_PauseButton.DrawButton(GUISDefined)){			
			LevelManager.Instance.Pause();
		}
		
	}
	
	
	void GGAME_PAUSE(){
		
		SoundManager.Instance.PlayMenu();
		
		Pause_Background.DrawTexture(GUISDefined);
		
				
			if(Pause_Menu.DrawButton(GUISDefined)){
				// Sets Time.timeScale back to 1 before leaving for the menu, so time-scaled code
				// runs at normal speed there.
				Time.timeScale = 1;
				mainstate = MainStates.MENU;
			
			}
			else 
			if(Pause_More.DrawButton(GUISDefined)){
			      MasterCenter_IOS.Instance.MoreGamesPage();
			}
			else 
			if(Pause_Play.DrawButton(GUISDefined)){
					// mainstate stays GAME, and LevelManager's state decides the next screen.
					LevelManager.Instance.Resume();
			}
			
	}

}
