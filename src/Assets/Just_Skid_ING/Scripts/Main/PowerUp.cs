/*
 * Moves a power-up down the track the same way Enemy does, with a -z speed step plus a gravity
 * step, while the level is in GAME and the power-up is active. Particle emission and the trail are
 * switched on every active frame. They are switched off, and the object is parked at gamepool,
 * once it passes disablerPoint, at game over, or on CallDestroy.
 */
using UnityEngine;

public class PowerUp : GameElement {
	
	public CharacterController controller;
	public float speedAcceleration;
	private Vector3 linearVector;
		
	public ParticleSystem system = null;
	public TrailRenderer trail = null;
	
	void Start(){		
		Deactivate();
	}

	// Update is called every frame, if the MonoBehaviour is enabled.
	void Update () {
	
		if(LevelManager.Instance.levelstate == LevelManager.LevelStates.GAME){
			if(isActive)	{
				// Set on every active frame, so effects come back on without a separate call after
				// Activate.
				if(system) system.enableEmission = true;
				if(trail) trail.enabled = true;
				
				if(transform.position.z < LevelManager.disablerPoint){
					Deactivate();
				}
				else{
					linearVector = Vector3.zero;
					linearVector.z -= speedAcceleration*Time.deltaTime;
			        linearVector.y += Physics.gravity.y * Time.deltaTime;
					controller.Move (linearVector);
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
		transform.position = position;
		isActive = true;
	}
	
	public override void Deactivate(){
		isActive = false;
		if(system) system.enableEmission = false;
		if(trail) trail.enabled = false;
		// Moves the object to the inherited parking spot at (-120,0,0), away from play.
		transform.position = gamepool;
	}
	

	public override void CallDestroy(){
		
		Deactivate();

	}

}
