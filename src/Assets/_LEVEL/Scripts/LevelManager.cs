/*
 * Runs a level. Awake instantiates the player and pools of enemies, coins and sacks. While
 * GUIManager_Main is in GAME, it moves levelstate from LOAD to GAME and each frame sets scroll
 * speeds for every pooled element and the road, with speeds and spawn interval growing
 * logarithmically with coin_count. Every spawntimer seconds, CreateArray picks a CallArray
 * pattern, activates enemies in its lanes and counts pickup calls that become coins or sacks.
 * CallGameEnd records the score, switches to SKID so enemies coast to a halt, and after three
 * seconds sets GAMEOVER, which Player and RagDestruction react to.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LevelManager : MonoBehaviour
{
	/// <summary>
	/// Used as the log base, so Mathf.Log(x, EulerNumber) is the natural log.
	/// </summary>
	public const float EulerNumber=2.7182817f;
	public enum LevelMode{NORMAL,TURBO,SKID};
	public LevelMode levelmode;

	public enum LevelSpawnPointer{MID,RIGHT,LEFT};
	public float pointer_mid;
	public float pointer_right;
	public float pointer_left;

	public enum LevelStates{LOAD,GAME,PAUSE,GAMEOVER};
	public LevelStates levelstate;
	public GameObject player;

	public static LevelManager instance;
	public static LevelManager Instance{get{return instance;}}

	//私有
	private int addcall;
		private int addon;

	private Player mplayer;
	public GameObject[] enemys;
	public GameObject add_coin;
	public GameObject add_sack;

	private List<GameElement> enemys_l;
	private List<GameElement> coins;
	private List<GameElement> sacks;

	private int index_enemys;
		private int index_sacks;
		private int index_coin;

		public CallArray[] callArray;
	private int randomarray;
	private int lastarray;

	private int randomspawn;
	public int coin_count=0;



	private float E_angularGrow;
	private float P_angularGrow;
	private float R_angularGrow;

	private float spawndistance=350f;
	private float E_constGrow=7.5f;
	private float P_constGrow=7.5f;
	private float R_constGrow=5f;

	private float E_speed;
	private float P_speed;
	private float R_speed;

	private float E_primarySpeed=96;
	private float P_primarySpeed=96;
	private float R_primarySpeed=400;

	private float Skid_speed;
	private float Skid_Friction=10;

	public static int disablerPoint=-23;
	public float spawntimed=0;
	public float spawntimer;

	private float T_angularGrow;
	private float T_constGrow=2.5f;
	private float T_primaryGrow=-0.225f;

	public float turbotime=0;
	public Vector3 position;
	private int i;
	private bool hasCreated;

	private int index;
	void Awake(){

		addon=0;
		addcall=0;
		turbotime=0;
		instance=this;
		// Pooled objects are first placed at (50,0,0). The same field is then reused by
		// CreateArray to hold spawn positions.
		position=new Vector3(50,0,0);

		enemys_l=new List<GameElement>();
		coins=new List<GameElement>();
		sacks=new List<GameElement>();

		mplayer=((GameObject)Instantiate(player,new Vector3(0,0,-6),Quaternion.identity)).GetComponent<Player>();
		index=0;
		while(index<enemys.Length)
		{
			enemys_l.Add(((GameObject)Instantiate(enemys[index],position,Quaternion.identity)).GetComponent<GameElement>());
			index++;
		}

		index=0;
		// Two sacks and three coins are preallocated; CreateElement grows the pools when they run
		// out.
		while(index<2)
		{
			sacks.Add(((GameObject)Instantiate(add_sack,position,Quaternion.identity)).GetComponent<GameElement>());
			index++;
		}

		index=0;
		while(index<3)
		{
			coins.Add(((GameObject)Instantiate(add_coin,position,Quaternion.identity)).GetComponent<GameElement>());
			index++;
		}
	}
		void Update()
		{
			if(GUIManager_Main.Instance.mainstate==GUIManager_Main.MainStates.GAME)
			{
				// LOAD lasts a single frame once the GUI reports GAME.
				if(levelstate==LevelStates.LOAD)
				{
					levelstate=LevelStates.GAME;
				}
				else
					if(levelstate==LevelStates.GAME)
					{
						CalculeSpeeds();

						spawntimed+=Time.deltaTime;
						if(spawntimed>=spawntimer)
						{
							CreateArray();
							spawntimed=0;
						}
					}
					
			}
		}
	void CalculeSpeeds()
	{
		// Example: coin_count 100 gives growth 2 and ln 3 ≈ 1.099. E_speed and P_speed become
		// about 96+7.5*1.099 ≈ 104.2, and R_speed about 400+5*1.099 ≈ 405.5.
		E_angularGrow=(float)Instance.coin_count/50;
		E_speed=E_primarySpeed+(E_constGrow*Mathf.Log(1+E_angularGrow,EulerNumber));

		P_angularGrow=(float)Instance.coin_count/50;
		P_speed=P_primarySpeed+(P_constGrow*Mathf.Log(1+P_angularGrow,EulerNumber));

		R_angularGrow=(float)Instance.coin_count/50;
		R_speed=R_primarySpeed+(R_constGrow*Mathf.Log(1+R_angularGrow,EulerNumber));

		// Turbo doubles enemy, coin and road speed and triples sack speed, while normal mode runs
		// sacks at 1.5x. turbotime counts down, and NORMAL returns when it reaches 0.
		if(levelmode==LevelMode.TURBO)
		{
			turbotime-=Time.deltaTime;
			SetSpeed(ref enemys_l,E_speed*2);
			SetSpeed(ref coins,P_speed*2);
			SetSpeed(ref sacks,3*P_speed);
			RoadController.SetSpeed(R_speed*2);
			if(turbotime<=0)
			{
				levelmode=LevelMode.NORMAL;
			}
		}
		else
			if(levelmode==LevelMode.SKID)
			{

				// Each frame, skid speed loses a tenth of itself (100, 90, 81, ...), so the
				// slowdown depends on frame rate. Coins, sacks and road stop at once.
				if(Skid_speed<=0)
				{
					Skid_speed=0;
				}
				else
				{
					Skid_speed-=Skid_speed/Skid_Friction;
				}
				SetSpeed(ref enemys_l,Skid_speed);
				SetSpeed(ref coins,0);
				SetSpeed(ref sacks,0);
				RoadController.SetSpeed(0);
			}
		else
		 {
			SetSpeed(ref enemys_l,E_speed);
			SetSpeed(ref coins,P_speed);
			SetSpeed(ref sacks,3*P_speed/2);
			RoadController.SetSpeed(R_speed);

		}

		
	}

	void CalculeTimer()
	{

		T_angularGrow=(float)Instance.coin_count/50;

		// Example: at 100 coins, spawntimer = 2.5 - 0.225*1.099 ≈ 2.25 seconds.
		spawntimer=(T_constGrow+(T_primaryGrow*Mathf.Log(1+T_angularGrow,EulerNumber)));
	}
	/// <summary>
	/// Losing focus mid-game triggers the same Pause as the menu.
	/// </summary>
	void OnApplicationPause(bool pause)
	{
		if(levelstate==LevelStates.GAME&&pause)
		{
			Instance.Pause();
		}
	}
	/// <summary>
	/// Only every third call spawns anything. Of those spawns, the first thirteen are coins (addon
	/// 0 to 12), the fourteenth is a sack, and then the cycle restarts. Both counters persist
	/// across CreateArray calls.
	/// </summary>
	public void CallAddOn(Vector3 position)
	{
		addcall++;
		if(addcall>=3)
		{
			if(addon<=12)
			{
				CreateElement(add_coin,ref coins,position,ref index_coin);
				addon++;
			}
			else
			{
				CreateElement(add_sack,ref sacks,position,ref index_sacks);
				addon=0;
			}
			addcall=0;
		}
	}
	public void CreateArray()
	{
		// The same pattern is never picked twice in a row; a repeat moves on to the next index,
		// wrapping to 0. lastarray starts at 0, so pattern 0 is never picked first.
		randomarray=Random.Range(0,callArray.Length);
		if(randomarray==lastarray)
		{
			randomarray++;
			if(randomarray==callArray.Length)
			{
				randomarray=0;
			}
		}
		lastarray=randomarray;
		if(callArray[randomarray].enemy_position.Length>0)
		{
			i=0;
			while(i<callArray[randomarray].enemy_position.Length)
			{

				// Each lane maps to its x pointer at z = spawndistance (350).
				if(callArray[randomarray].enemy_position[i]==LevelSpawnPointer.LEFT)
				{
					position=new Vector3(LevelManager.Instance.pointer_left,0,spawndistance);
				}
				if(callArray[randomarray].enemy_position[i]==LevelSpawnPointer.RIGHT)
				{
					position=new Vector3(LevelManager.Instance.pointer_right,0,spawndistance);
				}
				if(callArray[randomarray].enemy_position[i]==LevelSpawnPointer.MID)
				{
					position=new Vector3(pointer_mid,0,spawndistance);
				}

				// All enemy kinds share one pool list, so the random prefab only matters when the
				// pool must grow; a reused inactive enemy may be of another kind.
				randomspawn=Random.Range(0,enemys.Length);
				CreateElement(enemys[randomspawn],ref enemys_l,position,ref index_enemys);
				i++;
			}
		}
		// The interval is recomputed after each enemy wave, so the next wait reflects the current
		// coin_count.
		CalculeTimer();

		if(callArray[randomarray].addcall_position.Length>0)
		{
			i=0;
			while(i<callArray[randomarray].addcall_position.Length)
			{
				if(callArray[randomarray].addcall_position[i]== LevelSpawnPointer.LEFT)
				{
					position=new Vector3(LevelManager.Instance.pointer_left,0,spawndistance);
				}
				if(callArray[randomarray].addcall_position[i]==LevelSpawnPointer.RIGHT)
				{
					position=new Vector3(LevelManager.Instance.pointer_right,0,spawndistance);
				}
				if(callArray[randomarray].addcall_position[i]==LevelSpawnPointer.MID)
				{
					position=new Vector3(pointer_mid,0,spawndistance);
				}

				CallAddOn(position);
				i++;
			}
		}

	}

	/// <summary>
	/// Same round-robin as RoadController.FindRoadElement: it scans from index+1, then from 0, then
	/// instantiates. Unlike that method, it also activates the chosen element at the given
	/// position, and index is left at the slot after the one used.
	/// </summary>
	private void CreateElement(GameObject ThisElement,ref List<GameElement> elements,Vector3 position,ref int index)
	{
		hasCreated=false;
		index++;
		while(!hasCreated&&index<elements.Count)
		{
			if(index<elements.Count){
				if(!elements[index].isActive)
				{
					elements[index].Activate(position);
					hasCreated=true;
				}
				index++;
			}
		}

		if(!hasCreated)
		{
			index=0;
			while(index<elements.Count)
			{
				if(!elements[index].isActive)
				{
					elements[index].Activate(position);
					hasCreated=true;
					break;
				}
				index++;
			}
		}

		if(!hasCreated)
		{
			elements.Add(((GameObject)Instantiate(ThisElement,position,Quaternion.identity)).GetComponent<GameElement>());
			index=elements.Count-1;
			elements[index].Activate(position);
		}

	}

		/// <summary>
		/// Variant for pools split by prefab, which prints a line whenever a pool has to grow.
		/// </summary>
		private void CreateElement(int n_element,ref GameObject[] TheseElement,ref List<List<GameElement>> elements,Vector3 position,ref int index){
		hasCreated=false;
		index++;
		while(!hasCreated&&index<elements[n_element].Count)
		{
			if(index<elements[n_element].Count){
				if(!elements[n_element][index].isActive)
				{
					elements[n_element][index].Activate(position);
					hasCreated=true;
				}
				index++;
			}
		}
		
		if(!hasCreated)
		{
			index=0;
			while(index<elements[n_element].Count)
			{
				if(!elements[n_element][index].isActive)
				{
					elements[n_element][index].Activate(position);
					hasCreated=true;
					break;
				}
				index++;
			}
		}
		
		if(!hasCreated)
		{
			elements[n_element].Add(((GameObject)Instantiate(TheseElement[n_element],position,Quaternion.identity)).GetComponent<GameElement>());
			index=elements[n_element].Count-1;
			elements[n_element][index].Activate(position);
			print("Created New Element: "+n_element);
		}
	}

	private void DeactivateAll(ref List<GameElement> elements){
		foreach(GameElement ge in elements){
					ge.Deactivate();
		}
	}


	private void DeactivateAll(ref List<List<GameElement>> elements){
		foreach(List<GameElement> _ge in elements){
			foreach(GameElement ge in _ge)
			{
				ge.Deactivate();
			}
		}
	}


		private void SetSpeed(ref List<GameElement> elements,float speed)
		{
			foreach(GameElement ge in elements){
				ge.SetSpeed(speed);
			}
		}
		
		
		private void SetSpeed(ref List<List<GameElement>> elements,float speed)
		{
			foreach(List<GameElement> _ge in elements){
				foreach(GameElement ge in _ge)
				{
					ge.SetSpeed(speed);
				}
			}
		}






	/// <summary>
	/// Resets timers and score only; levelstate and levelmode are left as they are.
	/// </summary>
	public void Reload()
	{
		spawntimed=0;
		spawntimer=2;
		turbotime=0;
		coin_count=0;
	}
	/// <summary>
	/// timeScale is restored because Pause sets it to 0.
	/// </summary>
	public void StartGame()
	{
		levelmode=LevelMode.NORMAL;
		LevelManager.Instance.levelstate=LevelStates.GAME;
		mplayer.Activate();
		mplayer.PlayCarSound();
		Time.timeScale=1;
	}
	/// <summary>
	/// Setting timeScale to 0 freezes everything driven by deltaTime. The PAUSE state also makes
	/// Player stop its engine sound.
	/// </summary>
	public void Pause()
	{
		Time.timeScale=0;
		mplayer.StopCarSound();
		MasterCenter_IOS.Instance.ChartboostShowAd();
		levelstate=LevelStates.PAUSE;
	}
	public void Resume()
	{
		Time.timeScale=1;
		mplayer.PlayCarSound();
		LevelManager.Instance.levelstate=LevelStates.GAME;
	}

	public bool Turbo()
	{
		return false;
	}
	
	/// <summary>
	/// The score is stored and saved before the skid begins. Skid_speed starts from the current
	/// enemy speed, and WaitForSeconds uses scaled time, so a pause during the skid delays
	/// GAMEOVER.
	/// </summary>
	public IEnumerator CallGameEnd()
	{
		Preferences.Instance.InsertScore(coin_count);
		Preferences.Instance.SaveConfigs();

		levelmode=LevelMode.SKID;
		Skid_speed=E_speed;
		yield return new WaitForSeconds(3f);
		MasterCenter_IOS.Instance.ShowAd();
		levelstate=LevelStates.GAMEOVER;
	}

}
