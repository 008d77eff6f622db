/*
 * Moves a wrecked car spawned by Player.ApplyDamage. Each frame it forces horizontal velocity back
 * to the values given in SetVelocity while gravity changes y. It destroys itself once z falls
 * below LevelManager.disablerPoint during play, or as soon as game over is reached.
 */
using UnityEngine;

public class RagDestruction : MonoBehaviour {
	private Vector3 rforce;
	void Update () {
		
		if(LevelManager.Instance.levelstate==LevelManager.LevelStates.GAME)
		{
			if(transform.position.z<LevelManager.disablerPoint)
			{
				Destroy(gameObject);
				return;
			}
		}
		else
		if(LevelManager.Instance.levelstate==LevelManager.LevelStates.GAMEOVER)
		{
			Destroy(gameObject);
		}
		
		rigidbody.velocity=new Vector3(rforce.x,rigidbody.velocity.y,rforce.z);
	}
	public void SetVelocity(Vector3 staticforce,Vector3 angular)
	{
		rforce=new Vector3(staticforce.x,0,staticforce.z);
		rigidbody.velocity=staticforce;
		rigidbody.angularVelocity=angular;
	}
}
