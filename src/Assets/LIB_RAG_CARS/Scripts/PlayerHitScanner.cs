/*
 * Trigger relay for the player car: an Enemy tag calls Player.ApplyDamage, Coin and Sack tags
 * award points and tell the parent GameElement to destroy itself, and other tags are ignored.
 */
using UnityEngine;

public class PlayerHitScanner : MonoBehaviour {

	public Player player;
	void OnTriggerEnter(Collider collider)
	{
		if(collider.gameObject.tag=="Enemy")
		{
			player.ApplyDamage(collider.transform.position);
		}
		else
		if(collider.gameObject.tag=="Coin")
		{
			player.AddCoin(collider.transform.position);
			collider.transform.parent.GetComponent<GameElement>().CallDestroy();
		}
		else
		if(collider.gameObject.tag=="Sack")
		{
			player.AddSack(collider.transform.position);
			collider.transform.parent.GetComponent<GameElement>().CallDestroy();
		}
	}
}
