// Stand-in for the Unity engine: only the members that the scripts and the start call. Engine is
// the host's handle on it: the live objects, the frame loop, the keys held and whether the game quit.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		public static List<GameObject> objects = new List<GameObject> ();
		public static HashSet<string> keys = new HashSet<string> ();
		public static Action<string> levelLoaded;
		public static bool quit;
		internal static List<(MonoBehaviour target, string method, double due, float rate)> invokes = new ();
		static int frame;
		public static double time => frame / 60.0;

		// Runs that many seconds of game time as frames of 1/60 s.
		public static void Run (float seconds) {
			for (int n = (int) Math.Round (seconds * 60); n > 0; n--) {
				foreach (var m in Behaviours ().Where (m => !m.started)) {
					m.started = true;
					m.Call ("Start");
				}
				frame++;
				for (int i; (i = Due ()) >= 0;) {
					var p = invokes[i];
					if (p.rate > 0)
						invokes[i] = (p.target, p.method, p.due + p.rate, p.rate);
					else
						invokes.RemoveAt (i);
					p.target.Call (p.method);
				}
				foreach (var m in Behaviours ().Where (m => m.started))
					m.Call ("Update");
			}
		}

		// Calls the method on every live script that has it, as SendMessage does; false when none has it.
		public static bool Send (string method) {
			bool found = false;
			foreach (var m in Behaviours ())
				found |= m.Call (method);
			return found;
		}

		public static void Reset () {
			foreach (var o in objects.ToList ())
				Object.Destroy (o);
			keys.Clear ();
			PlayerPrefs.ints.Clear ();
			frame = 0;
			quit = false;
		}

		static int Due () {
			int best = -1;
			for (int i = 0; i < invokes.Count; i++)
				if (invokes[i].due <= time && (best < 0 || invokes[i].due < invokes[best].due))
					best = i;
			return best;
		}

		static List<MonoBehaviour> Behaviours () {
			return objects.SelectMany (o => o.components).OfType<MonoBehaviour> ().ToList ();
		}
	}

	public class Object {
		/// <summary>
		/// Unlike Unity, which destroys an object at the end of the frame and calls OnDestroy, this
		/// stub removes it at once and calls only OnDisable.
		/// </summary>
		public static void Destroy (GameObject gameObject) {
			foreach (var m in gameObject.components.OfType<MonoBehaviour> ())
				m.Call ("OnDisable");
			gameObject.destroyed = true;
			Engine.objects.Remove (gameObject);
			Engine.invokes.RemoveAll (p => p.target.gameObject == gameObject);
		}

		public static void DontDestroyOnLoad (GameObject target) {
			target.kept = true;
		}
	}

	public class GameObject : Object {
		public string name;
		public bool activeSelf = true;
		public List<Component> components = new List<Component> ();
		internal bool kept, destroyed;

		public GameObject (string name) {
			this.name = name;
			Engine.objects.Add (this);
		}

		/// <summary>
		/// This stub only sets the flag; Unity also calls OnDisable or OnEnable and stops Update on
		/// an inactive object, while here Update still runs.
		/// </summary>
		public void SetActive (bool value) {
			activeSelf = value;
		}

		public T AddComponent<T> () where T : Component, new () {
			var component = new T { gameObject = this };
			components.Add (component);
			if (component is MonoBehaviour m) {
				m.Call ("Awake");
				m.Call ("OnEnable");
			}
			return component;
		}
	}

	public class Component : Object {
		public GameObject gameObject;
	}

	public class MonoBehaviour : Component {
		internal bool started;

		public void Invoke (string methodName, float time) {
			InvokeRepeating (methodName, time, 0);
		}

		public void InvokeRepeating (string methodName, float time, float repeatRate) {
			Engine.invokes.Add ((this, methodName, Engine.time + time, repeatRate));
		}

		// A destroyed object's scripts get no more calls.
		internal bool Call (string method) {
			var m = GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
			if (!gameObject.destroyed)
				m?.Invoke (this, null);
			return m != null;
		}
	}

	public static class PlayerPrefs {
		/// <summary>
		/// Values live only in memory here, unlike Unity, which saves PlayerPrefs between runs.
		/// </summary>
		internal static Dictionary<string, int> ints = new Dictionary<string, int> ();

		public static int GetInt (string key) {
			return ints.GetValueOrDefault (key);
		}

		public static void SetInt (string key, int value) {
			ints[key] = value;
		}
	}

	public static class Application {
		public static string loadedLevelName;

		public static void LoadLevel (string name) {
			foreach (var o in Engine.objects.Where (o => !o.kept).ToList ())
				Object.Destroy (o);
			loadedLevelName = name;
			Engine.levelLoaded?.Invoke (name);
		}

		public static void Quit () {
			Engine.quit = true;
		}
	}

	public static class Input {
		public static bool GetKey (string name) {
			return Engine.keys.Contains (name);
		}
	}

	public static class Debug {
		public static void Log (object message) {
			Console.WriteLine (message);
		}
	}
}

namespace UnityEngine.UI {
	public class Image : Component {
		public float fillAmount;
	}

	public class Text : Component {
		public string text;
	}
}
