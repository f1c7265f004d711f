// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.EventSystems): no engine, a plain loop
// in 0.02 s steps, driven by the host, that runs the game's scripts; no rendering and no physics simulation.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DG.Tweening;
using UnityEngine.Advertisements;

namespace UnityEngine {
	public static class Engine {
		public static List<GameObject> objects = new List<GameObject>();
		public static double time;
		static List<(MonoBehaviour owner, IEnumerator routine, double wake)> routines = new List<(MonoBehaviour, IEnumerator, double)>();

		// One step: every pending Start, then FixedUpdate, Update, tweens and the coroutines whose wait is over.
		public static void Step(int steps = 1) {
			for (; steps > 0; steps--) {
				time = Math.Round(time + 0.02, 6);
				List<MonoBehaviour> todo;
				while ((todo = live().Where(b => !b.started).ToList()).Count > 0) {
					foreach (var b in todo) {
						b.started = true;
						b.call("Start");
					}
				}
				foreach (var b in live()) b.call("FixedUpdate");
				foreach (var b in live()) b.call("Update");
				Tweener.tick(0.02f);
				foreach (var r in routines.Where(r => r.wake <= time + 1e-6).ToList()) {
					routines.Remove(r);
					run(r.owner, r.routine);
				}
				Input.keys.Clear();
			}
		}

		static List<MonoBehaviour> live() {
			return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();
		}

		internal static void run(MonoBehaviour owner, IEnumerator routine) {
			if (owner.gameObject.destroyed || !safe(routine.MoveNext)) return;
			var wait = routine.Current as WaitForSeconds;
			routines.Add((owner, routine, time + (wait == null ? 0.01 : wait.seconds)));
		}

		// A script's exception is printed and the step goes on, as Unity logs it.
		internal static bool safe(Func<bool> action) {
			try {
				return action();
			} catch (Exception e) {
				Debug.Log("Exception: " + (e.InnerException ?? e));
				return false;
			}
		}

		public static void Reset() {
			objects.Clear();
			routines.Clear();
			Tweener.all.Clear();
			PlayerPrefs.prefs.Clear();
			Input.keys.Clear();
			Input.touches = new Touch[0];
			time = 0;
			Screen.width = 1136;
			Screen.height = 640;
			Advertisement.ready = true;
		}
	}

	public class Object {
		public static void Destroy(Object obj) {
			// This stub destroys at once and takes only a GameObject. Unity waits until the end of
			// the frame and also takes components, which the cast here rejects.
			var go = (GameObject)obj;
			go.transform.parent = null;
			remove(go);
		}

		static void remove(GameObject go) {
			go.destroyed = true;
			Engine.objects.Remove(go);
			foreach (var child in go.transform.children) remove(child.gameObject);
		}

		// A deep copy: children, and components as member-wise copies that belong to the copy.
		public static GameObject Instantiate(GameObject original, Transform parent = null) {
			// The copy keeps the original's name, where Unity adds "(Clone)" to it.
			var copy = new GameObject(original.name) { tag = original.tag, layer = original.layer, activeSelf = original.activeSelf };
			copy.transform.parent = parent;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.eulerAngles = original.transform.eulerAngles;
			copy.transform.localScale = original.transform.localScale;
			foreach (var c in original.components) {
				var component = (Component)c.MemberwiseClone();
				component.gameObject = copy;
				if (component is MonoBehaviour b) b.started = false;
				copy.components.Add(component);
			}
			foreach (var child in original.transform.children) Instantiate(child.gameObject, copy.transform);
			return copy;
		}
	}

	public class GameObject : Object {
		public string name;
		public string tag = "Untagged";
		public int layer;
		public Transform transform;
		internal bool destroyed;
		internal List<Component> components = new List<Component>();
		public bool activeSelf { get; internal set; } = true;

		public GameObject(string name) {
			this.name = name;
			transform = new Transform { gameObject = this };
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// Only the flag changes here. Unity also calls OnEnable or OnDisable on the object's
		/// scripts.
		/// </summary>
		public void SetActive(bool value) {
			activeSelf = value;
		}

		public T GetComponent<T>() {
			return components.OfType<T>().FirstOrDefault();
		}

		public T AddComponent<T>() where T : Component, new() {
			var c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		// Calls the method of that name on every script of the object, private ones too.
		public void SendMessage(string method, object value = null) {
			// A method no script has is skipped silently here. Unity's default options log an
			// error when nothing receives the message.
			foreach (var b in components.OfType<MonoBehaviour>().ToList()) b.call(method, value);
		}

		// True when the object's path ends with the given name or "a/b/c" path.
		public bool hasPath(string path) {
			var parent = transform.parent;
			return name == path || parent != null && path.EndsWith("/" + name) && parent.gameObject.hasPath(path.Substring(0, path.Length - name.Length - 1));
		}

		public static GameObject Find(string path) {
			return Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.hasPath(path));
		}

		/// <summary>
		/// Any tag gives null here when no active object has it. Unity throws for a tag that is not
		/// defined in the project.
		/// </summary>
		public static GameObject FindWithTag(string tag) {
			return Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.tag == tag);
		}

