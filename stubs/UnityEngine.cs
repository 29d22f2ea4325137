// Stand-in for the Unity engine (UnityEngine), the host that runs the scripts: not the engine, only the members that
// src/ calls, and Engine, the player loop that the host (example/) drives. Objects, components, messages by name,
// coroutines and invokes on game time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed, kept;
		string objectName;
		public virtual string name { get { return objectName; } set { objectName = value; } }

		/// <summary>
		/// Destruction takes effect at once here, so the object tests as null on the very next
		/// line. Unity delays it until after the current update loop.
		/// </summary>
		public static void Destroy (Object obj) { if (obj) obj.Kill (); }
		public static void DontDestroyOnLoad (Object obj) { ((obj as Component)?.gameObject ?? (GameObject)obj).kept = true; }
		internal virtual void Kill () { destroyed = true; }

		// As in the engine, a destroyed object compares equal to null and is false.
		public static implicit operator bool (Object obj) { return !ReferenceEquals (obj, null) && !obj.destroyed; }
		public static bool operator == (Object a, Object b) { bool alive = a, other = b; return alive && other ? ReferenceEquals (a, b) : alive == other; }
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public override bool Equals (object obj) { return ReferenceEquals (this, obj); }
		public override int GetHashCode () { return base.GetHashCode (); }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T> () { return gameObject.GetComponent<T> (); }
		public T[] GetComponentsInChildren<T> () { return gameObject.GetComponentsInChildren<T> (); }
		internal override void Kill () { destroyed = true; gameObject.components.Remove (this); }
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain field: changing it sends no OnEnable or OnDisable, which Unity would send.
		/// </summary>
		public bool enabled = true;
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component> ();
		bool active = true;
		/// <summary>
		/// Any string is accepted here, while Unity throws when the tag is not defined.
		/// </summary>
		public string tag = "Untagged";
		public Transform transform { get; private set; }

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && !destroyed && (!transform.parent || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive (bool value)
		{
			active = value;
			Engine.AwakeAll ();
		}

		public T GetComponent<T> () { return components.OfType<T> ().FirstOrDefault (); }

		public T[] GetComponentsInChildren<T> ()
		{
			return components.OfType<T> ().Concat (transform.children.Where (c => c.gameObject.activeInHierarchy).SelectMany (c => c.gameObject.GetComponentsInChildren<T> ())).ToArray ();
		}

		public T AddComponent<T> () where T : Component, new ()
		{
			T component = new T { gameObject = this };
			components.Add (component);
			if (component is MonoBehaviour script) {
				Engine.scripts.Add (script);
				// Awakes every pending active script, not only this one, and does nothing while
				// Engine.Load builds a scene. Unity runs an added component's Awake at once,
				// before the caller can set its fields.
				Engine.AwakeAll ();
			}
			return component;
		}

		public static GameObject Find (string name) { return Engine.objects.FirstOrDefault (o => o.name == name && o.activeInHierarchy); }

		// Calls the method on every script of this object, private ones too; an IEnumerator one runs as a coroutine.
		public void SendMessage (string methodName, object value = null)
		{
			object[] args = value == null ? new object[0] : new[] { value };
			bool received = false;
			foreach (MonoBehaviour script in components.OfType<MonoBehaviour> ().ToArray ()) {
				if (Engine.Method (script, methodName, args.Length) == null)
					continue;
				received = true;
				if (Engine.Call (script, methodName, args) is IEnumerator routine)
					script.StartCoroutine (routine);
			}
			if (!received)
				Debug.Log ("SendMessage " + methodName + " has no receiver!");
		}

		internal override void Kill ()
		{
			destroyed = true;
			foreach (Component component in components)
				component.destroyed = true;
			foreach (Transform child in transform.children.ToArray ())
				child.gameObject.Kill ();
			transform.parent = null;
			Engine.objects.Remove (this);
		}
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForFixedUpdate : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator body;
		internal string name;
		internal bool stopped, done;
		internal object wait;
		internal float resumeAt;
		internal int frame, step;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public Coroutine StartCoroutine (IEnumerator routine) { return Engine.StartRoutine (this, routine, null); }
		public Coroutine StartCoroutine (string methodName) { return Engine.StartRoutine (this, (IEnumerator)Engine.Call (this, methodName), methodName); }
		public void StopCoroutine (string methodName) { Stop (r => r.name == methodName); }
		public void StopCoroutine (IEnumerator routine) { Stop (r => r.body == routine); }
		public void StopAllCoroutines () { Stop (r => true); }
		void Stop (Func<Coroutine, bool> which) { foreach (Coroutine r in Engine.routines.Where (r => r.owner == this && which (r))) r.stopped = true; }

		public void Invoke (string methodName, float time) { InvokeRepeating (methodName, time, -1); }
		public void InvokeRepeating (string methodName, float time, float repeatRate)
		{
			Engine.invokes.Add (new Engine.Invocation { owner = this, method = methodName, due = Time.time + time, rate = repeatRate });
		}

		public static void print (object message) { Debug.Log (message); }
	}

	/// <summary>The player loop, for the host only (not engine API).</summary>
	public static class Engine
	{
		/// <summary>Scene builders by build index; Application.LoadLevel(n) runs Scenes[n].</summary>
		public static List<Action> Scenes = new List<Action> ();
		internal static List<GameObject> objects = new List<GameObject> ();
		internal static List<MonoBehaviour> scripts = new List<MonoBehaviour> ();
		internal static List<Coroutine> routines = new List<Coroutine> ();
		internal static List<Invocation> invokes = new List<Invocation> ();
		internal static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)> ();
		internal static int frame, step;
		internal static int? pendingLoad;
		static bool loading;
		internal static double clock, levelClock;
		static Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo> ();
		const float Epsilon = 1e-4f;

		internal class Invocation
		{
			internal MonoBehaviour owner;
			internal string method;
			internal float due, rate;
		}

		/// <summary>An empty scene: no objects, time, input and saved prefs cleared.</summary>
		public static void Reset ()
		{
			foreach (GameObject go in objects.ToArray ())
				Object.Destroy (go);
			scripts.Clear ();
			routines.Clear ();
			invokes.Clear ();
			touching.Clear ();
			frame = step = 0;
			pendingLoad = null;
			Time.deltaTime = 0;
			clock = levelClock = 0;
			Time.timeScale = 1;
			AudioListener.pause = false;
			Input.axes.Clear ();
			PlayerPrefs.DeleteAll ();
		}

		/// <summary>Destroys what DontDestroyOnLoad did not keep and builds scene n.</summary>
		public static void Load (int n)
		{
			pendingLoad = null;
			foreach (GameObject go in objects.ToArray ()) {
				Transform root = go.transform;
				while (root.parent)
					root = root.parent;
				if (!root.gameObject.kept)
					Object.Destroy (go);
			}
			Application.loadedLevel = n;
			levelClock = 0;
			loading = true;
			Scenes [n] ();
			loading = false;
			AwakeAll ();
		}

		public static void Run (float seconds)
		{
			for (int i = 0; i < Math.Round (seconds / Time.fixedDeltaTime); i++)
				Step ();
		}

		/// <summary>One frame of 0.02 s: Start, physics step, Update, invokes, coroutines, then a scene load.</summary>
		public static void Step ()
		{
			frame++;
			scripts.RemoveAll (s => !s);
			// Each frame is exactly one physics step whatever the timeScale, with deltaTime
			// scaled. Unity fits fixed steps to the game time passed, so at timeScale 0.5 it would
			// run one step every two such frames.
			Time.deltaTime = Time.fixedDeltaTime * Time.timeScale;
			Each ("Start", s => s.awoken && !s.started, s => s.started = true);
			if (Time.timeScale > 0) {
				step++;
				Each ("FixedUpdate", s => s.started, null);
				foreach (Rigidbody body in Components<Rigidbody> ())
					body.transform.position += body.velocity * Time.deltaTime;
				Triggers ();
				Resume (r => r.wait is WaitForFixedUpdate && step > r.step);
			}
			// Unlike Unity, this loop never sends LateUpdate, OnEnable, OnDisable or OnDestroy.
			Each ("Update", s => s.started, null);
			foreach (Invocation invocation in invokes.ToArray ()) {
				if (!invocation.owner) {
					invokes.Remove (invocation);
				} else if (Time.time + Epsilon >= invocation.due) {
					if (invocation.rate < 0)
						invokes.Remove (invocation);
					invocation.due += invocation.rate;
					Call (invocation.owner, invocation.method);
				}
			}
			// Only null and WaitForSeconds resume here. A yielded Coroutine, IEnumerator or other
			// value such as 0 never resumes, whereas Unity waits for the nested routine or for one
			// frame.
			Resume (r => frame > r.frame && (r.wait == null || r.wait is WaitForSeconds && Time.time + Epsilon >= r.resumeAt));
			Resume (r => r.wait is WaitForEndOfFrame);
			clock += Time.deltaTime;
			levelClock += Time.deltaTime;
			if (pendingLoad.HasValue)
				Load (pendingLoad.Value);
		}

		static void Each (string message, Func<MonoBehaviour, bool> due, Action<MonoBehaviour> before)
		{
			foreach (MonoBehaviour script in scripts.ToArray ()) {
				if (script && script.enabled && script.gameObject.activeInHierarchy && due (script)) {
					before?.Invoke (script);
					Call (script, message);
				}
			}
		}

		internal static void AwakeAll ()
		{
			if (loading)
				return;
			foreach (MonoBehaviour script in scripts.ToArray ()) {
				if (!script.awoken && script && script.gameObject.activeInHierarchy) {
					script.awoken = true;
					Call (script, "Awake");
				}
			}
		}

		internal static IEnumerable<T> Components<T> () where T : Component
		{
			return objects.Where (o => o.activeInHierarchy).SelectMany (o => o.components.OfType<T> ()).ToArray ();
		}

		// OnTriggerEnter goes to both objects when two enabled colliders begin to overlap.
		static void Triggers ()
		{
			// Any two enabled colliders count, as spheres, without the trigger flag or Rigidbody
			// that Unity requires. No OnTriggerStay or OnTriggerExit follows.
			Collider[] colliders = Components<Collider> ().Where (c => c.enabled).ToArray ();
			var now = new HashSet<(Collider, Collider)> ();
			for (int i = 0; i < colliders.Length; i++) {
				for (int j = i + 1; j < colliders.Length; j++) {
					Collider a = colliders [i], b = colliders [j];
					if (Vector3.Distance (a.transform.position, b.transform.position) >= a.radius + b.radius)
						continue;
					now.Add ((a, b));
					if (touching.Contains ((a, b)))
						continue;
					foreach (var (self, other) in new[] { (a, b), (b, a) })
						foreach (MonoBehaviour script in self.gameObject.components.OfType<MonoBehaviour> ().ToArray ())
							if (self && other)
								Call (script, "OnTriggerEnter", other);
				}
			}
			touching = now;
		}

		internal static Coroutine StartRoutine (MonoBehaviour owner, IEnumerator body, string name)
		{
			var routine = new Coroutine { owner = owner, body = body, name = name };
			routines.Add (routine);
			Advance (routine);
			return routine;
		}

		static void Advance (Coroutine routine)
		{
			try {
				routine.done = routine.stopped || !routine.body.MoveNext () || routine.stopped;
			} catch (Exception e) {
				Debug.Log (e);
				routine.done = true;
			}
			if (routine.done)
				return;
			routine.wait = routine.body.Current;
			routine.frame = frame;
			routine.step = step;
			if (routine.wait is WaitForSeconds wait)
				routine.resumeAt = Time.time + wait.seconds;
		}

		// A coroutine of a destroyed or inactive object ends, as in the engine.
		static void Resume (Func<Coroutine, bool> ready)
		{
			foreach (Coroutine routine in routines.ToArray ()) {
				if (!routine.owner || !routine.owner.gameObject.activeInHierarchy || routine.stopped)
					routine.done = true;
				else if (!routine.done && ready (routine))
					Advance (routine);
			}
			routines.RemoveAll (r => r.done);
		}

		internal static MethodInfo Method (object target, string name, int arity)
		{
			var key = (target.GetType (), name, arity);
			if (!methods.TryGetValue (key, out MethodInfo method))
				methods [key] = method = target.GetType ().GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.FirstOrDefault (m => m.Name == name && m.GetParameters ().Length == arity);
			return method;
		}

		// Calls a script's method by name; what it throws is logged and the frame goes on, as in the engine.
		internal static object Call (object target, string name, params object[] args)
		{
			MethodInfo method = Method (target, name, args.Length);
			if (method == null)
				return null;
			ParameterInfo[] parameters = method.GetParameters ();
			for (int i = 0; i < args.Length; i++)
				if (!parameters [i].ParameterType.IsInstanceOfType (args [i]))
					args [i] = Convert.ChangeType (args [i], parameters [i].ParameterType);
			try {
				return method.Invoke (target, args);
			} catch (TargetInvocationException e) {
				Debug.Log (e.InnerException);
				return null;
			}
		}
	}
}
