// Stand-in for the Unity engine, which is not to be had here: only the members that the scripts
// call, and a frame loop (Engine.Step) that plays the engine's part. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public static class Engine {
		public static List<GameObject> Objects = new List<GameObject> ();
		internal static List<GameObject> doomed = new List<GameObject> ();
		internal static List<(float at, MonoBehaviour target, string method)> invokes = new List<(float, MonoBehaviour, string)> ();
		static HashSet<Component> started = new HashSet<Component> ();

		public static void Step (float deltaTime) {
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			foreach (var c in Objects.ToList ().SelectMany (o => o.components.ToList ())) {
				if (started.Add (c))
					Call (c, "Start");
				Call (c, "Update");
			}
			foreach (var i in invokes.Where (i => i.at <= Time.time).OrderBy (i => i.at).ToList ()) {
				invokes.Remove (i);
				if (i.target != null)
					Call (i.target, i.method);
			}
			foreach (var o in doomed.ToList ())
				Kill (o);
			doomed.Clear ();
		}

		static void Kill (GameObject o) {
			if (o.destroyed)
				return;
			o.destroyed = true;
			Objects.Remove (o);
			foreach (var c in o.components) {
				Call (c, "OnDestroy");
				c.destroyed = true;
			}
			foreach (var child in o.transform.children.ToList ())
				Kill (child.gameObject);
		}

		internal static void Call (object target, string method) {
			target.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke (target, null);
		}
	}

	public class Object {
		internal bool destroyed;

		static bool Dead (Object o) { return (object)o == null || o.destroyed; }
		public static bool operator == (Object a, Object b) { return (object)a == b || Dead (a) && Dead (b); }
		public static bool operator != (Object a, Object b) { return !(a == b); }

		/// <summary>
		/// Only GameObjects can be destroyed here, and passing a component fails the cast, whereas
		/// Unity removes just that component.
		/// </summary>
		public static void Destroy (Object obj) {
			Engine.doomed.Add ((GameObject)obj);
		}

		/// <summary>
		/// Children are not copied and components are copied field by field, whereas Unity clones
		/// the whole hierarchy.
		/// </summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			var source = (GameObject)original;
			var copy = new GameObject (source.name + "(Clone)");
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			copy.transform.localScale = source.transform.localScale;
			foreach (var c in source.components)
				copy.Add ((Component)c.MemberwiseClone ());
			return copy;
		}
	}

	public class GameObject : Object {
		public string name;
		public Transform transform;
		internal List<Component> components = new List<Component> ();

		public GameObject (string name) {
			this.name = name;
			transform = new Transform { gameObject = this };
			Engine.Objects.Add (this);
		}

		public T AddComponent<T> () where T : Component, new() {
			return (T)Add (new T ());
		}

		internal Component Add (Component c) {
			c.gameObject = this;
			components.Add (c);
			Engine.Call (c, "Awake");
			return c;
		}

		public T GetComponent<T> () {
			return components.OfType<T> ().FirstOrDefault ();
		}

		public T GetComponentInChildren<T> () {
			return new[] { GetComponent<T> () }.Concat (transform.children.Select (c => c.gameObject.GetComponentInChildren<T> ())).FirstOrDefault (c => c != null);
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T> () { return gameObject.GetComponent<T> (); }
	}

	public class MonoBehaviour : Component {
		public void Invoke (string methodName, float time) { Engine.invokes.Add ((Time.time + time, this, methodName)); }
	}

	public class Transform : Component {
		Transform parentTransform;
		internal List<Transform> children = new List<Transform> ();

		public Vector3 localPosition { get; set; }
		/// <summary>
		/// World position is just the sum of local offsets, and parent rotation and scale are
		/// ignored, unlike Unity.
		/// </summary>
		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}
		public Quaternion rotation { get; set; }
		public Quaternion localRotation { get { return rotation; } set { rotation = value; } }
		public Vector3 localScale { get; set; } = new Vector3 (1, 1, 1);

		public Transform parent {
			get { return parentTransform; }
			set {
				parentTransform?.children.Remove (this);
				parentTransform = value;
				value?.children.Add (this);
			}
		}
	}

	public class Rigidbody : Component {
		public bool isKinematic;
		public bool useGravity = true;
	}

	public class ParticleSystem : Component {
		public float duration;
		float added = Time.time;
		public bool IsAlive () { return Time.time - added < duration; }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
		public override string ToString () { return string.Format ("({0:F1}, {1:F1}, {2:F1})", x, y, z); }
	}

	public struct Vector2 {
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
	}

	public struct Quaternion {
		public Vector3 eulerAngles;
		/// <summary>
		/// Angles are kept as given, so they are not wrapped into 0 to 360 as Unity's eulerAngles
		/// are.
		/// </summary>
		public static Quaternion Euler (float x, float y, float z) { return new Quaternion { eulerAngles = new Vector3 (x, y, z) }; }
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect (float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public float xMin { get { return x; } }
		public float xMax { get { return x + width; } }
		public float yMin { get { return y; } }
		public float yMax { get { return y + height; } }
	}

	public struct Color {
		public float r, g, b, a;
		public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public struct Bounds {
		public Vector3 size;
	}

	public static class Random {
		static System.Random random = new System.Random ();
		public static int Range (int min, int max) { return random.Next (min, max); }
		public static float Range (float min, float max) { return min + (max - min) * random.NextSingle (); }
		public static float value { get { return random.NextSingle (); } }
	}

	public static class Time {
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
	}

	public static class Debug {
		public static void Log (object message) { Console.WriteLine (message); }
	}
}
