// A plain stand-in for the Unity engine, not Unity: only what the game's scripts call, written from
// those calls, and the engine's part that the host needs (Engine: scenes, frames, physics, events).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public enum KeyCode { None, Return, Escape, Space, UpArrow, LeftArrow, RightArrow, I }

	public struct Vector2 {
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 Lerp (Vector3 a, Vector3 b, float t) => new (a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		public override string ToString () => $"({x:0.##}, {y:0.##})";
	}

	public struct Quaternion {
		public static Quaternion identity;
	}

	public class Object {
		public string name;
		internal bool destroyed;
		public static implicit operator bool (Object o) => o != null && !o.destroyed;

		/// <summary>
		/// The rotation argument is ignored here, unlike Unity, which gives the copy the rotation
		/// passed.
		/// </summary>
		public static GameObject Instantiate (GameObject original, Vector3 position, Quaternion rotation) {
			var copy = new GameObject (original.name) { tag = original.tag, layer = original.layer };
			foreach (var c in original.components.Where (c => !(c is Transform)))
				copy.components.Add (c.CopyTo (copy));
			copy.transform.position = position;
			Engine.say ("new " + copy.name + " " + position);
			return copy;
		}
		public static void Destroy (GameObject o) => Engine.doomed.Add (o);
		public static void DestroyObject (GameObject o) => Destroy (o);
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public int layer;
		public bool active = true;
		public Transform transform;
		internal List<Component> components = new ();
		public GameObject gameObject => this;

		// A prefab is made and kept by the host, outside the scene.
		public GameObject (string name, bool prefab = false) {
			this.name = name;
			transform = AddComponent<Transform> ();
			if (!prefab) Engine.objects.Add (this);
		}
		public T AddComponent<T> () where T : Component, new () {
			var c = new T { gameObject = this };
			components.Add (c);
			return c;
		}
		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();
		public void SetActive (bool value) {
			active = value;
			if (!value) Engine.say ("hide " + name);
		}
		/// <summary>
		/// A tag that no active object carries gives null here; Unity also throws when the tag is
		/// not defined in the project.
		/// </summary>
		public static GameObject FindGameObjectWithTag (string tag) => FindGameObjectsWithTag (tag).FirstOrDefault ();
		public static GameObject[] FindGameObjectsWithTag (string tag) => Engine.objects.Where (o => o.active && o.tag == tag).ToArray ();
		internal void Send (string method, object argument) {
			foreach (var s in components.OfType<MonoBehaviour> ()) s.Call (method, argument);
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public T GetComponent<T> () => gameObject.GetComponent<T> ();
		internal Component CopyTo (GameObject o) {
			var c = (Component) MemberwiseClone ();
			c.gameObject = o;
			return c;
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation;
		public Vector3 localScale = new (1f, 1f, 1f);
	}

	public class Behaviour : Component { }

	public class MonoBehaviour : Behaviour {
		internal bool started;
		public void Invoke (string methodName, float time) {
			// Unlike Unity, which waits in game time, the delay here is whole frames of 0.02 s:
			// 0.1 seconds becomes 5 frames, and the call runs at the end of that frame.
			Engine.invoked.Add ((this, methodName, Engine.frame + (int) Math.Round (time / Engine.deltaTime)));
		}
		internal void Call (string method, params object[] arguments) {
			GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				?.Invoke (this, BindingFlags.DoNotWrapExceptions, null, arguments, null);
		}
	}

	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public float gravityScale = 1f;
	}

	// Every collider is a box trigger of this size, centred on its object.
	public class Collider2D : Component {
		public Vector2 size = new (1f, 1f);
	}

	public class Animator : Component {
		/// <summary>
		/// Only reports the trigger name; unlike Unity's Animator, no parameter or state changes.
		/// </summary>
		public void SetTrigger (string name) => Engine.say ("animate " + gameObject.name + " " + name);
	}

	public class AudioSource : Component {
		public void Play () => Engine.say ("play " + gameObject.name);
	}

	public class Light : Component {
		public float intensity = 1f;
	}

	public static class Input {
		public static bool GetKey (KeyCode key) => Engine.held.Contains (key);
		public static bool GetKeyDown (KeyCode key) => Engine.held.Contains (key) && !Engine.before.Contains (key);
	}

	public static class Physics2D {
		public static void IgnoreLayerCollision (int layer1, int layer2) {
			Engine.ignored.Add ((layer1, layer2));
			Engine.ignored.Add ((layer2, layer1));
		}
	}

	public static class Application {
		public static void Quit () {
			Engine.quit = true;
			Engine.say ("quit");
		}
	}

	// The engine's part: the host registers a builder for each scene, then runs frames with the keys held.
	public static class Engine {
		public const float deltaTime = 0.02f;
		public static Dictionary<string, Action> scenes = new ();
		public static List<GameObject> objects = new ();
		public static string scene, next;
		public static bool quit;
		public static Action<string> say = Console.WriteLine;
		internal static int frame;
		internal static HashSet<KeyCode> held = new (), before = held;
		internal static HashSet<(int, int)> ignored = new ();
		internal static List<(MonoBehaviour script, string method, int frame)> invoked = new ();
		internal static HashSet<GameObject> doomed = new ();
		static HashSet<(Collider2D, Collider2D)> touching = new ();

		public static void Frame (params KeyCode[] keys) {
			(before, held) = (held, new (keys));
			frame++;
			if (next != null) {
				objects.Clear ();
				invoked.Clear ();
				doomed.Clear ();
				(scene, next) = (next, null);
				say ("scene " + scene);
				scenes[scene] ();
			}
			var scripts = objects.Where (o => o.active).SelectMany (o => o.components.OfType<MonoBehaviour> ()).ToList ();
			foreach (var s in scripts.Where (s => !s.started)) {
				s.started = true;
				s.Call ("Start");
			}
			Run (scripts, "FixedUpdate");
			Move ();
			Run (scripts, "Update");
			foreach (var i in invoked.Where (i => i.frame <= frame).ToList ()) {
				invoked.Remove (i);
				if (i.script.gameObject) i.script.Call (i.method);
			}
			foreach (var o in doomed) {
				o.destroyed = true;
				objects.Remove (o);
				say ("destroy " + o.name);
			}
			doomed.Clear ();
		}

		static void Run (List<MonoBehaviour> scripts, string method) {
			foreach (var s in scripts.Where (s => s.gameObject.active)) s.Call (method);
		}

		static void Move () {
			var bodies = objects.Where (o => o.active).ToList ();
			foreach (var rb in bodies.Select (o => o.GetComponent<Rigidbody2D> ()).Where (rb => rb != null)) {
				rb.velocity.y -= 9.81f * rb.gravityScale * deltaTime;
				rb.transform.position.x += rb.velocity.x * deltaTime;
				rb.transform.position.y += rb.velocity.y * deltaTime;
			}
			var colliders = bodies.Select (o => o.GetComponent<Collider2D> ()).Where (c => c != null).ToList ();
			var now = new HashSet<(Collider2D, Collider2D)> ();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++) {
					Collider2D a = colliders[i], b = colliders[j];
					if (!Touch (a, b)) continue;
					now.Add ((a, b));
					if (touching.Contains ((a, b))) continue;
					a.gameObject.Send ("OnTriggerEnter2D", b);
					b.gameObject.Send ("OnTriggerEnter2D", a);
				}
			touching = now;
		}

		static bool Touch (Collider2D a, Collider2D b) {
			Vector3 p = a.transform.position, q = b.transform.position;
			return (a.GetComponent<Rigidbody2D> () != null || b.GetComponent<Rigidbody2D> () != null)
				&& !ignored.Contains ((a.gameObject.layer, b.gameObject.layer))
				&& Math.Abs (p.x - q.x) * 2 < a.size.x + b.size.x && Math.Abs (p.y - q.y) * 2 < a.size.y + b.size.y;
		}
	}
}

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		public static void LoadScene (string sceneName) => Engine.next = sceneName;
	}
}
