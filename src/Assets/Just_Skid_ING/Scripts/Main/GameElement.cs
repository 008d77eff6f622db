/*
 * Base for pooled moving objects; the virtual hooks do nothing until a subclass overrides them.
 */
using UnityEngine;

public class GameElement : MonoBehaviour {
	
	protected Vector3 gamepool = new Vector3(-120,0,0);
	public bool isActive = false;
	
	public virtual void Activate(Vector3 position){

		
	}
	
	
	public virtual void SetSpeed(float speed){

		
	}

	
	public virtual void Deactivate(){

		
	}

	public virtual void CallDestroy(){
		
		
	}
	
}
