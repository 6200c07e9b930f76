// Plain stand-in for the Unity engine: the types and members that the game's scripts call, with no
// renderer, sound or physics engine. Player (at the end) is the host side: the build list of scenes,
// one frame in Unity's order, and the input that the host sets for a frame.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using static System.Math;
using Console = System.Console;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public bool activeSelf = true;
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Player.objects.Add(this);
		}

		public GameObject gameObject => this;
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		/// <summary>
		/// Only the flag changes here: no OnEnable or OnDisable message is sent, unlike Unity,
		/// which sends them to the object's scripts when it is activated or deactivated.
		/// </summary>
		public void SetActive(bool value) { activeSelf = value; }

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (var c in components) if (c is T t) return t;
			return null;
		}

		public static GameObject Find(string name) => Player.objects.Find(o => o.name == name && o.activeInHierarchy);
		public static GameObject FindGameObjectWithTag(string tag) => Player.objects.Find(o => o.tag == tag && o.activeInHierarchy);
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public string tag => gameObject.tag;
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
		public AudioSource audio => GetComponent<AudioSource>();
		public Animation animation => GetComponent<Animation>();
		public Collider collider => GetComponent<Collider>();
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		Transform parentTransform;
		readonly List<Transform> children = new List<Transform>();

		public Transform parent
		{
			get => parentTransform;
			set { parentTransform?.children.Remove(this); parentTransform = value; value?.children.Add(this); }
		}
		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];

		public Vector3 lossyScale => parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale);
		public Vector3 position
		{
			get => parent == null ? localPosition : parent.position + parent.rotation * Vector3.Scale(parent.lossyScale, localPosition);
			set
			{
				if (parent == null) { localPosition = value; return; }
				var v = Quaternion.Inverse(parent.rotation) * (value - parent.position);
				var s = parent.lossyScale;
				localPosition = new Vector3(v.x / s.x, v.y / s.y, v.z / s.z);
			}
		}
		public Quaternion rotation
		{
			get => parent == null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
		}
		public Vector3 forward => rotation * Vector3.forward;

		public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
		public void Translate(Vector3 translation) { position = position + rotation * translation; }
		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }
		public void LookAt(Transform target) { rotation = Quaternion.LookRotation(target.position - position); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public Coroutine StartCoroutine(string methodName)
		{
			var method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return Player.Run(new Coroutine { owner = this, name = methodName, routine = (IEnumerator)method.Invoke(this, null) });
		}
		public Coroutine StartCoroutine(IEnumerator routine) => Player.Run(new Coroutine { owner = this, routine = routine });
		public void StopCoroutine(string methodName) { Player.coroutines.RemoveAll(c => c.owner == this && c.name == methodName); }
		public void StopCoroutine(IEnumerator routine) { Player.coroutines.RemoveAll(c => c.routine == routine); }
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal string name;
		internal IEnumerator routine;
		internal double resumeAt;
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Collider : Component
	{
		public bool isTrigger;

		internal Rigidbody body
		{
			get
			{
				for (var t = transform; t != null; t = t.parent)
					if (t.GetComponent<Rigidbody>() is Rigidbody r) return r;
				return null;
			}
		}

		// A box of the object's world scale, turned with it: the axis-aligned bounds that hold it.
		internal (Vector3 min, Vector3 max) bounds
		{
			get
			{
				var s = transform.lossyScale / 2;
				var r = transform.rotation;
				Vector3 x = r * new Vector3(s.x, 0, 0), y = r * new Vector3(0, s.y, 0), z = r * new Vector3(0, 0, s.z);
				var half = new Vector3(Abs(x.x) + Abs(y.x) + Abs(z.x), Abs(x.y) + Abs(y.y) + Abs(z.y), Abs(x.z) + Abs(y.z) + Abs(z.z));
				return (transform.position - half, transform.position + half);
			}
		}

		internal static bool Overlap((Vector3 min, Vector3 max) a, (Vector3 min, Vector3 max) b) =>
			a.min.x < b.max.x && b.min.x < a.max.x && a.min.y < b.max.y && b.min.y < a.max.y && a.min.z < b.max.z && b.min.z < a.max.z;
	}

	public class Collision
	{
		public Collider collider;
	}

	public class Rigidbody : Component
	{
		/// <summary>
		/// Mass and drag are stored, but nothing moves a body here: there is no gravity and no
		/// forces act, unlike Unity, where a Rigidbody falls under gravity by default.
		/// </summary>
		public float mass = 1, drag;
	}

	public static class Physics
	{
		static readonly HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

		public static bool Raycast(Ray ray, out RaycastHit hit) => Raycast(ray.origin, ray.direction, out hit, float.PositiveInfinity);

		// The nearest collider that the ray meets within maxDistance, skipping one that holds its origin.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
		{
			hit = new RaycastHit { distance = maxDistance };
			var d = direction.normalized;
			float[] o = { origin.x, origin.y, origin.z }, dir = { d.x, d.y, d.z };
			foreach (var c in Colliders())
			{
				var (min, max) = c.bounds;
				float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
				float near = 0, far = float.PositiveInfinity;
				bool inside = true;
				for (int i = 0; i < 3 && near <= far; i++)
				{
					inside &= o[i] > lo[i] && o[i] < hi[i];
					if (dir[i] == 0) { if (o[i] < lo[i] || o[i] > hi[i]) far = -1; continue; }
					float t1 = (lo[i] - o[i]) / dir[i], t2 = (hi[i] - o[i]) / dir[i];
					near = Max(near, Min(t1, t2));
					far = Min(far, Max(t1, t2));
				}
				if (!inside && near <= far && near <= hit.distance)
					hit = new RaycastHit { collider = c, distance = near };
			}
			return hit.collider != null;
		}

		static List<Collider> Colliders()
		{
			var all = new List<Collider>();
			foreach (var o in Player.objects)
				if (o.activeInHierarchy && o.GetComponent<Collider>() is Collider c) all.Add(c);
			return all;
		}

		internal static void Clear() { contacts.Clear(); }

		// Colliders touch when one has a Rigidbody (on its object or a parent) and they don't share one.
		internal static void Step()
		{
			var all = Colliders();
			var bodies = all.ConvertAll(c => c.body);
			var boxes = all.ConvertAll(c => c.bounds);
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					// Solid colliders that touch only get OnCollisionEnter and go on overlapping,
					// unlike Unity, which pushes non-trigger bodies apart.
					if ((bodies[i] == null && bodies[j] == null) || bodies[i] == bodies[j] || !Collider.Overlap(boxes[i], boxes[j])) continue;
					now.Add((a, b));
					if (contacts.Contains((a, b))) continue;
					if (a.isTrigger || b.isTrigger)
					{
						Player.Send(a.gameObject, "OnTriggerEnter", b);
						Player.Send(b.gameObject, "OnTriggerEnter", a);
					}
					else
					{
						Player.Send(a.gameObject, "OnCollisionEnter", new Collision { collider = b });
						Player.Send(b.gameObject, "OnCollisionEnter", new Collision { collider = a });
					}
				}
			foreach (var (a, b) in contacts)
				if (!now.Contains((a, b)) && a.gameObject.activeInHierarchy && b.gameObject.activeInHierarchy && (a.isTrigger || b.isTrigger))
				{
					Player.Send(a.gameObject, "OnTriggerExit", b);
					Player.Send(b.gameObject, "OnTriggerExit", a);
				}
			contacts.Clear();
			contacts.UnionWith(now);
		}
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;

		public static Camera main
		{
			get
			{
				foreach (var o in Player.objects)
					if (o.tag == "MainCamera" && o.activeInHierarchy && o.GetComponent<Camera>() is Camera c && c.enabled) return c;
				return null;
			}
		}

		float halfWidth => orthographicSize * Screen.width / Screen.height;

		// Orthographic, looking along +z: a pixel maps to a ray straight ahead from the camera's plane.
		public Ray ScreenPointToRay(Vector3 position)
		{
			// The camera's rotation is ignored, unlike Unity, where the ray follows the camera's
			// orientation and, for its default perspective camera, the field of view.
			var p = transform.position;
			return new Ray(new Vector3(p.x + (position.x / Screen.width * 2 - 1) * halfWidth, p.y + (position.y / Screen.height * 2 - 1) * orthographicSize, p.z), Vector3.forward);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			var p = transform.position;
			return new Vector3(((position.x - p.x) / halfWidth + 1) / 2 * Screen.width, ((position.y - p.y) / orthographicSize + 1) / 2 * Screen.height, position.z - p.z);
		}
	}

	public enum LightShadows { None, Hard, Soft }

	public class Light : Behaviour
	{
		public LightShadows shadows;
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public float pitch = 1;
		public AudioClip lastPlayed;
		public bool isPlaying;
		public void PlayOneShot(AudioClip clip) { lastPlayed = clip; isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class AnimationState
	{
		public float speed = 1;
	}

	public class Animation : Behaviour
	{
		public string lastPlayed;
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public void Play() { lastPlayed = "(default)"; }
		/// <summary>
		/// Any name is recorded, even one that has no clip on the object, unlike Unity's Animation,
		/// which plays only clips it holds and returns false otherwise.
		/// </summary>
		public void Play(string animation) { lastPlayed = animation; }
		/// <summary>
		/// An unknown name creates a new state here, unlike Unity, which gives null for a name that
		/// has no clip.
		/// </summary>
		public AnimationState this[string name] => states.TryGetValue(name, out var s) ? s : states[name] = new AnimationState();
	}

	public class Renderer : Component { }

	public class SpriteRenderer : Renderer
	{
		public Color color = new Color(1, 1, 1, 1);
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public enum KeyCode { None, Escape }

	public static class Input
	{
		// Set by the host for one frame.
		public static Touch[] touches = new Touch[0];
		public static Vector3 mousePosition;
		public static bool mouseButtonUp;
		public static KeyCode keyDown;

		public static int touchCount => touches.Length;
		public static Touch GetTouch(int index) => touches[index];
		public static bool GetMouseButtonUp(int button) => button == 0 && mouseButtonUp;
		/// <summary>
		/// GetKey is true only in the one frame the host sets the key, unlike Unity, where it stays
		/// true for as long as the key is held.
		/// </summary>
		public static bool GetKey(KeyCode key) => key == keyDown;
		public static bool GetKeyDown(KeyCode key) => key == keyDown;
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime { get; internal set; }
		public static float timeSinceLevelLoad { get; internal set; }
		internal static double time;
	}

	public enum ScreenOrientation { Portrait, Landscape }

	public static class Screen
	{
		public static int width = 800, height = 480, sleepTimeout;
		public static ScreenOrientation orientation;
	}

	public enum RuntimePlatform { WindowsEditor, Android }

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.WindowsEditor;
		public static string loadedLevelName { get; private set; }
		public static int loadedLevel { get; private set; }

		public static void LoadLevel(string name)
		{
			int index = Player.scenes.FindIndex(s => s.name == name);
			if (index < 0) Debug.Log("Level '" + name + "' is not in the build list");
			else Player.pending = index;
		}
		public static void LoadLevel(int index) { Player.pending = index; }
		public static void OpenURL(string url) { Console.WriteLine("Open URL: " + url); }
		public static void Quit() { Console.WriteLine("Quit"); Player.quit = true; }

		internal static void Loaded(int index) { loadedLevel = index; loadedLevelName = Player.scenes[index].name; }
	}

	public static class PlayerPrefs
	{
		public static readonly SortedDictionary<string, object> all = new SortedDictionary<string, object>();
		public static void SetInt(string key, int value) { all[key] = value; }
		public static void SetFloat(string key, float value) { all[key] = value; }
		public static void SetString(string key, string value) { all[key] = value; }
		public static int GetInt(string key) => all.TryGetValue(key, out var v) && v is int i ? i : 0;
		public static float GetFloat(string key) => all.TryGetValue(key, out var v) && v is float f ? f : 0;
		public static string GetString(string key) => all.TryGetValue(key, out var v) && v is string s ? s : "";
		public static void DeleteAll() { all.Clear(); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine("Debug.Log: " + message); }
	}

	// Plain stand-in of the Android Java bridge: it remembers each call and calls nothing.
	public class AndroidJavaObject
	{
		public static readonly List<string> calls = new List<string>();
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		readonly string className;
		public AndroidJavaClass(string className) { this.className = className; }
		public T CallStatic<T>(string methodName, params object[] args)
		{
			calls.Add(className + "." + methodName);
			Console.WriteLine("Java call: " + className + "." + methodName);
			// Every call gives default(T), which is null, zero or false, unlike the real bridge,
			// which returns the Java method's result.
			return default;
		}
	}

	// The host side of the Unity player.
	public static class Player
	{
		public const float frameTime = 1f / 30;
		public static readonly List<(string name, System.Action build)> scenes = new List<(string, System.Action)>();
		public static bool quit;
		public static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static int? pending;
		static readonly Dictionary<(System.Type, string), MethodInfo> methods = new Dictionary<(System.Type, string), MethodInfo>();

		public static void Frame()
		{
			if (pending is int index)
			{
				pending = null;
				objects.Clear();
				coroutines.Clear();
				Physics.Clear();
				Time.timeSinceLevelLoad = 0;
				Application.Loaded(index);
				scenes[index].build();
				Console.WriteLine("Loaded scene: " + scenes[index].name);
			}
			Time.deltaTime = frameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.timeSinceLevelLoad += Time.deltaTime;

			var behaviours = new List<MonoBehaviour>();
			foreach (var o in objects.ToArray())
				foreach (var c in o.components)
					if (c is MonoBehaviour b) behaviours.Add(b);
			foreach (var b in behaviours)
				if (!b.awoken && b.gameObject.activeInHierarchy) { b.awoken = true; Call(b, "Awake"); }
			foreach (var b in behaviours)
				if (!b.started && b.enabled && b.gameObject.activeInHierarchy) { b.started = true; Call(b, "Start"); }
			Physics.Step();
			foreach (var b in behaviours) Call(b, "Update");
			foreach (var c in coroutines.ToArray())
				if (coroutines.Contains(c) && c.owner.gameObject.activeInHierarchy && Time.time >= c.resumeAt - 1e-6)
				{
					coroutines.Remove(c);
					Run(c);
				}
			foreach (var b in behaviours) Call(b, "LateUpdate");
		}

		internal static Coroutine Run(Coroutine c)
		{
			if (c.routine.MoveNext())
			{
				c.resumeAt = Time.time + (c.routine.Current is WaitForSeconds w ? w.seconds : 0);
				coroutines.Add(c);
			}
			return c;
		}

		internal static void Send(GameObject target, string message, object argument)
		{
			foreach (var c in target.components.ToArray())
				if (c is MonoBehaviour b) Call(b, message, argument);
		}

		// Messages are found by name, private methods included; an inactive object gets none.
		static void Call(MonoBehaviour b, string message, params object[] args)
		{
			// A disabled script gets no trigger or collision messages here, unlike Unity, which
			// sends those to disabled scripts too.
			if (!b.enabled || !b.gameObject.activeInHierarchy) return;
			var key = (b.GetType(), message);
			if (!methods.TryGetValue(key, out var method))
				methods[key] = method = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null) return;
			try { method.Invoke(b, method.GetParameters().Length == 0 ? null : args); }
			catch (TargetInvocationException e) { Console.WriteLine(e.InnerException.GetType().Name + " in " + b.GetType().Name + "." + message + ": " + e.InnerException.Message); }
		}
	}
}

namespace UnityEngine.UI
{
	// `using UnityEngine.UI;` in the scripts needs the namespace; they use none of its types.
	internal class Graphic { }
}
