// Stand-in for Unity 4's input, screen, application, debug log and PlayerPrefs. The host presses and releases keys,
// clicks, tilts and moves the mouse; PlayerPrefs are kept in a file so they last from one run to the next.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {

	public enum KeyCode { Return, A, D, RightArrow, LeftArrow }

	public enum TouchPhase { Began }

	public struct Touch {
		public TouchPhase phase;
		public Vector2 position;
	}

	public static class Input {
		static HashSet<KeyCode> down, up, pressed, released;
		static bool click, clicked;
		public static Vector3 acceleration;
		public static Vector3 mousePosition;
		public static Vector2 mouse;

		static Input(){
			Reset();
		}

		internal static void Reset(){
			down = new HashSet<KeyCode>();
			up = new HashSet<KeyCode>();
			pressed = new HashSet<KeyCode>();
			released = new HashSet<KeyCode>();
			click = clicked = false;
			acceleration = mousePosition = Vector3.zero;
			mouse = new Vector2();
		}

		// the host: what it does shows in the next frame
		public static void Press(KeyCode key){
			pressed.Add(key);
		}

		public static void Release(KeyCode key){
			released.Add(key);
		}

		public static void Click(float x, float y){
			mousePosition = new Vector3(x, Screen.height - y, 0);
			clicked = true;
		}

		internal static void Next(){
			down = pressed;
			up = released;
			pressed = new HashSet<KeyCode>();
			released = new HashSet<KeyCode>();
			click = clicked;
			clicked = false;
		}

		internal static bool Clicked(Rect r){
			float y = Screen.height - mousePosition.y;
			return click && mousePosition.x >= r.xMin && mousePosition.x < r.xMax && y >= r.yMin && y < r.yMax;
		}

		public static int touchCount{ get{ return 0; } }
		public static Touch[] touches{ get{ return new Touch[0]; } }

		public static bool GetKeyDown(KeyCode key){
			return down.Contains(key);
		}

		public static bool GetKeyUp(KeyCode key){
			return up.Contains(key);
		}

		public static bool GetMouseButtonDown(int button){
			return button == 0 && click;
		}

		/// <summary>
		/// Names other than Mouse X and Mouse Y give 0 here, where Unity reads axes set up in its
		/// Input Manager.
		/// </summary>
		public static float GetAxis(string axisName){
			return axisName == "Mouse X" ? mouse.x : axisName == "Mouse Y" ? mouse.y : 0;
		}
	}

	public static class Screen {
		public static int width = 960;
		public static int height = 640;
	}

	public enum RuntimePlatform { OSXEditor, WindowsEditor, IPhonePlayer, Android }

	public static class Application {
		public static RuntimePlatform platform = RuntimePlatform.Android;

		/// <summary>
		/// Only prints the address, where Unity opens it in a browser.
		/// </summary>
		public static void OpenURL(string url){
			Console.WriteLine("OpenURL " + url);
		}
	}

	public static class Debug {
		public static void Log(object message){
			Console.WriteLine(message);
		}

		public static void LogWarning(object message){
			Console.WriteLine(message);
		}

		public static void LogError(object message){
			Console.WriteLine(message);
		}
	}

	public static class PlayerPrefs {
		public static string path = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");

		static Dictionary<string, int> Read(){
			Dictionary<string, int> d = new Dictionary<string, int>();
			if(File.Exists(path)){
				foreach(string l in File.ReadAllLines(path)){
					string[] kv = l.Split('=');
					d[kv[0]] = int.Parse(kv[1]);
				}
			}
			return d;
		}

		public static bool HasKey(string key){
			return Read().ContainsKey(key);
		}

		public static int GetInt(string key){
			int v;
			Read().TryGetValue(key, out v);
			return v;
		}

		/// <summary>
		/// Writes the file at once, whereas Unity keeps changes in memory until PlayerPrefs.Save or
		/// quit.
		/// </summary>
		public static void SetInt(string key, int value){
			Dictionary<string, int> d = Read();
			d[key] = value;
			List<string> l = new List<string>();
			foreach(KeyValuePair<string, int> kv in d) l.Add(kv.Key + "=" + kv.Value);
			File.WriteAllLines(path, l);
		}
	}
}
