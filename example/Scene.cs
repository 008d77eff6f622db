// The start: what Unity's scene file and player would supply for Just Skid. It builds the scene's objects and
// prefabs, loads them in the engine stand-in and runs frames from typed commands (see README).
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Build attaches the game's scripts and colliders to new GameObjects, wires their fields and hands
/// eight of them to Engine.Load; Main then passes each line of standard input to Command.
/// </summary>
public static class Scene {

	// GUIManager_Main's definers on the 960x640 design: name, x, y, art width, art height, font size
	static readonly string[] layout = {
		"MainMenu_Background 0 0 960 640 0", "MainMenu_Start 380 200 200 80 0", "MainMenu_Settings 380 300 200 80 0",
		"MainMenu_More 380 400 200 80 0", "MainMenu_GameCenter 380 500 200 80 0",
		"Settings_Background 0 0 960 640 0", "Settings_MusicON 380 160 200 80 0", "Settings_MusicOFF 380 160 200 80 0",
		"Settings_Tutorial 380 260 200 80 0", "Settings_Rate 380 360 200 80 0", "Settings_Back 380 460 200 80 0",
		"Tutorial_Background 0 0 960 640 0", "Tutorial_Back 20 540 120 80 0",
		"Game_Score 20 20 200 60 0", "Game_TXScore 40 30 160 40 32", "Game_PauseButton 860 20 80 80 0",
		"Pause_Background 0 0 960 640 0", "Pause_Play 380 200 200 80 0", "Pause_Menu 380 300 200 80 0", "Pause_More 380 400 200 80 0",
		"GameOver_Background 0 0 960 640 0", "GameOver_YouScoreTX 280 250 400 60 40", "GameOver_toScore 380 400 200 80 0",
		"Score_Background 0 0 960 640 0", "Score_Score1 380 180 200 60 40", "Score_Score2 380 260 200 60 40",
		"Score_Score3 380 340 200 60 40", "Score_toMenu 380 460 200 80 0"
	};

	static T Add<T>(string name) where T : Component, new(){
		return new GameObject(name).AddComponent<T>();
	}

	static T Child<T>(GameObject parent, string name) where T : Component, new(){
		T c = Add<T>(name);
		c.transform.parent = parent.transform;
		return c;
	}

	/// <summary>
	/// The stub CharacterController spans 2 × radius by height by 2 × radius, so radius 0.8 gives a
	/// 1.6 × 1 × 1.6 box.
	/// </summary>
	static CharacterController Body(GameObject g, float radius){
		CharacterController c = g.AddComponent<CharacterController>();
		c.radius = radius;
		c.height = 1;
		return c;
	}

	static BoxCollider Box(GameObject g, Vector3 size, bool trigger){
		BoxCollider b = g.AddComponent<BoxCollider>();
		b.size = size;
		b.isTrigger = trigger;
		return b;
	}

	/// <summary>
	/// The body is solid while the tag sits on the child's trigger box, so trigger contacts with a
	/// pickup come from an object tagged Coin or Sack, not from the Untagged parent.
	/// </summary>
	static PowerUp Pickup(string name, string tag){
		PowerUp p = Add<PowerUp>(name);
		p.controller = Body(p.gameObject, 0.5f);
		GameObject t = Child<Transform>(p.gameObject, name + "Trigger").gameObject;
		t.tag = tag;
		Box(t, new Vector3(1, 1, 2), true);
		return p;
	}

	static CallArray Pattern(LevelManager.LevelSpawnPointer[] enemies, params LevelManager.LevelSpawnPointer[] addcalls){
		CallArray c = new CallArray();
		c.enemy_position = enemies;
		c.addcall_position = addcalls;
		return c;
	}

