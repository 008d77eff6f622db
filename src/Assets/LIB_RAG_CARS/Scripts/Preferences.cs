/*
 * Keeps the effects and music switches and a three-entry score table in PlayerPrefs under fixed
 * keys. Awake loads them, and if any key is missing, every key is rewritten with defaults: both
 * sounds on, scores taken from the array's current values. InsertScore keeps the table in
 * descending order, and SaveConfigs must be called afterwards to persist it.
 */
using UnityEngine;

public class Preferences : MonoBehaviour {

	const string fxkey="fxenabled";
	const string musickey="musicenabled";
	const string scorekey="score_";

	public bool musicEnabled;
	public bool fxEnabled;

	public int gamecenterscore;
	public int lastScore;
	public int[] score=new int[3];


	private static Preferences instance;
	public static Preferences Instance{get{return instance;}}
	
	void Awake()
	{
		instance=this;
		LoadConfigs();
	}
	public void LoadConfigs()
	{
		if(CheckConfigs())
		{
			fxEnabled=PlayerPrefs.GetInt(fxkey)==1;
			musicEnabled=PlayerPrefs.GetInt(musickey)==1;
			
			for(int i=0;i<score.Length;i++)
			{
				score[i]=PlayerPrefs.GetInt(scorekey+i.ToString());
			}
		}
		else
		{
			fxEnabled=true;
			PlayerPrefs.SetInt(fxkey,1);
			
			musicEnabled=true;
			PlayerPrefs.SetInt(musickey,1);

			for(int i=0;i<score.Length;i++)
			{
				PlayerPrefs.SetInt(scorekey+i.ToString(),score[i]);
			}
		}
	}
	public bool CheckConfigs()
	{
		bool hasFx=PlayerPrefs.HasKey(fxkey);
		bool hasMusic=PlayerPrefs.HasKey(musickey);
		
		bool hasScores=true;
		int k=0;
		// The loop stops at the first missing score key; one missing key is enough to reset
		// everything to defaults.
		while(k<score.Length&&hasScores)
		{
			if(!PlayerPrefs.HasKey(scorekey+k.ToString()))
			{
				hasScores=false;
			}
			k++;
		}

		return hasFx&&hasMusic&&hasScores;
	}
	public void SaveConfigs()
	{
		if(fxEnabled){
			PlayerPrefs.SetInt(fxkey,1);
		}
		else
		{
			PlayerPrefs.SetInt(fxkey,0);
		}
		
		if(musicEnabled){
			PlayerPrefs.SetInt(musickey,1);
		}
		else
		{
			PlayerPrefs.SetInt(musickey,0);
		}

		
		for(int i=0;i<score.Length;i++)
		{
			PlayerPrefs.SetInt(scorekey+i.ToString(),score[i]);
		}
	}
	
	/// <summary>
	/// Inserts at the first slot holding a smaller score and shifts the rest down, dropping the
	/// last. Example: [50,30,10] with 40 becomes [50,40,30]. A score equal to an entry goes after
	/// it, and a score below all entries is not stored but is still kept as lastScore and
	/// published.
	/// </summary>
	public void InsertScore(int insertion)
	{
		int i=0;
		bool hasOrdened=false;
		while(!hasOrdened&&i<score.Length)
		{
			if(score[i]<insertion)
			{
				for(int k=score.Length-1;k>i;k--)
				{
					score[k]=score[k-1];
				}
				score[i]=insertion;
				hasOrdened=true;
			}
			i++;
		}
		lastScore=insertion;

		MasterCenter_IOS.Instance.Leaderboard_Publish(insertion);
	}
}