		public static GameObject FindGameObjectWithTag(string tag) {
			return FindWithTag(tag);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		public static void print(object message) {
			Debug.Log(message);
		}

		public void StartCoroutine(IEnumerator routine) {
			Engine.run(this, routine);
		}

		internal void call(string name, object value = null) {
			var m = GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null || gameObject.destroyed) return;
			Engine.safe(() => {
				m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value ?? Type.Missing });
				return true;
			});
		}
	}

	// Translation only: the world position is the parent's position plus localPosition.
	public class Transform : Component {
		Transform _parent;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 eulerAngles;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Vector3 position {
			get { return _parent == null ? localPosition : _parent.position + localPosition; }
			set { localPosition = _parent == null ? value : value - _parent.position; }
		}

		// The world position stays when the parent changes.
		public Transform parent {
			get { return _parent; }
			set {
				var p = position;
				_parent?.children.Remove(this);
				_parent = value;
				_parent?.children.Add(this);
				position = p;
			}
		}

		public Transform FindChild(string name) {
			// This stub matches a direct child's name only. Unity's FindChild also takes a path
			// such as "a/b".
			return children.FirstOrDefault(c => c.gameObject.name == name);
		}
	}

	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
		public override string ToString() { return $"({x:0.###}, {y:0.###})"; }
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z = 0) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public float this[int i] {
			get { return i == 0 ? x : i == 1 ? y : z; }
			set { if (i == 0) x = value; else if (i == 1) y = value; else z = value; }
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public override string ToString() { return $"({x:0.###}, {y:0.###}, {z:0.###})"; }
	}

	public struct Color {
		public float r, g, b, a;
		public static Color white { get { return new Color(1, 1, 1); } }

		public Color(float r, float g, float b, float a = 1) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public override string ToString() { return $"RGBA({r:0.###}, {g:0.###}, {b:0.###}, {a:0.###})"; }
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}
	}

	// In memory: an install lasts as long as the program or the test.
	public static class PlayerPrefs {
		internal static Dictionary<string, int> prefs = new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue = 0) {
			return prefs.TryGetValue(key, out var value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value) {
			prefs[key] = value;
		}
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	public class HideInInspector : Attribute { }

	public enum RuntimePlatform { OSXEditor, LinuxPlayer }
	public enum SystemLanguage { Chinese, English }

	public static class Application {
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static string streamingAssetsPath = "StreamingAssets";

		public static SystemLanguage systemLanguage {
			// Read here from the LANG environment variable, where Unity reports the device's
			// language.
			get { return (Environment.GetEnvironmentVariable("LANG") ?? "").StartsWith("zh") ? SystemLanguage.Chinese : SystemLanguage.English; }
		}

		public static void OpenURL(string url) {
			Debug.Log("OpenURL " + url);
		}
	}

	public static class Screen {
		/// <summary>
		/// Settable here for the host. Unity's Screen.width and height are read-only.
		/// </summary>
		public static int width = 1136, height = 640;
		public static string orientation = "Landscape";
	}

	public enum KeyCode { T }

	public struct Touch {
		public Vector2 position;
	}

	// Set by the host: the touches held and the keys down during the next step.
	public static class Input {
		public static Touch[] touches = new Touch[0];
		public static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static int touchCount { get { return touches.Length; } }

		public static bool GetKeyDown(KeyCode key) {
			return keys.Contains(key);
		}
	}

	// Orthographic, 100 pixels a unit, the screen's centre at the camera.
	public class Camera : Behaviour {
		public static Camera main {
			// The first active object with a Camera, whatever its tag. Unity gives the first
			// enabled camera tagged MainCamera.
			get { return Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
		}

		public Ray ScreenPointToRay(Vector3 point) {
			return new Ray { origin = transform.position + new Vector3((point.x - Screen.width / 2f) / 100, (point.y - Screen.height / 2f) / 100) };
		}
	}

	public struct Ray {
		public Vector3 origin;
	}

	public struct RaycastHit {
		public Transform transform;
	}

	public static class Physics {
		// The nearest active, enabled box on the mask's layers that holds the ray's point.
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask) {
			// maxDistance and the ray's direction are ignored here. Unity casts along the ray up
			// to maxDistance.
			var o = ray.origin;
			var box = Engine.objects.Where(g => g.activeInHierarchy && (layerMask >> g.layer & 1) == 1)
				.Select(g => g.GetComponent<BoxCollider>()).Where(b => b != null && b.enabled && Math.Abs(o.x - b.transform.position.x) <= b.size.x * b.transform.localScale.x / 2
					&& Math.Abs(o.y - b.transform.position.y) <= b.size.y * b.transform.localScale.y / 2)
				.OrderBy(b => b.transform.position.z).FirstOrDefault();
			hit = new RaycastHit { transform = box?.transform };
			return box != null;
		}
	}

	public struct LayerMask {
		public int value;

		public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }

		public static int NameToLayer(string name) {
			return Array.IndexOf(new[] { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "touch" }, name);
		}
	}

	public static class Mathf {
		public const float Infinity = float.PositiveInfinity;
		public static int Min(int a, int b) { return Math.Min(a, b); }
	}

	public class BoxCollider : Behaviour {
		public Vector3 size = new Vector3(1, 1, 1);
	}

	public class Collider2D : Behaviour { }

	public class Collision2D {
		public GameObject gameObject;
	}

	public class SpriteRenderer : Behaviour {
		public bool flipX;
	}

	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public float gravityScale = 1;
		public bool isKinematic;
	}

	public class Animator : Behaviour {
		public string state;

		public void Play(string stateName) {
			state = stateName;
		}
	}

	public class AudioClip {
		public float length = 1;
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1;
		public bool loop;
		double end = -1;
		public bool isPlaying { get { return Engine.time < end; } }

		public void Play() {
			end = loop ? double.MaxValue : Engine.time + clip.length;
		}

		public void Stop() {
			end = -1;
		}
	}
}

namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text = "";
	}

	public class Image : Behaviour {
		public Color color = Color.white;
	}
}

namespace UnityEngine.EventSystems {
	public class PointerEventData { }
	public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
	public interface IPointerEnterHandler { void OnPointerEnter(PointerEventData eventData); }
	public interface IPointerExitHandler { void OnPointerExit(PointerEventData eventData); }
}
