/*
 * Shows a floating text label at this object's on-screen position, with a font scaled to the
 * screen. It destroys itself after Timed seconds of gameplay, or at once when the level is not in
 * GAME.
 */
using UnityEngine;

public class Warner : GUIManager {
	
	public GUIText warner = null;
	private Vector3 screen;
	
	public string valured = "+000";
	public float fontSize;

	public float Timed = 0.25f;
	// Use this for initialization
	void Start () {
		
		try{
		screen = Camera.main.WorldToScreenPoint(transform.position);
		}catch{
			Destroy(gameObject);
		}
		CalculeFont(ref warner,fontSize);
		warner.text = valured;
		// Divides by the screen size to give viewport coordinates from 0 to 1, which is where
		// GUIText objects are placed.
		transform.localPosition = new Vector3(screen.x/Screen.width,screen.y/Screen.height,2.0f);		
		
	}
	
	// Update is called once per frame
	void Update () {
		
		if(LevelManager.Instance.levelstate == LevelManager.LevelStates.GAME){
			Timed -= Time.deltaTime;
			if(Timed <= 0){
				Destroy(gameObject);
			}
		}else {
			Destroy(gameObject);
		}
			
	}
}
