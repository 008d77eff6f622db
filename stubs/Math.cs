// Stand-in for Unity 4's UnityEngine value types and helpers: vectors, rotations, rects, Mathf, Random and Time.
using System;

namespace UnityEngine {

	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y){
			this.x = x;
			this.y = y;
		}

		public override string ToString(){
			return "(" + x.ToString("F1") + ", " + y.ToString("F1") + ")";
		}
	}

	public struct Vector3 {
		public float x, y, z;
		public static readonly Vector3 zero = new Vector3(0, 0, 0);
		public static readonly Vector3 one = new Vector3(1, 1, 1);

		public Vector3(float x, float y, float z){
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b){ return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b){ return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d){ return new Vector3(a.x * d, a.y * d, a.z * d); }

		public override string ToString(){
			return "(" + x.ToString("F1") + ", " + y.ToString("F1") + ", " + z.ToString("F1") + ")";
		}
	}

	// kept as Euler angles
	public struct Quaternion {
		public Vector3 eulerAngles;
		public static readonly Quaternion identity = new Quaternion();

		public static Quaternion Euler(float x, float y, float z){
			return Euler(new Vector3(x, y, z));
		}

		public static Quaternion Euler(Vector3 euler){
			Quaternion q = new Quaternion();
			q.eulerAngles = euler;
			return q;
		}
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height){
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public float xMin{ get{ return x; } }
		public float xMax{ get{ return x + width; } }
		public float yMin{ get{ return y; } }
		public float yMax{ get{ return y + height; } }

		public override string ToString(){
			return "(" + x + ", " + y + ", " + width + ", " + height + ")";
		}
	}

	public static class Mathf {
		public static float Log(float f, float p){
			return (float)Math.Log(f, p);
		}

		public static float Clamp(float value, float min, float max){
			return value < min ? min : value > max ? max : value;
		}
	}

	public static class Random {
		static System.Random r = new System.Random();

		/// <summary>
		/// Write-only here, and setting it reseeds a System.Random, so a seed does not give Unity's
		/// sequence.
		/// </summary>
		public static int seed{ set{ r = new System.Random(value); } }

		public static int Range(int min, int max){
			return r.Next(min, max);
		}
	}

	public static class Time {
		public static float timeScale = 1;
		/// <summary>
		/// Fixed at timeScale / 60, one sixtieth of a second per frame at scale 1, where Unity
		/// measures the last frame.
		/// </summary>
		public static float deltaTime{ get{ return timeScale / 60f; } }
	}
}
