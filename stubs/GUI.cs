// Stand-in for Unity 4's immediate GUI, GUIText, camera, sound and renderers. GUI records what is drawn each frame
// (rect, the style's background art, text) so the host can show it; a button is hit by the frame's click.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public class Texture2D : Object {
		public int width, height;

		public Texture2D(int width, int height){
			this.width = width;
			this.height = height;
		}
	}

	public class GUIStyleState {
		public Texture2D background;
	}

	public class GUIStyle {
		public GUIStyleState normal = new GUIStyleState();
		public int fontSize;
	}

	public class GUIContent {
		public static readonly GUIContent none = new GUIContent();
	}

	public static class GUI {
		public class Shown {
			public string what, art, text;
			public Rect rect;
		}
		public static readonly List<Shown> drawn = new List<Shown>();

		static void Draw(string what, Rect position, GUIStyle style, string text){
			Shown s = new Shown();
			s.what = what;
			s.art = style.normal.background ? style.normal.background.name : "";
			s.text = text;
			s.rect = position;
			drawn.Add(s);
		}

		/// <summary>
		/// The content argument is ignored and only the style's background is recorded, unlike
		/// Unity, which draws the content inside the box.
		/// </summary>
		public static void Box(Rect position, GUIContent content, GUIStyle style){
			Draw("Box", position, style, null);
		}

		public static bool Button(Rect position, GUIContent content, GUIStyle style){
			Draw("Button", position, style, null);
			return Input.Clicked(position);
		}

		public static void Label(Rect position, string text, GUIStyle style){
			Draw("Label", position, style, text);
		}
	}

	// drawn at its transform's viewport position
	public class GUIText : Component {
		public string text;
		public int fontSize;
		public Vector2 pixelOffset;
	}

	public class Camera : Component {
		// the first live camera tagged MainCamera
		public static Camera main{
			get{
				foreach(GameObject g in Engine.live){
					if(g.tag == "MainCamera" && g.GetComponent<Camera>()) return g.GetComponent<Camera>();
				}
				return null;
			}
		}

		// a 60 degree field of view, looking down +z
		public Vector3 WorldToScreenPoint(Vector3 position){
			// The camera's rotation is ignored here, unlike Unity, which projects through the
			// camera's rotation.
			Vector3 d = position - transform.position;
			float f = Screen.height / 2 / (float)Math.Tan(Math.PI / 6);
			return new Vector3(Screen.width / 2 + d.x / d.z * f, Screen.height / 2 + d.y / d.z * f, d.z);
		}
	}

	public class AudioSource : Component {
		public float pitch = 1;
		public float volume = 1;
		public bool isPlaying;
		public float time;

		// starts the clip again from its beginning
		public void Play(){
			isPlaying = true;
			time = 0;
		}

		public void Stop(){
			isPlaying = false;
		}
	}

	public class ParticleSystem : Component {
		public bool enableEmission;
	}

	public class Renderer : Component {
		public bool enabled = true;
	}

	public class MeshRenderer : Renderer {
	}

	public class TrailRenderer : Renderer {
	}
}
