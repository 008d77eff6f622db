/*
 * Drives the player car each frame while the level is in play. It reads steering from InputManager
 * and moves a CharacterController sideways within plus or minus limit, with gravity. It also tilts
 * the body, spins the front wheels, and switches engine sound and particle emission by
 * LevelManager's mode. Pause stops the engine sound, and game over also moves the car away.
 * ApplyDamage spawns a wreck, starts LevelManager's end-game coroutine and parks the car, while
 * AddCoin and AddSack add points and spawn a floating label.
 */
using UnityEngine;

public class Player : MonoBehaviour {
	
	public float torqueAcceleration=32;
	public float maxrotor=10;
	
		public enum WheelRotator{X,Y,Z};
		public CharacterController controller;
		public float limit=4.5f;
		public AudioSource engineSource;
	public ParticleSystem[] systems;
	public GameObject RagCar;
	public GameObject warner_red;
	public GameObject warner_green;
	public GameObject warner_yellow;
	
	private Vector3 linearVector;
		/// <summary>
		/// Set in Awake, so Instance refers to the most recently awakened Player.
		/// </summary>
		private static Player instance;
		public static Player Instance{get{return instance;}}
		public GameObject[] F_Wheels=new GameObject[2];
		public WheelRotator wheelDirection;
		public float wheelAcceleration=10;
		private Vector3 wheelSpeed;

	void Awake()
	{
		instance=this;


		// Particles start with emission off, and only TURBO mode turns them on in Update.
		foreach(ParticleSystem ps in systems)
		{
			ps.enableEmission=false;
		}
	}
	void Update () {

		if(LevelManager.Instance.levelstate==LevelManager.LevelStates.GAME)
		{
					linearVector=Vector3.zero;
						// The accelerometer takes priority over the buttons. Left pushes toward +x
						// and right toward -x, each at the full torqueAcceleration.
						if(InputManager.Instance.GetAccelerometer()!=0)
						{
							linearVector.x=torqueAcceleration*InputManager.Instance.GetAccelerometer();
						}
						else
						if(InputManager.Instance.GetLeftPressed())
						{
							linearVector.x+=torqueAcceleration;
						}
						else
						if(InputManager.Instance.GetRightPressed())
						{
							linearVector.x-=torqueAcceleration;
						}
						

						
						//clamper
						if(linearVector.x>0)
						{
							if(transform.position.x>limit)
							{
								linearVector.x=0;
							}
						}
						
						if(linearVector.x<0)
						{
							if(transform.position.x<-limit)
							{
								linearVector.x=0;
							}
						}


						//rotator
						transform.localRotation=Quaternion.Euler(0,0,torqueAcceleration!=0 ? -maxrotor*(linearVector.x/torqueAcceleration):0);

					
						linearVector.x*=Time.deltaTime;
							
							
						if (controller.isGrounded==true){
							linearVector.y=0;
						}
					// linearVector is rebuilt from zero each frame, so the downward step is one
					// gravity*deltaTime per frame.
					linearVector.y+=Physics.gravity.y*Time.deltaTime;
							controller.Move(linearVector);
			
//turbo
					PlayCarSound();
			// SKID mode matches neither branch, so the sound and particle settings of the previous
			// mode are left as they were.
			if(LevelManager.Instance.levelmode==LevelManager.LevelMode.NORMAL)
				{
					foreach(ParticleSystem ps in systems)
					{
						ps.enableEmission=false;
					}
					
					if(engineSource)
					{
						engineSource.pitch=0.825f;
					}
				if(engineSource)
					{
				engineSource.volume=0.52f;
					}
				}
			else
				if(LevelManager.Instance.levelmode==LevelManager.LevelMode.TURBO)
					{
						foreach(ParticleSystem ps in systems)
						{
							ps.enableEmission=true;
						}
						
						if(engineSource)
						{
							engineSource.pitch=1.15f;
						}
					if(engineSource)
						{
							engineSource.volume=0.64f;
						}
					}
			
//rotor
						wheelSpeed=new Vector3(wheelDirection==WheelRotator.X ? wheelAcceleration*100*Time.deltaTime:0,
					                       wheelDirection==WheelRotator.Y ? wheelAcceleration*100*Time.deltaTime:0,
					                       wheelDirection==WheelRotator.Z ? wheelAcceleration*100*Time.deltaTime:0);
					// wheelSpeed turns about the one chosen local axis at wheelAcceleration*100
					// degrees per second; the default 10 gives 1000 degrees per second.
					foreach(GameObject W in F_Wheels)
					{
						// Empty slots in F_Wheels are skipped.
						if(W)
						{
							W.transform.Rotate(wheelSpeed,Space.Self);
						}
					}

		}
		else
			if(LevelManager.Instance.levelstate==LevelManager.LevelStates.PAUSE)
			{
				StopCarSound();
			}
		else
			if(LevelManager.Instance.levelstate==LevelManager.LevelStates.GAMEOVER)
			{
				StopCarSound();
				Deactivate();
			}
			
			
			
			
	}


	/// <summary>
	/// The wreck is spawned 0.3 above the car and pushed away from the side that was hit. A hit
	/// from the +x side gives x velocity -15, and every case gets forward 25 and a spin of 20 about
	/// x.
	/// </summary>
	public void ApplyDamage(Vector3 position)
	{
		RagDestruction RD=((GameObject)Instantiate(RagCar,transform.position+new Vector3(0,0.3f,0),transform.rotation)).GetComponent<RagDestruction>();
		if(position.x>transform.position.x)
		{
			RD.SetVelocity(new Vector3(-15,0,25),new Vector3(20,0,0));
		}
		else
		{
			RD.SetVelocity(new Vector3(15,0,25),new Vector3(20,0,0));
		}
		StartCoroutine(LevelManager.Instance.CallGameEnd());
		Deactivate();
	}


	public void AddCoin(Vector3 position)
	{
		LevelManager.Instance.coin_count+=25;
		((GameObject)Instantiate(warner_yellow,position,Quaternion.identity)).GetComponent<Warner>().valured="+25p";
	}

	public void AddSack(Vector3 position)
	{
		LevelManager.Instance.coin_count+=100;
		((GameObject)Instantiate(warner_yellow,position,Quaternion.identity)).GetComponent<Warner>().valured="+100p";
	}




	public void PlayCarSound()
	{
		// Update calls this every GAME frame, so the isPlaying check keeps the clip from
		// restarting. With effects off it never starts.
		if(Preferences.Instance.fxEnabled)
		{
			if(engineSource && !engineSource.isPlaying)
			{
				engineSource.Play();
			}
		}
	}

	public void StopCarSound()
	{
		if(engineSource)
		{
			engineSource.Stop();
		}
	}



	public void Activate()
	{
		transform.position=new Vector3(0,-2,-5);
	}
	/// <summary>
	/// The car is moved out of view to x=100 instead of being disabled; Activate brings it back to
	/// (0,-2,-5).
	/// </summary>
	public void Deactivate(){
		transform.position=new Vector3(100,0,0);
	}


}
