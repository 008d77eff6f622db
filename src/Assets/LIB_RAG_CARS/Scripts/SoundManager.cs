/*
 * Switches between a menu music source and a level music source. Each Play method stops both and
 * starts its own source only if music is enabled and that source isn't already playing, so
 * repeated calls don't restart the track. With music off, it just stops both.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {
	private static SoundManager instance;
	public static SoundManager Instance{get{return instance;}}

	public AudioSource Menu;
	public AudioSource Level;




	void Awake()
	{
		instance=this;
	}


	
	void Start () {
		if(!Menu)
		{
			Debug.LogError("Menu_Source not setted!");
		}
		if(!Level)
		{
			Debug.LogError("Level_Source not setted!");
		}
		AllStop();
	}


	public void PlayMenu()
	{
		if(Preferences.Instance.musicEnabled)
		{
			if(!Menu.isPlaying)
			{
				AllStop();
				Menu.Play();
			}
		}
		else
		{
			AllStop();
		}
	}

	public void PlayLevel()
	{
		if(Preferences.Instance.musicEnabled)
		{
			if(!Level.isPlaying)
			{
				AllStop();
				Level.Play();
			}
		}
		else
		{
			AllStop();
		}
	}

	
	public void AllStop()
	{
		Menu.Stop();
		Level.Stop();
	}
}