	/// <summary>
	/// Engine.Load at the end receives eight objects; the warner, ragdoll car, player, enemy, road
	/// and pickups built in between reach the game only as field values on those objects and on the
	/// player.
	/// </summary>
	public static void Build(){
		MasterCenter_IOS master = Add<MasterCenter_IOS>("MasterCenter_IOS");
		Preferences prefs = Add<Preferences>("Preferences");
		SoundManager sound = Add<SoundManager>("SoundManager");
		sound.Menu = Child<AudioSource>(sound.gameObject, "MenuMusic");
		sound.Level = Child<AudioSource>(sound.gameObject, "LevelMusic");
		InputManager input = Add<InputManager>("InputManager");

		GUIManager_Main gui = Add<GUIManager_Main>("GUIManager_Main");
		// Each entry reads name, x, y, width, height, font size: "Game_TXScore 40 30 160 40 32"
		// gives position (40, 30), a 160 × 40 texture named Game_TXScore and font size 32, stored
		// in the public field Game_TXScore.
		foreach(string l in layout){
			string[] w = l.Split(' ');
			GUIDefiner d = new GUIDefiner();
			d.IPAD.Position = new Vector2(int.Parse(w[1]), int.Parse(w[2]));
			d.IPAD.GS.normal.background = new Texture2D(int.Parse(w[3]), int.Parse(w[4]));
			d.IPAD.GS.normal.background.name = w[0];
			d.IPAD.FONTSIZE = int.Parse(w[5]);
			// A name with no public field of that name makes GetField return null and SetValue
			// throw, ending Build.
			typeof(GUIManager_Main).GetField(w[0]).SetValue(gui, d);
		}

		// prefabs
		Warner warner = Add<Warner>("Warner");
		warner.warner = warner.gameObject.AddComponent<GUIText>();
		warner.fontSize = 40;

		RagDestruction rag = Add<RagDestruction>("RagCar");
		// Physics.Step moves each Rigidbody through the first Collider on its object, so this
		// solid box is what the car falls and lands with.
		rag.gameObject.AddComponent<Rigidbody>();
		Box(rag.gameObject, new Vector3(2, 1, 4), false);

		Player player = Add<Player>("Player");
		player.controller = Body(player.gameObject, 0.8f);
		// Stub trigger messages pass only between a trigger and a solid collider of different
		// objects, so this box meets the enemy's solid body and the solid controller meets the
		// pickups' trigger boxes.
		Box(player.gameObject, new Vector3(1.6f, 1, 4), true);
		player.gameObject.AddComponent<PlayerHitScanner>().player = player;
		player.engineSource = player.gameObject.AddComponent<AudioSource>();
		player.systems = new ParticleSystem[0];
		player.warner_yellow = warner.gameObject;
		player.RagCar = rag.gameObject;

		Enemy enemy = Add<Enemy>("Enemy");
		enemy.gameObject.tag = "Enemy";
		enemy.controller = Body(enemy.gameObject, 0.8f);

		RoadElement road = Add<RoadElement>("Road");
		road.mesh = road.gameObject.AddComponent<MeshRenderer>();
		road.road_space_constant = 100;
		Box(road.gameObject, new Vector3(12, 3.4f, 100), false);

		LevelManager level = Add<LevelManager>("LevelManager");
		level.player = player.gameObject;
		level.enemys = new GameObject[]{ enemy.gameObject };
		level.add_coin = Pickup("Coin", "Coin").gameObject;
		level.add_sack = Pickup("Sack", "Sack").gameObject;
		level.pointer_left = -3;
		level.pointer_mid = 0;
		level.pointer_right = 3;
		LevelManager.LevelSpawnPointer L = LevelManager.LevelSpawnPointer.LEFT, M = LevelManager.LevelSpawnPointer.MID, R = LevelManager.LevelSpawnPointer.RIGHT;
		// Each of the four patterns uses every lane once, split between enemies and the other
		// positions: the first puts enemies at LEFT and RIGHT and leaves MID as its single addcall
		// position.
		level.callArray = new CallArray[]{
			Pattern(new[]{ L, R }, M),
			Pattern(new[]{ M }, L, R),
			Pattern(new[]{ L, M }, R),
			Pattern(new[]{ R }, L, M)
		};

		RoadController roads = Add<RoadController>("RoadController");
		roads.RoadArray = new GameObject[]{ road.gameObject };

		MouseLook look = Add<MouseLook>("Main Camera");
		look.gameObject.AddComponent<Camera>();
		look.gameObject.tag = "MainCamera";
		look.transform.position = new Vector3(0, 2, -15);

		Engine.Load(master.gameObject, prefs.gameObject, sound.gameObject, input.gameObject, gui.gameObject,
			level.gameObject, roads.gameObject, look.gameObject);
	}

