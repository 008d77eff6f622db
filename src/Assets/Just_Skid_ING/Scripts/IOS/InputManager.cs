/*
 * Tracks whether the arrow keys and the A/D keys are held, and answers three other input
 * questions: a Return press, a tap or click inside a screen rectangle, and horizontal tilt. Update
 * keeps four latches, one per key, by watching key-down and key-up transitions. The Get methods
 * read those latches, or query Unity's Input directly. Awake publishes the static instance and
 * turns off both remote-debug flags outside the Windows and macOS editors, so GetAccelerometer
 * then follows only the real platform.
 */
using UnityEngine;

public class InputManager : MonoBehaviour {
	
	/// <summary>
	/// Assigned in Awake with no duplicate check, so Instance returns whichever InputManager woke
	/// last.
	/// </summary>
	private static InputManager instance = null;
	
	public bool remotedebug_android = true;
	public bool remotedebug_iphone = true;
	
	//States of keys
	private bool buttonRightPressed = false;
	private bool buttonLeftPressed = false;
	private bool ALTbuttonRightPressed = false;
	private bool ALTbuttonLeftPressed = false;
	private readonly KeyCode buttonRight = KeyCode.RightArrow;
	private readonly KeyCode buttonLeft = KeyCode.LeftArrow;
	private readonly KeyCode ALTbuttonRight = KeyCode.D;
	private readonly KeyCode ALTbuttonLeft = KeyCode.A;
	
	public static InputManager Instance{
		get{
			return instance;
		}
	}
	
	void Awake(){
		if(Application.platform != RuntimePlatform.WindowsEditor && Application.platform != RuntimePlatform.OSXEditor){
			remotedebug_android = false;
			remotedebug_iphone = false;
		}
		if(remotedebug_iphone && remotedebug_android){
			Debug.LogWarning("RemoteDebug Activated to Two Platforms!");
		}
		instance = this;
		buttonLeftPressed = false;
		buttonRightPressed = false;
	}
	
	void Update(){
		// Each key works as a latch: it is set on the frame GetKeyDown fires and cleared on the
		// frame GetKeyUp fires. Between those frames it stays true with no per-frame polling of
		// the key.
		if(!buttonLeftPressed){
			if(Input.GetKeyDown(buttonLeft)){
				buttonLeftPressed = true;
			}
		}else{
			if(Input.GetKeyUp(buttonLeft)){
				buttonLeftPressed = false;
			}
		}
		
		if(!buttonRightPressed){
			if(Input.GetKeyDown(buttonRight)){
				buttonRightPressed = true;
			}
		}else{
			if(Input.GetKeyUp(buttonRight)){
				buttonRightPressed = false;
			}
		}
		
		if(!ALTbuttonLeftPressed){
			if(Input.GetKeyDown(ALTbuttonLeft)){
				ALTbuttonLeftPressed = true;
			}
		}else{
			if(Input.GetKeyUp(ALTbuttonLeft)){
				ALTbuttonLeftPressed = false;
			}
		}
		
		if(!ALTbuttonRightPressed){
			if(Input.GetKeyDown(ALTbuttonRight)){
				ALTbuttonRightPressed = true;
			}
		}else{
			if(Input.GetKeyUp(ALTbuttonRight)){
				ALTbuttonRightPressed = false;
			}
		}
	}
	
	public bool GetAnyTouch(){

		// True only on the single frame Return goes down; touches and mouse are not consulted.
		return Input.GetKeyDown(KeyCode.Return);

	}

		//NEEDS BASE CALCS
	public bool GetTouchOn(Rect region){
	
			bool result = false;
			// When any touch exists, only touches are tested. The mouse is checked only when there
			// are no touches.
			if(Input.touchCount > 0){
				// The loop stops at the first match, and only touches in the Began phase count, so
				// a held or moving finger never reports.
				for(int i=0;!result && i<Input.touchCount;i++){
					if(Input.touches[i].phase == TouchPhase.Began){
						// The bounds are strict and in screen pixels: for a region at (100,100)
						// sized 50x50, x must be above 100 and below 150, so a touch exactly on an
						// edge misses.
						if(Input.touches[i].position.x > region.xMin && Input.touches[i].position.x < region.xMax
							&& Input.touches[i].position.y > region.yMin && Input.touches[i].position.y < region.yMax){
						result = true;
						}
					}					
				}
			}else{
				if(Input.GetMouseButtonDown(0)){
					if(Input.mousePosition.x > region.xMin && Input.mousePosition.x < region.xMax
							&& Input.mousePosition.y > region.yMin && Input.mousePosition.y < region.yMax){
						result = true;
						}
				}
			}
		return result;
	}
	
	public bool GetRightPressed(){

		return ((buttonLeftPressed || ALTbuttonLeftPressed));
	}
	
	public bool GetLeftPressed(){
		
		return ((buttonRightPressed || ALTbuttonRightPressed));
	}

	public float GetAccelerometer(){
		
		// Both platform branches return the same x tilt; every other platform returns 0.
		if(Application.platform == RuntimePlatform.Android || remotedebug_android){
			return Input.acceleration.x;
		}else
		if(Application.platform == RuntimePlatform.IPhonePlayer || remotedebug_iphone){
			return Input.acceleration.x;
		}
		
		return 0;
	}
	
}
