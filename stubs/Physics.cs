// Stand-in for Unity 4's physics: box colliders, the character controller, rigidbodies under gravity and trigger messages.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public class Collider : Component {
		public bool isTrigger;
		public Vector3 center;

		internal virtual Vector3 Size(){
			return Vector3.zero;
		}

		internal Vector3 Mid(){
			return transform.position + center;
		}
	}

	public class BoxCollider : Collider {
		public Vector3 size = Vector3.one;

		internal override Vector3 Size(){
			return size;
		}
	}

	public class CharacterController : Collider {
		public float radius = 0.5f;
		public float height = 2;
		public bool isGrounded;

		internal override Vector3 Size(){
			return new Vector3(2 * radius, height, 2 * radius);
		}

		/// <summary>
		/// Only downward motion stops, on tops of solid colliders; sideways and upward moves pass
		/// through anything, unlike Unity's controller.
		/// </summary>
		public void Move(Vector3 motion){
			isGrounded = Physics.Move(this, motion);
		}
	}

	public class Rigidbody : Component {
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public bool freezeRotation;
	}

	public static class Physics {
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		internal static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		static List<T> All<T>() where T : Component {
			List<T> l = new List<T>();
			foreach(GameObject g in Engine.live){
				foreach(Component c in g.parts){
					if(c is T) l.Add((T)c);
				}
			}
			return l;
		}

		static bool Touch(Vector3 ca, Vector3 sa, Collider b){
			Vector3 d = ca - b.Mid(), s = (sa + b.Size()) * 0.5f;
			return Math.Abs(d.x) < s.x && Math.Abs(d.y) < s.y && Math.Abs(d.z) < s.z;
		}

		// moves c; moving down onto a solid collider of another object stops on its top (true)
		internal static bool Move(Collider c, Vector3 motion){
			Vector3 to = c.Mid() + motion;
			float low = c.Mid().y - c.Size().y / 2, floor = float.MinValue;
			if(motion.y < 0){
				foreach(Collider o in All<Collider>()){
					float top = o.Mid().y + o.Size().y / 2;
					if(!o.isTrigger && o.gameObject != c.gameObject && low >= top - 0.01f && low + motion.y < top && top > floor
						&& Touch(new Vector3(to.x, o.Mid().y, to.z), c.Size(), o)){
						floor = top;
					}
				}
			}
			if(floor > float.MinValue) motion.y = floor - low;
			c.transform.position += motion;
			return floor > float.MinValue;
		}

		internal static void Step(){
			foreach(Rigidbody r in All<Rigidbody>()){
				r.velocity += gravity * Time.deltaTime;
				// Rigidbodies only fall here; angularVelocity and freezeRotation are never read,
				// and landing zeroes vertical speed.
				if(Move(r.GetComponent<Collider>(), r.velocity * Time.deltaTime)) r.velocity.y = 0;
			}
			List<Collider> cs = All<Collider>();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			List<(Collider, Collider)> enter = new List<(Collider, Collider)>();
			for(int i = 0; i < cs.Count; i++){
				for(int j = i + 1; j < cs.Count; j++){
					Collider a = cs[i], b = cs[j];
					if(a.isTrigger != b.isTrigger && a.gameObject != b.gameObject && Touch(a.Mid(), a.Size(), b)){
						now.Add((a, b));
						if(!touching.Contains((a, b))) enter.Add((a, b));
					}
				}
			}
			touching = now;
			// Only OnTriggerEnter is sent, never Stay or Exit as in Unity.
			foreach((Collider a, Collider b) in enter){
				foreach(MonoBehaviour s in Engine.Scripts(new GameObject[]{ a.gameObject })) Engine.Send(s, "OnTriggerEnter", b);
				foreach(MonoBehaviour s in Engine.Scripts(new GameObject[]{ b.gameObject })) Engine.Send(s, "OnTriggerEnter", a);
			}
		}
	}
}