	/// <summary>
	/// Invariant culture reads "0.5" as a half whatever the machine's locale.
	/// </summary>
	static float F(string s){
		return float.Parse(s, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Words are split on runs of spaces, so a blank line does nothing; a missing argument or an
	/// unknown key name throws, and Main prints the message and reads on.
	/// </summary>
	public static void Command(string line){
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if(w.Length == 0) return;
		switch(w[0]){
			case "frames":
				for(int i = int.Parse(w[1]); i > 0; i--) Engine.Frame();
				break;
			case "press":
				Input.Press(Enum.Parse<KeyCode>(w[1]));
				break;
			case "release":
				Input.Release(Enum.Parse<KeyCode>(w[1]));
				break;
			case "click":
				Input.Click(F(w[1]), F(w[2]));
				// Host input shows only in the next frame, so a click runs one at once; press and
				// release wait for a frames command.
				Engine.Frame();
				break;
			case "tilt":
				Input.acceleration = new Vector3(F(w[1]), 0, 0);
				break;
			case "mouse":
				Input.mouse = new Vector2(F(w[1]), F(w[2]));
				// GetAxis sees the movement for this one frame only, then it is zeroed.
				Engine.Frame();
				Input.mouse = new Vector2();
				break;
			case "background":
				Engine.Broadcast("OnApplicationPause", true);
				break;
			case "look":
				Look();
				break;
			default:
				Console.WriteLine("unknown command: " + w[0]);
				break;
		}
	}

	static void Look(){
		foreach(GUI.Shown s in GUI.drawn){
			Console.WriteLine(s.what + " " + s.art + " " + s.rect + (s.text == null ? "" : " \"" + s.text + "\""));
		}
		foreach(GameObject g in Engine.live){
			GUIText t = g.GetComponent<GUIText>();
			// GUIText positions are screen fractions plus a pixel offset, printed in pixels from
			// the top left: at 960 × 640, position (0.5, 0.5) with offset (10, 20) prints (490.0,
			// 300.0).
			if(t) Console.WriteLine("GUIText \"" + t.text + "\" at " + new Vector2(t.transform.position.x * Screen.width + t.pixelOffset.x,
				Screen.height - t.transform.position.y * Screen.height - t.pixelOffset.y));
			AudioSource a = g.GetComponent<AudioSource>();
			if(a && a.isPlaying) Console.WriteLine("Sound " + g.name + " at " + a.time.ToString(CultureInfo.InvariantCulture) + " s");
		}
		foreach(GameObject g in Engine.live){
			if(!g.transform.parent) Console.WriteLine(g.name + " " + g.transform.position + " " + g.transform.localEulerAngles);
		}
	}

	static void Main(string[] args){
		// Options come in flag-value pairs; a flag given as the last argument has no value and is
		// ignored, and both sizes are set before Build runs.
		for(int i = 0; i + 1 < args.Length; i++){
			if(args[i] == "-screen-width") Screen.width = int.Parse(args[i + 1]);
			if(args[i] == "-screen-height") Screen.height = int.Parse(args[i + 1]);
		}
		Build();
		string line;
		// Reading stops at end of input; each command runs inside try so one bad line prints its
		// exception message and the loop goes on.
		while((line = Console.ReadLine()) != null){
			try{
				Command(line);
			}catch(Exception e){
				Console.WriteLine(e.Message);
			}
		}
	}
}
