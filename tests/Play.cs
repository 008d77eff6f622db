using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the program afresh on the start's scene and plays it with the start's commands.
static class Play {
	public static StringWriter Out;

	public static void New(bool keepPrefs = false, int width = 960, int height = 640){
		// One fixed prefs file is shared by every test. It is deleted unless keepPrefs is set, so
		// a run starts from default preferences, or from the last start's preferences when kept.
		PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "JustSkid.Tests.prefs");
		if(!keepPrefs) File.Delete(PlayerPrefs.path);
		Engine.Reset();
		MasterCenter_IOS.Init = false;
		// A fixed seed makes traffic and pickups come the same way in every run.
		UnityEngine.Random.seed = 1;
		Screen.width = width;
		Screen.height = height;
		Out = new StringWriter();
		Console.SetOut(Out);
		Scene.Build();
		// One frame is played so the menu is drawn before Drawn or Click looks for its art.
		Do("frames 1");
	}

	public static void Do(string command){
		Scene.Command(command);
	}

	public static GUI.Shown Drawn(string art){
		// This gives null when the art was not drawn on the last frame.
		return GUI.drawn.Find(s => s.art == art);
	}

	// clicks the middle of a drawn rect, then shows the next frame
	public static void Click(string art){
		Rect r = Drawn(art).rect;
		// Invariant culture keeps a point as the decimal separator, which the command parser
		// reads.
		Do(string.Format(CultureInfo.InvariantCulture, "click {0} {1}", r.x + r.width / 2, r.y + r.height / 2));
		Do("frames 1");
	}

	public static List<T> Live<T>() where T : Component {
		List<T> l = new List<T>();
		foreach(GameObject g in Engine.live){
			if(g.GetComponent<T>()) l.Add(g.GetComponent<T>());
		}
		return l;
	}

	public static int Said(string text){
		// Pieces minus one is the number of times the text was printed: "a x a" split on "a" gives
		// 3 pieces, so 2.
		return Out.ToString().Split(text).Length - 1;
	}

	public static Vector3 Car{ get{ return Player.Instance.transform.position; } }

	// a coin ahead of the car in the middle lane: every third add-on position brings one
	public static void CoinAhead(){
		for(int i = 0; i < 3; i++) LevelManager.Instance.CallAddOn(new Vector3(0, 0, 30));
	}

	// from the menu: a run in the middle lane, a coin picked up, then a car hit (frames until the wreck)
	public static int Crash(){
		Click("MainMenu_Start");
		CoinAhead();
		int n = 0;
		while(Live<RagDestruction>().Count == 0 && n++ < 2000) Do("frames 1");
		return n;
	}
}
