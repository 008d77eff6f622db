/*
 * Scales layouts authored for a 960x640 reference screen to the current screen size. Each x and
 * width is divided by bwidth and multiplied by Screen.width, each y and height uses bheight and
 * Screen.height, and font sizes scale with height alone. GUIDefiner holds one layout (IPAD) and
 * draws it with immediate-mode GUI. Calcule must run first, so that GRECT holds screen pixels.
 */
using UnityEngine;
using System;

[System.Serializable]
public class LabelRect {
	
	public Rect rect;
	public int fontsize;
	
}

public class GUIManager : MonoBehaviour {
	
	public float bwidth = 960;
	public float bheight = 640;
	
	protected void Calcule(ref GUIDefiner definer){
	
			CalculeRect(ref definer.IPAD);
		
	}
	
	void CalculeRect(ref GUIS_Version version){
		
			// For example, a Position of (480,320) on a 1920x1080 screen maps to (960,540).
			version.GRECT.x = (version.Position.x/bwidth) * Screen.width;
			version.GRECT.y = (version.Position.y/bheight) * Screen.height;
		// Size comes from the style's background texture, not from the definition, and is 0 when
		// there is no background.
		version.GRECT.width = (version.GS.normal.background?version.GS.normal.background.width/bwidth :0) * Screen.width;
		version.GRECT.height = (version.GS.normal.background?version.GS.normal.background.height/bheight :0) * Screen.height;
		
		// The cast truncates: FONTSIZE 32 at a height of 1080 gives 54.
		version.GS.fontSize = (int)(version.FONTSIZE/bheight * Screen.height);
		
	}
	
	protected void CalculeVector(ref GUIText text,Vector3 vect){
		
		Vector2 newPixelOffset = new Vector2();		
		newPixelOffset.x = (vect.x/bwidth) * Screen.width;
		// The y value is flipped because GUIText offsets count up from the bottom: vect.y 640 maps
		// to 0 and vect.y 0 maps to Screen.height. vect.z carries the font size.
		newPixelOffset.y = ((bheight - vect.y)/bheight) * Screen.height;
		
		text.pixelOffset = newPixelOffset;
		text.fontSize = (int)(vect.z/bheight * Screen.height);
		
	}
	
	protected void CalculeVector(ref GUIStyle style, ref Rect sect, LabelRect label){
		
		sect.x = (label.rect.x/bwidth) * Screen.width;
		sect.y = (label.rect.y/bheight) * Screen.height;
		sect.width = (label.rect.width/bwidth) * Screen.width;
		sect.height = (label.rect.height/bheight) * Screen.height;
		
		style.fontSize = (int)(label.fontsize/bheight * Screen.height);

		
	}
	
	protected void CalculeFont(ref GUIText text,float font){
		
		text.fontSize = (int)(font/bheight * Screen.height);
		
	}
	
	protected void CalculeRect(ref Rect sect, Rect rect){
		
		sect.x = (rect.x/bwidth) * Screen.width;
		sect.y = (rect.y/bheight) * Screen.height;
		sect.width = (rect.width/bwidth) * Screen.width;
		sect.height = (rect.height/bheight) * Screen.height ;
	}
	
}

[System.Serializable]
public class GUIS_Version {
	[HideInInspector]
	public Rect GRECT = new Rect();
	public int FONTSIZE = 0;
	public Vector2 Position = new Vector2();
	public GUIStyle GS = new GUIStyle();
	
}

[System.Serializable]
public class GUIDefiner {
	
	public enum GUIS {
		IPAD,IPHONE3,IPHONE4,IPHONE5,DEFAULT
	}
	
	public GUIS_Version IPAD = new GUIS_Version();
	
	//USE POSITION 2D FOR BASE CALCULATION
	//ALL FONTS AND DPI SCALING IS PROCESSED IN GUIMANAGER
	
	public void DrawTexture(GUIDefiner.GUIS definition){

				// The definition argument is ignored; every draw uses IPAD.
				GUI.Box(IPAD.GRECT,GUIContent.none,IPAD.GS);		
			
	}
	
	
	public bool DrawButton(GUIDefiner.GUIS definition){

				// True only on the GUI event in which a click on this rect completes.
				return GUI.Button(IPAD.GRECT,GUIContent.none,IPAD.GS);			
			
	}
	
	public void DrawText (GUIDefiner.GUIS definition, string text){
	
				GUI.Label(IPAD.GRECT,text,IPAD.GS);

	}
}
