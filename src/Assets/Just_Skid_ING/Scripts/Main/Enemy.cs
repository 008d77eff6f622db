/*
 * Moves an enemy down the track while the level is in GAME and the enemy is active. Each frame it
 * moves it by -z at the set speed plus a gravity step through its CharacterController, and spins
 * its wheels unless the level mode is SKID. Once it passes LevelManager.disablerPoint, or the game
 * is over, it deactivates and is parked at x = -100. Activate restores the wheel speed captured in
 * Start.
 */
using UnityEngine;

public class Enemy : GameElement {
	
	public enum WheelRotator {
		X, Y , Z
	}
	
	public GameObject[] F_Wheels = new GameObject[2];	
    public CharacterController controller;
	
	private float speedAcceleration;
	private Vector3 linearVector;
	
	public WheelRotator wheelDirection = WheelRotator.X;
	public float wheelAcceleration = 10;
	private Vector3 wheelSpeed;	

	private float wheelAccelerationpreserver;
	
	void Start(){		
		// Saves the Inspector value so that each Activate can restore wheelAcceleration.
		wheelAccelerationpreserver = wheelAcceleration;
		Deactivate();
	}

	// Update is called every frame, if the MonoBehaviour is enabled.
	void Update () {
	    
		if(LevelManager.Instance.levelstate == LevelManager.LevelStates.GAME && isActive){
			
			if(transform.position.z < LevelManager.disablerPoint){
				Deactivate();
				transform.position = new Vector3(-100,0,0);
			}
			else{
				linearVector = Vector3.zero;
				// Speed is in units per second: at speed 20 and a 0.02 s frame, the enemy moves
				// 0.4 units toward -z.
				linearVector.z -= speedAcceleration*Time.deltaTime;
			    // Gravity is applied as a per-frame displacement, not an accumulated velocity, so
			    // the fall rate stays constant.
			    linearVector.y += Physics.gravity.y * Time.deltaTime;
				controller.Move (linearVector);
				
				if(LevelManager.Instance.levelmode != LevelManager.LevelMode.SKID){
					// Only the chosen axis gets a rotation: wheelAcceleration 10 at 0.02 s gives
					// 20 degrees per frame.
					wheelSpeed = new Vector3(wheelDirection == WheelRotator.X? wheelAcceleration*100*Time.deltaTime:0,
											 wheelDirection == WheelRotator.Y? wheelAcceleration*100*Time.deltaTime:0,
											 wheelDirection == WheelRotator.Z? wheelAcceleration*100*Time.deltaTime:0);
					
					foreach(GameObject wheel in F_Wheels){
						// Empty wheel slots are skipped.
						if(wheel){
							wheel.transform.Rotate(wheelSpeed,Space.Self);
						}
					}
				}
				
			}
		}
		else if(LevelManager.Instance.levelstate == LevelManager.LevelStates.GAMEOVER){
			Deactivate();
		}		
	}
	
	public override void SetSpeed(float speed){
		speedAcceleration = speed;
	}
	
	public override void Activate(Vector3 position){
		wheelAcceleration = wheelAccelerationpreserver;
		transform.position = position;
		isActive = true;
	}
	
	public override void Deactivate(){
		isActive = false;
		transform.position = new Vector3(-100,0,0);
	}
	
	public override void CallDestroy(){
		Deactivate();
	}	
}
