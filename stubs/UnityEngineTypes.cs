// Stand-in for the Unity engine (UnityEngine): transforms, vectors, time, prefs, sound, animation, physics, input and
// the application. Only the members that src/ calls, doing their work plainly; nothing is drawn or heard.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using N = System.Numerics;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3 (0, 0, 0); } }
		public static Vector3 one { get { return new Vector3 (1, 1, 1); } }
		public static Vector3 up { get { return new Vector3 (0, 1, 0); } }
		public static Vector3 forward { get { return new Vector3 (0, 0, 1); } }
		public float magnitude { get { return (float)Math.Sqrt (x * x + y * y + z * z); } }
		public Vector3 normalized { get { return magnitude > 1e-5f ? this * (1 / magnitude) : zero; } }
		public static float Distance (Vector3 a, Vector3 b) { return (a - b).magnitude; }
		public static float Dot (Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
		internal N.Vector3 N { get { return new N.Vector3 (x, y, z); } }
		internal static Vector3 From (N.Vector3 v) { return new Vector3 (v.X, v.Y, v.Z); }
		public override string ToString () { return string.Format (System.Globalization.CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z); }
	}

	public struct Quaternion
	{
		internal N.Quaternion q;
		public static Quaternion identity { get { return new Quaternion { q = N.Quaternion.Identity }; } }
		public static Quaternion AngleAxis (float angle, Vector3 axis) { return new Quaternion { q = N.Quaternion.CreateFromAxisAngle (N.Vector3.Normalize (axis.N), angle * (float)Math.PI / 180) }; }
		public static Quaternion Inverse (Quaternion rotation) { return new Quaternion { q = N.Quaternion.Inverse (rotation.q) }; }
		public static Quaternion Slerp (Quaternion a, Quaternion b, float t) { return new Quaternion { q = N.Quaternion.Slerp (a.q, b.q, Math.Clamp (t, 0, 1)) }; }

		// The rotation whose forward (z) is the given direction, keeping its right (x) level.
		public static Quaternion LookRotation (Vector3 forward)
		{
			N.Vector3 z = N.Vector3.Normalize (forward.N), x = N.Vector3.Cross (N.Vector3.UnitY, z);
			x = x.Length () < 1e-5f ? N.Vector3.UnitX : N.Vector3.Normalize (x);
			N.Vector3 y = N.Vector3.Cross (z, x);
			return new Quaternion { q = N.Quaternion.CreateFromRotationMatrix (new N.Matrix4x4 (x.X, x.Y, x.Z, 0, y.X, y.Y, y.Z, 0, z.X, z.Y, z.Z, 0, 0, 0, 0, 1)) };
		}

		public static Quaternion operator * (Quaternion a, Quaternion b) { return new Quaternion { q = a.q * b.q }; }
		public static Vector3 operator * (Quaternion rotation, Vector3 v) { return Vector3.From (N.Vector3.Transform (v.N, rotation.q)); }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color (float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color red { get { return new Color (1, 0, 0); } }
		public static Color blue { get { return new Color (0, 0, 1); } }
		public static Color white { get { return new Color (1, 1, 1); } }
		public override string ToString () { return string.Format (System.Globalization.CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a); }
	}

	public class Transform : Component
	{
		internal List<Transform> children = new List<Transform> ();
		Transform parentTransform;
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent {
			get { return parentTransform; }
			// The local position and rotation stay as they were, so the world position moves with
			// the new parent. Unity's parent setter keeps the world position instead.
			set {
				parentTransform?.children.Remove (this);
				parentTransform = value;
				value?.children.Add (this);
			}
		}

		// A child's position and rotation follow its parent's.
		public Vector3 position {
			// Parent scale is left out here, unlike Unity, where a parent scaled by 2 doubles the
			// child's offset.
			get { return parent ? parent.position + parent.rotation * localPosition : localPosition; }
			set { localPosition = parent ? Quaternion.Inverse (parent.rotation) * (value - parent.position) : value; }
		}

		public Quaternion rotation {
			get { return parent ? parent.rotation * localRotation : localRotation; }
			set { localRotation = parent ? Quaternion.Inverse (parent.rotation) * value : value; }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild (int index) { return children [index]; }
		public Transform FindChild (string name) { return children.FirstOrDefault (c => c.name == name); }
		public void LookAt (Transform target) { LookAt (target.position); }
		public void LookAt (Vector3 point) { if ((point - position).magnitude > 0) rotation = Quaternion.LookRotation (point - position); }
		public void Translate (float x, float y, float z) { position += rotation * new Vector3 (x, y, z); }
		public void RotateAroundLocal (Vector3 axis, float angle) { localRotation = localRotation * Quaternion.AngleAxis (angle * 180 / (float)Math.PI, axis); }
		public Vector3 TransformDirection (Vector3 direction) { return rotation * direction; }
	}

	/// <summary>Game time: each frame is 0.02 s of real time, scaled by timeScale.</summary>
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get { return (float)Engine.clock; } }
		public static float timeSinceLevelLoad { get { return (float)Engine.levelClock; } }
		public static float timeScale = 1;
		public static float fixedDeltaTime { get { return 0.02f; } }
	}

	public static class Random
	{
		static System.Random random = new System.Random ();
		public static int Range (int min, int max) { return max > min ? random.Next (min, max) : min; }
		public static float Range (float min, float max) { return min + (float)random.NextDouble () * (max - min); }
	}

	public static class Debug
	{
		public static void Log (object message) { Console.Error.WriteLine (message); }
		public static void DrawLine (Vector3 start, Vector3 end, Color color) { Log ("line " + start + " " + end); }
	}

	/// <summary>Saved values, kept in memory for the run.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values = new Dictionary<string, object> ();
		public static bool HasKey (string key) { return values.ContainsKey (key); }
		public static int GetInt (string key, int defaultValue = 0) { return values.TryGetValue (key, out object v) && v is int i ? i : defaultValue; }
		public static float GetFloat (string key, float defaultValue = 0) { return values.TryGetValue (key, out object v) && v is float f ? f : defaultValue; }
		public static string GetString (string key, string defaultValue = "") { return values.TryGetValue (key, out object v) && v is string s ? s : defaultValue; }
		public static void SetInt (string key, int value) { values [key] = value; }
		public static void SetFloat (string key, float value) { values [key] = value; }
		public static void SetString (string key, string value) { values [key] = value; }
		public static void DeleteAll () { values.Clear (); }
	}

	public static class Application
	{
		public static string bundleIdentifier = "com.example.game";
		public static string companyName = "DefaultCompany";
		public static int loadedLevel { get; internal set; }
		/// <summary>Loads scene index at the end of the frame.</summary>
		public static void LoadLevel (int index) { Engine.pendingLoad = index; }
		/// <summary>
		/// Only logs the URL; Unity opens it.
		/// </summary>
		public static void OpenURL (string url) { Debug.Log ("OpenURL " + url); }
	}

	public static class Input
	{
		internal static Dictionary<string, float> axes = new Dictionary<string, float> ();
		/// <summary>
		/// An axis that was never set gives 0 here, whereas Unity throws for an axis that is not in
		/// its input settings.
		/// </summary>
		public static float GetAxis (string axisName) { return axes.TryGetValue (axisName, out float v) ? v : 0; }
		/// <summary>For the host only: holds the axis (a joystick) at value.</summary>
		public static void SetAxis (string axisName, float value) { axes [axisName] = value; }
	}

	public static class AudioListener
	{
		public static bool pause;
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying { get; private set; }
		/// <summary>
		/// isPlaying stays true from the first Play on, with or without a clip. In Unity it falls
		/// back to false when the clip ends.
		/// </summary>
		public void Play () { isPlaying = true; }
	}

	public class AudioClip : Object { }
	public class Camera : Behaviour { }
	public class Sprite : Object { }
	public class Shader : Object { }
	public class Material : Object { }
	public class ExecuteInEditMode : Attribute { }

	public class AnimationClip : Object
	{
		/// <summary>
		/// Every clip in this stub is 1 second long.
		/// </summary>
		public float length = 1;
	}

	public class AnimationState
	{
		public string name;
		public bool enabled;
		public float weight;
		public AnimationClip clip = new AnimationClip ();
	}

	/// <summary>Play and CrossFade make the clip the playing one at weight 1 and turn the others off.</summary>
	public class Animation : Behaviour, IEnumerable
	{
		List<AnimationState> states = new List<AnimationState> ();
		/// <summary>
		/// An unknown name creates a new state here, while Unity's indexer gives null for a state
		/// the component lacks.
		/// </summary>
		public AnimationState this [string name] {
			get {
				AnimationState state = states.FirstOrDefault (s => s.name == name);
				if (state == null)
					states.Add (state = new AnimationState { name = name });
				return state;
			}
		}
		/// <summary>
		/// Switches to the clip at once, whereas Unity blends over a fade time.
		/// </summary>
		public void CrossFade (string name) { Play (name); }
		public bool Play (string name)
		{
			Stop ();
			this [name].enabled = true;
			this [name].weight = 1;
			// Always returns true, even for an unknown name, while Unity returns false when the
			// clip is missing.
			return true;
		}
		public void Stop () { foreach (AnimationState state in states) { state.enabled = false; state.weight = 0; } }
		public bool IsPlaying (string name) { return states.Any (s => s.name == name && s.enabled); }
		public AnimationClip GetClip (string name) { return this [name].clip; }
		public IEnumerator GetEnumerator () { return states.ToList ().GetEnumerator (); }
	}

	public class Rigidbody : Component
	{
		/// <summary>Moves the object each physics step.</summary>
		public Vector3 velocity;
	}

	/// <summary>A sphere round the object's position.</summary>
	public class Collider : Behaviour
	{
		public float radius = 0.5f;
	}

	public class CharacterController : Collider
	{
		/// <summary>
		/// Moves by the full motion through anything. Unity's controller stops at colliders and
		/// returns collision flags.
		/// </summary>
		public void Move (Vector3 motion) { transform.position += motion; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
	}

	public static class Physics
	{
		// The nearest enabled collider that the ray meets within maxDistance; one round its origin is not met.
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit { distance = float.MaxValue };
			Vector3 d = direction.normalized;
			foreach (Collider collider in Engine.Components<Collider> ().Where (c => c.enabled)) {
				Vector3 m = origin - collider.transform.position;
				float b = Vector3.Dot (m, d), c = Vector3.Dot (m, m) - collider.radius * collider.radius;
				if (c <= 0 || b * b - c < 0)
					continue;
				float t = -b - (float)Math.Sqrt (b * b - c);
				if (t >= 0 && t <= maxDistance && t < hitInfo.distance)
					hitInfo = new RaycastHit { collider = collider, point = origin + d * t, distance = t };
			}
			return hitInfo.collider != null;
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text = "";
		public Color color = Color.white;
	}

	public class Image : MonoBehaviour
	{
		public float fillAmount = 1;
		public Color color = Color.white;
	}

	public class Slider : MonoBehaviour
	{
		public float value;
	}

	public class Button : MonoBehaviour { }
}
