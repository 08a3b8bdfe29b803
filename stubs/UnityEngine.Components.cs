// Stand-in for Unity's built-in components and services that the game's scripts use: input, camera,
// colliders and raycasts, Animator, renderers and audio as plain holders, PlayerPrefs in a text file.
// Not Unity's code: a plain replacement written from the game's calls.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum KeyCode { None, Escape, T, P, E }

	public struct Touch
	{
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
	}

	public static class Input
	{
		static Touch[] current = new Touch[0];
		static Vector3 lastMouse;
		static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		/// host: the touches of the next frame.
		public static void SetTouches(params Touch[] touches) { current = touches; if (touches.Length > 0) lastMouse = touches[0].position; }
		/// host: a key pressed in the next frame.
		public static void PressKey(KeyCode key) { keysDown.Add(key); }
		internal static void Reset() { current = new Touch[0]; keysDown.Clear(); }
		internal static void EndFrame() { keysDown.Clear(); }
		public static Touch[] touches { get { return (Touch[])current.Clone(); } }
		public static Touch GetTouch(int index) { return current[index]; }
		/// <summary>
		/// Only the first touch passed to SetTouches moves this value, unlike Unity, where it
		/// follows the real mouse.
		/// </summary>
		public static Vector3 mousePosition { get { return lastMouse; } }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;
		internal void Bounds(out Vector3 min, out Vector3 max)
		{
			Vector3 c = transform.TransformPoint(center);
			Vector3 h = Vector3.Scale(size, transform.lossyScale) * 0.5f;
			Quaternion r = transform.rotation;
			Vector3 ax = r * new Vector3(h.x, 0, 0), ay = r * new Vector3(0, h.y, 0), az = r * new Vector3(0, 0, h.z);
			Vector3 e = new Vector3(Math.Abs(ax.x) + Math.Abs(ay.x) + Math.Abs(az.x), Math.Abs(ax.y) + Math.Abs(ay.y) + Math.Abs(az.y), Math.Abs(ax.z) + Math.Abs(ay.z) + Math.Abs(az.z));
			min = c - e; max = c + e;
		}
		// Distance along the ray to the box's surface, or -1 (a box that holds the origin is not hit).
		internal float Hit(Ray ray)
		{
			Quaternion inv = Quaternion.Inverse(transform.rotation);
			Vector3 h = Vector3.Scale(size, transform.lossyScale) * 0.5f;
			Vector3 o = inv * (ray.origin - transform.TransformPoint(center)), d = inv * ray.direction;
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, hs = { Math.Abs(h.x), Math.Abs(h.y), Math.Abs(h.z) };
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(ds[i]) < 1e-8f) { if (os[i] < -hs[i] || os[i] > hs[i]) return -1f; continue; }
				float t1 = (-hs[i] - os[i]) / ds[i], t2 = (hs[i] - os[i]) / ds[i];
				if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
				near = Math.Max(near, t1); far = Math.Min(far, t2);
			}
			return (near > far || near < 0f) ? -1f : near;
		}
	}

	public static class Physics
	{
		// Unity's built-in "Ignore Raycast" layer, left out of the default raycast mask.
		public const int IgnoreRaycastLayer = 2;
		/// <summary>
		/// Only enabled BoxColliders on objects outside layer 2 are tested, and there is no
		/// layer-mask argument. Unity's raycast also hits sphere, capsule, mesh and other collider
		/// types.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
		{
			hit = new RaycastHit();
			float best = maxDistance; bool found = false;
			foreach (GameObject g in Engine.objects)
			{
				if (!g.InScene || !g.activeInHierarchy || g.layer == IgnoreRaycastLayer) continue;
				foreach (Component c in g.components)
				{
					if (!(c is BoxCollider b) || !b.enabled) continue;
					float t = b.Hit(ray);
					if (t >= 0f && t <= best) { best = t; found = true; hit.collider = b; hit.distance = t; hit.point = ray.GetPoint(t); }
				}
			}
			return found;
		}
		public static bool Raycast(Ray ray, out RaycastHit hit) { return Raycast(ray, out hit, float.PositiveInfinity); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance) { return Raycast(new Ray(origin, direction), out hit, maxDistance); }
	}

	public class Camera : Behaviour
	{
		public bool orthographic = true;
		public float orthographicSize = 5f;
		public float nearClipPlane = 0.3f;
		public static Camera main
		{
			get
			{
				foreach (GameObject g in Engine.objects) if (g.tag == "MainCamera" && g.InScene && g.activeInHierarchy) { Camera c = g.GetComponent<Camera>(); if (c != null) return c; }
				return null;
			}
		}
		Vector3 Offset(Vector3 screen)
		{
			float halfH = orthographicSize, halfW = halfH * Screen.width / Screen.height;
			return transform.right * ((screen.x / Screen.width * 2f - 1f) * halfW) + transform.up * ((screen.y / Screen.height * 2f - 1f) * halfH);
		}
		/// <summary>
		/// The projection here is always orthographic, whatever the orthographic field holds. Unity
		/// uses a perspective projection when that field is false.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 screen) { return new Ray(transform.position + Offset(screen) + transform.forward * nearClipPlane, transform.forward); }
		public Vector3 ScreenToWorldPoint(Vector3 screen) { return transform.position + Offset(screen) + transform.forward * screen.z; }
		public Vector3 WorldToScreenPoint(Vector3 world)
		{
			float halfH = orthographicSize, halfW = halfH * Screen.width / Screen.height;
			Vector3 d = world - transform.position;
			return new Vector3((Vector3.Dot(d, transform.right) / halfW + 1f) / 2f * Screen.width, (Vector3.Dot(d, transform.up) / halfH + 1f) / 2f * Screen.height, Vector3.Dot(d, transform.forward));
		}
	}

	public struct AnimatorStateInfo
	{
		internal string state;
		public bool IsName(string name) { return state == name; }
	}

	public class Animator : Behaviour
	{
		Dictionary<string, bool> bools = new Dictionary<string, bool>();
		Dictionary<string, float> floats = new Dictionary<string, float>();
		List<KeyValuePair<string, KeyValuePair<float, string>>> events = new List<KeyValuePair<string, KeyValuePair<float, string>>>();
		public float speed = 1f;
		/// host: the last state played or trigger set, for the screen.
		public string LastState { get; private set; }
		/// host: an animation event: method called on this object's scripts "time" seconds after bool "onBool" turns true.
		public void AddEvent(string onBool, float time, string method) { events.Add(new KeyValuePair<string, KeyValuePair<float, string>>(onBool, new KeyValuePair<float, string>(time, method))); }
		List<KeyValuePair<Collider, string[]>> reveals = new List<KeyValuePair<Collider, string[]>>();
		/// host: collider "c" answers only while one of "onBools" is true, as the clips that slide it in and out would have it.
		public void Reveals(Collider c, params string[] onBools) { reveals.Add(new KeyValuePair<Collider, string[]>(c, onBools)); c.enabled = Array.Exists(onBools, GetBool); }
		/// host: the bools that are true.
		public IEnumerable<string> TrueBools() { foreach (KeyValuePair<string, bool> b in bools) if (b.Value) yield return b.Key; }
		internal void CopyFrom(Animator a)
		{
			bools = new Dictionary<string, bool>(a.bools); floats = new Dictionary<string, float>(a.floats);
			events = new List<KeyValuePair<string, KeyValuePair<float, string>>>(a.events);
		}
		public void SetBool(string name, bool value)
		{
			bool old; bools.TryGetValue(name, out old);
			bools[name] = value;
			if (value && !old) foreach (var e in events) if (e.Key == name) Engine.SendLater(gameObject, e.Value.Value, e.Value.Key);
			foreach (var r in reveals) r.Key.enabled = Array.Exists(r.Value, GetBool);
		}
		public bool GetBool(string name) { bool v; bools.TryGetValue(name, out v); return v; }
		public void SetFloat(string name, float value) { floats[name] = value; }
		public void SetTrigger(string name) { LastState = name; }
		public void Play(string state) { LastState = state; }
		/// <summary>
		/// The state is just the last name given to Play or SetTrigger, and the layer argument is
		/// ignored. Unity reports the state its controller has actually reached.
		/// </summary>
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) { return new AnimatorStateInfo { state = LastState }; }
	}

	public class Sprite : Object { }
	public class Material : Object
	{
		public Color color = Color.white;
		public Vector2 mainTextureOffset;
	}
	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
		public string sortingLayerName = "Default";
		public int sortingOrder;
	}
	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }
	public class LineRenderer : Renderer
	{
		Vector3[] points = new Vector3[2];
		public void SetVertexCount(int count) { Array.Resize(ref points, count); }
		public void SetPosition(int index, Vector3 position) { if (index >= points.Length) Array.Resize(ref points, index + 1); points[index] = position; }
		/// host: the points drawn.
		public Vector3[] Points { get { return (Vector3[])points.Clone(); } }
	}
	public class TrailRenderer : Renderer { public float time; }
	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
		public int fontSize;
	}
	public class GUIStyle { public int fontSize; }

	public class AudioClip : Object { }
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// Here isPlaying stays true until Stop is called. In Unity it turns false on its own when
		/// a clip without loop ends.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		/// <summary>
		/// Both overloads do nothing in this stub, unlike Unity, which plays the clip through the
		/// source.
		/// </summary>
		public void PlayOneShot(AudioClip clip) { }
		public void PlayOneShot(AudioClip clip, float volume) { }
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public float emissionRate;
		/// <summary>
		/// No particles exist here: Play and Stop only set isPlaying, and Clear and Emit do
		/// nothing. In Unity these spawn, stop and remove real particles.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void Clear() { }
		public void Emit(int count) { }
	}

	/// <summary>
	/// No physics runs in this stub, so velocity and the joints' connectedBody are only held. Unity
	/// moves bodies by their velocity and enforces the joints.
	/// </summary>
	public class Rigidbody : Component { public Vector3 velocity; }
	public class Joint : Component { public Rigidbody connectedBody; }
	public class FixedJoint : Joint { }
	public class HingeJoint : Joint { }

	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static string FilePath { get { string f = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE"); return string.IsNullOrEmpty(f) ? "playerprefs.txt" : f; } }
		static Dictionary<string, string> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, string>();
				if (File.Exists(FilePath))
					foreach (string line in File.ReadAllLines(FilePath)) { int tab = line.IndexOf('\t'); if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1); }
				return values;
			}
		}
		/// host: forget what was read, so the next call reads the file again (a new launch).
		public static void Reload() { values = null; }
		static void Save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> kv in Values) lines.Add(kv.Key + "\t" + kv.Value.Replace("\n", "\\n"));
			File.WriteAllLines(FilePath, lines);
		}
		/// <summary>
		/// Every set writes the whole file at once. Unity keeps changes in memory until
		/// PlayerPrefs.Save is called or the game quits.
		/// </summary>
		static void Set(string key, string value) { Values[key] = value; Save(); }
		public static void SetInt(string key, int value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }
		public static void SetFloat(string key, float value) { Set(key, value.ToString("R", CultureInfo.InvariantCulture)); }
		public static void SetString(string key, string value) { Set(key, value); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int fallback) { string v; int i; return Values.TryGetValue(key, out v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out i) ? i : fallback; }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float fallback) { string v; float f; return Values.TryGetValue(key, out v) && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out f) ? f : fallback; }
		public static string GetString(string key) { string v; return Values.TryGetValue(key, out v) ? v.Replace("\\n", "\n") : ""; }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteAll() { Values.Clear(); Save(); }
	}
}

namespace UnityEngine.UI { internal class Namespace { } }
namespace UnityEngine.SceneManagement { internal class Namespace { } }
namespace UnityEngine.SocialPlatforms { internal class Namespace { } }
