// Stand-in for Unity 4's UnityEngine objects, components and scripts: only what Just Skid, its start and its tests use.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {

	public class Object {
		internal bool dead;
		public virtual string name { get; set; }

		public static implicit operator bool(Object o){
			return o != null;
		}

		public static bool operator ==(Object a, Object b){
			bool an = (object)a == null || a.dead, bn = (object)b == null || b.dead;
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b){
			return !(a == b);
		}

		internal Object Copy(){
			return (Object)MemberwiseClone();
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation){
			return Engine.Instantiate((GameObject)original, position, rotation);
		}

		/// <summary>
		/// Takes only GameObjects: a component cast fails here, where Unity would remove just that
		/// component.
		/// </summary>
		public static void Destroy(Object obj){
			Engine.doomed.Add((GameObject)obj);
		}

		/// <summary>
		/// Does nothing in this stub; Unity keeps the object through scene loads.
		/// </summary>
		public static void DontDestroyOnLoad(Object target){
		}
	}

	public sealed class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> parts = new List<Component>();

		internal GameObject(){
		}

		public GameObject(string name){
			this.name = name;
			transform = AddComponent<Transform>();
		}

		public T AddComponent<T>() where T : Component, new(){
			T c = new T();
			c.gameObject = this;
			parts.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : Component {
			foreach(Component c in parts){
				if(c is T) return (T)c;
			}
			return null;
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		public Transform transform{ get{ return gameObject.transform; } }
		public Rigidbody rigidbody{ get{ return GetComponent<Rigidbody>(); } }
		public override string name{ get{ return gameObject.name; } set{ gameObject.name = value; } }

		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}
	}

	public class MonoBehaviour : Component {
		internal bool started;

		public void StartCoroutine(IEnumerator routine){
			Engine.Run(routine);
		}

		public static void print(object message){
			Debug.Log(message);
		}
	}

	public enum Space { World, Self }

	public class Transform : Component {
		internal Transform p;
		internal List<Transform> kids = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localEulerAngles;

		public Transform parent{
			get{ return p; }
			set{
				if(p) p.kids.Remove(this);
				p = value;
				if(p) p.kids.Add(this);
			}
		}

		public Vector3 position{
			get{ return p ? p.position + localPosition : localPosition; }
			set{ localPosition = p ? value - p.position : value; }
		}

		public Quaternion localRotation{
			get{ return Quaternion.Euler(localEulerAngles); }
			set{ localEulerAngles = value.eulerAngles; }
		}

		public Quaternion rotation{ get{ return localRotation; } }

		/// <summary>
		/// Adds the angles whatever relativeTo says, where Unity composes the rotation in world or
		/// self space.
		/// </summary>
		public void Rotate(Vector3 eulerAngles, Space relativeTo){
			localEulerAngles += eulerAngles;
		}

		public void Rotate(float x, float y, float z){
			localEulerAngles += new Vector3(x, y, z);
		}
	}

	public class HideInInspector : Attribute {
	}

	public class AddComponentMenu : Attribute {
		public AddComponentMenu(string menuName){
		}
	}
}
