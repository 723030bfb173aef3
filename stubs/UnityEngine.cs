// Stand-in for the Unity engine (namespace UnityEngine). Unity is a whole engine and is not rebuilt:
// these are plain classes with the members the game's scripts call, and Engine, through which the
// host runs frames, loads scenes and resets the state for tests. Nothing is drawn or played.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		// A destroyed object compares equal to null, as in Unity.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }
		public override int GetHashCode() { return base.GetHashCode(); }

		/// <summary>
		/// Destroy takes effect at once in this stub: the object compares equal to null and gets
		/// OnDisable within the call, unlike Unity, which destroys it at the end of the current
		/// frame.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (obj is GameObject go) go.DestroyTree();
			else if (obj is Component c && c.go != null) { c.go.components.Remove(c); c.destroyed = true; }
		}

		// Copies the object with its children and its components' fields; given a component, returns the copy's.
		public static Object Instantiate(Object original)
		{
			GameObject source = original as GameObject ?? ((Component)original).go;
			GameObject copy = GameObject.Copy(source, null);
			copy.name = source.name + "(Clone)";
			foreach (GameObject g in copy.Tree()) g.Wake();
			if (original is GameObject) return copy;
			if (original is Transform) return copy.transform;
			return copy.components[source.components.IndexOf((Component)original)];
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		internal bool activeSelf = true, prefab;
		internal List<Component> components = new List<Component>();
		public Transform transform { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { go = this, name = name };
			Engine.objects.Add(this);
		}

		internal bool IsPrefab { get { return transform.parent == null ? prefab : transform.parent.gameObject.IsPrefab; } }
		public bool activeInHierarchy { get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		internal IEnumerable<GameObject> Tree()
		{
			yield return this;
			foreach (Transform child in transform.children.ToArray())
				foreach (GameObject g in child.gameObject.Tree()) yield return g;
		}

		/// <summary>
		/// The whole string is compared with each name here, unlike Unity's GameObject.Find, which
		/// also takes a path with '/' to step through parents.
		/// </summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject g in Engine.objects)
				if (g.name == name && g.activeInHierarchy && !g.IsPrefab) return g;
			return null;
		}

		public void SetActive(bool value)
		{
			List<GameObject> tree = new List<GameObject>(Tree());
			List<bool> before = tree.ConvertAll(g => g.activeInHierarchy);
			activeSelf = value;
			if (IsPrefab) return;
			for (int i = 0; i < tree.Count; i++)
				if (tree[i].activeInHierarchy != before[i]) Engine.Send(tree[i], value ? "OnEnable" : "OnDisable", null);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.go = this;
			components.Add(c);
			if (!IsPrefab) Engine.Wake(c);
			return c;
		}

		public T GetComponent<T>() where T : Component
		{
			if (transform is T self) return self;
			foreach (Component c in components)
				if (c is T t) return t;
			return null;
		}

		public T[] GetComponentsInChildren<T>() where T : Component
		{
			List<T> found = new List<T>();
			foreach (GameObject g in Tree())
				if (g.activeInHierarchy) foreach (Component c in g.components) if (c is T t) found.Add(t);
			return found.ToArray();
		}

		public void SendMessage(string methodName, object value = null)
		{
			if (!Engine.Send(this, methodName, value)) Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
		}

		internal void Wake()
		{
			foreach (Component c in components.ToArray()) Engine.Wake(c);
		}

		internal void DestroyTree()
		{
			foreach (GameObject g in new List<GameObject>(Tree()))
			{
				bool wasActive = g.activeInHierarchy && !g.IsPrefab;
				g.destroyed = g.transform.destroyed = true;
				if (wasActive) Engine.Send(g, "OnDisable", null);
				foreach (Component c in g.components) c.destroyed = true;
				Engine.objects.Remove(g);
			}
			transform.parent = null;
		}

		internal static GameObject Copy(GameObject source, Transform parent)
		{
			GameObject g = new GameObject(source.name) { tag = source.tag, activeSelf = source.activeSelf };
			g.transform.localPosition = source.transform.localPosition;
			g.transform.localScale = source.transform.localScale;
			g.transform.rotation = source.transform.rotation;
			g.transform.parent = parent;
			foreach (Component c in source.components)
			{
				// MemberwiseClone copies every field, private ones too, and references to objects
				// in the copied tree still point at the original's, unlike Unity, which copies
				// serialized fields only and points such references at the copies.
				Component copy = c.Clone();
				copy.go = g;
				if (copy is MonoBehaviour m) m.started = false;
				g.components.Add(copy);
			}
			foreach (Transform child in source.transform.children) Copy(child.gameObject, g.transform);
			return g;
		}
	}

	public class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public AudioSource audio { get { return go.audio; } }
		public Collider collider { get { return go.collider; } }
		public Renderer renderer { get { return go.renderer; } }
		public Animation animation { get { return go.animation; } }
		public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return go.GetComponentsInChildren<T>(); }
		public void SendMessage(string methodName, object value = null) { go.SendMessage(methodName, value); }
		internal Component Clone() { return (Component)MemberwiseClone(); }
	}

	public class MonoBehaviour : Component
	{
		internal bool started;
		public Coroutine StartCoroutine(IEnumerator routine) { Engine.StartCoroutine(this, routine); return new Coroutine(); }
		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			Engine.StartCoroutine(this, (IEnumerator)method.Invoke(this, null), methodName);
			return new Coroutine();
		}
		public void StopCoroutine(string methodName) { Engine.StopCoroutine(this, methodName); }
		public static void print(object message) { Debug.Log(message); }
	}

	public sealed class Transform : Component
	{
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion rotation = Quaternion.identity;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
			}
		}

		/// <summary>
		/// Only the parents' local positions are added here, unlike Unity, which also applies each
		/// parent's rotation and scale.
		/// </summary>
		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public void Rotate(float x, float y, float z) { rotation.eulerAngles = Quaternion.Wrap(rotation.eulerAngles + new Vector3(x, y, z)); }
		public void Translate(float x, float y, float z) { localPosition = localPosition + new Vector3(x, y, z); }
	}

	public class Coroutine { }

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class AsyncOperation
	{
		public bool isDone;
		public float progress;
	}

	public class Collider : Component { public bool enabled = true; }

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
	}

	public class Material { public Color color = Color.white; }

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	public class AudioSource : Component
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		public bool isPlaying { get; private set; }
		internal AudioClip lastOneShot;
		/// <summary>
		/// isPlaying stays true until Stop here, unlike Unity, where a clip that does not loop
		/// stops on its own when it ends.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip oneShot) { lastOneShot = oneShot; }
	}

	public class AnimationClip { public float length = 1f; }

	public class AnimationState
	{
		public float time;
		public float speed = 1f;
		public AnimationClip clip = new AnimationClip();
		public float length { get { return clip.length; } }
	}

	public class Animation : Component
	{
		internal Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		internal string playing;

		public AnimationState this[string clipName]
		{
			get
			{
				// Any clip name gets a new state in this stub, unlike Unity, which returns null
				// for a clip the Animation does not hold.
				if (!states.ContainsKey(clipName)) states[clipName] = new AnimationState();
				return states[clipName];
			}
		}

		public void Play(string clipName) { playing = clipName; }
		public void Rewind(string clipName) { this[clipName].time = 0f; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
		public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }
		public static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public override string ToString() { return string.Format("({0:0.##}, {1:0.##}, {2:0.##})", x, y, z); }
	}

	public struct Quaternion
	{
		public Vector3 eulerAngles;
		public static Quaternion identity { get { return new Quaternion(); } }
		internal static Vector3 Wrap(Vector3 e) { return new Vector3((e.x % 360f + 360f) % 360f, (e.y % 360f + 360f) % 360f, (e.z % 360f + 360f) % 360f); }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b) : this(r, g, b, 1f) { }
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color red { get { return new Color(1f, 0f, 0f); } }
		public static Color yellow { get { return new Color(1f, 0.92f, 0.016f); } }
		public static Color white { get { return new Color(1f, 1f, 1f); } }
		public override string ToString() { return string.Format("RGBA({0:0.##}, {1:0.##}, {2:0.##}, {3:0.##})", r, g, b, a); }
	}

	public static class Mathf
	{
		public static float Clamp01(float value) { return value < 0f ? 0f : value > 1f ? 1f : value; }
		public static int Min(int a, int b) { return a < b ? a : b; }
	}

	public static class Random
	{
		/// <summary>
		/// A fixed seed, which Engine.Reset sets again, so every run draws the same numbers, unlike
		/// Unity, whose seed differs between runs.
		/// </summary>
		internal static System.Random generator = new System.Random(1);
		public static int Range(int min, int max) { return generator.Next(min, max); }
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
	}

	public static class Input
	{
		internal static bool mouseDown;
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	public enum RuntimePlatform { OSXPlayer, WindowsPlayer, LinuxPlayer, OSXWebPlayer, WindowsWebPlayer }

	public static class Application
	{
		// A desktop player by default; a test may set both to reach the web-player check.
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static string absoluteURL = "";

		public static void LoadLevel(string name) { Engine.pendingScene = name; }

		public static AsyncOperation LoadLevelAsync(string name)
		{
			LoadLevel(name);
			AsyncOperation operation = new AsyncOperation();
			Engine.operations.Add(operation);
			return operation;
		}

		/// <summary>
		/// Both only log here, unlike Unity, which opens the address in a browser or writes the
		/// image file.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
		public static void CaptureScreenshot(string filename) { Debug.Log("CaptureScreenshot: " + filename); }
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live in memory only and Engine.Reset clears them, unlike Unity, which keeps them
		/// on disk between runs.
		/// </summary>
		internal static Dictionary<string, object> values = new Dictionary<string, object>();
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0f) { return values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
	}

	/// <summary>
	/// What the engine does between the scripts: frames, coroutines, messages and scene loads.
	/// </summary>
	public static class Engine
	{
		// Builds the named scene's objects; the host sets it.
		public static Action<string> sceneBuilder;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<AsyncOperation> operations = new List<AsyncOperation>();
		internal static string pendingScene;
		static List<Routine> routines = new List<Routine>();
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static double clock;
		static int frame;

		class Routine
		{
			public MonoBehaviour owner;
			public string name;
			public IEnumerator body;
			public object wait;
			public double until;
			public int frame;
		}

		// A prefab lives outside the scene: never found, never updated, kept across scene loads.
		public static GameObject Prefab(string name)
		{
			return new GameObject(name) { prefab = true };
		}

		public static List<GameObject> Scene()
		{
			return objects.FindAll(g => g.activeInHierarchy && !g.IsPrefab);
		}

		public static void Reset()
		{
			foreach (GameObject g in objects.ToArray()) if (g.transform.parent == null) g.DestroyTree();
			routines.Clear();
			operations.Clear();
			PlayerPrefs.values.Clear();
			pendingScene = null;
			clock = 0;
			Time.time = Time.realtimeSinceStartup = Time.deltaTime = 0f;
			Random.generator = new System.Random(1);
			Input.mouseDown = false;
			Application.platform = RuntimePlatform.LinuxPlayer;
			Application.absoluteURL = "";
		}

		// Every scene object goes, then the host builds the named scene.
		public static void Load(string name)
		{
			pendingScene = null;
			foreach (GameObject g in objects.ToArray()) if (!g.IsPrefab && g.transform.parent == null) g.DestroyTree();
			routines.Clear();
			foreach (AsyncOperation operation in operations) { operation.isDone = true; operation.progress = 1f; }
			operations.Clear();
			sceneBuilder(name);
		}

		public static void Frame(float deltaTime)
		{
			frame++;
			clock += deltaTime;
			Time.deltaTime = deltaTime;
			Time.time = Time.realtimeSinceStartup = (float)clock;
			List<MonoBehaviour> live = new List<MonoBehaviour>();
			foreach (GameObject g in Scene())
				foreach (Component c in g.components) if (c is MonoBehaviour m) live.Add(m);
			foreach (MonoBehaviour m in live)
				if (!m.started && Alive(m)) { m.started = true; Call(m, "Start", null); }
			foreach (MonoBehaviour m in live)
				if (m.started && Alive(m)) Call(m, "Update", null);
			foreach (Routine r in routines.ToArray())
			{
				if (!Alive(r.owner)) routines.Remove(r);
				else if (r.frame != frame && Ready(r)) Advance(r);
			}
			if (pendingScene != null) Load(pendingScene);
		}

		static bool Alive(MonoBehaviour m)
		{
			return !m.destroyed && m.go.activeInHierarchy;
		}

		static bool Ready(Routine r)
		{
			if (r.wait is WaitForSeconds) return clock >= r.until - 1e-4;
			if (r.wait is AsyncOperation operation) return operation.isDone;
			return true;
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body, string name = null)
		{
			Routine r = new Routine { owner = owner, name = name, body = body };
			routines.Add(r);
			Advance(r);
		}

		internal static void StopCoroutine(MonoBehaviour owner, string name)
		{
			routines.RemoveAll(r => r.owner == owner && r.name == name);
		}

		static void Advance(Routine r)
		{
			r.frame = frame;
			bool more;
			try { more = r.body.MoveNext(); }
			catch (Exception e) { Report(e); more = false; }
			if (!more) { routines.Remove(r); return; }
			r.wait = r.body.Current;
			if (r.wait is WaitForSeconds w) r.until = clock + w.seconds;
		}

		internal static void Wake(Component c)
		{
			if (!(c is MonoBehaviour)) return;
			Call(c, "Awake", null);
			if (c.go.activeInHierarchy) Call(c, "OnEnable", null);
		}

		// Sends a message to every script on the object, private methods included; false when none has it.
		public static bool Send(GameObject target, string message, object value)
		{
			bool received = false;
			foreach (Component c in target.components.ToArray())
				if (c is MonoBehaviour && !c.destroyed) received |= Call(c, message, value);
			return received;
		}

		static bool Call(Component c, string message, object value)
		{
			(Type, string) key = (c.GetType(), message);
			if (!methods.TryGetValue(key, out MethodInfo method))
			{
				for (Type t = c.GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType)
					method = Array.Find(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
						m => m.Name == message && m.GetParameters().Length <= 1);
				methods[key] = method;
			}
			if (method == null) return false;
			try { method.Invoke(c, method.GetParameters().Length == 0 ? null : new object[] { value }); }
			catch (Exception e) { Report(e is TargetInvocationException ? e.InnerException : e); }
			return true;
		}

		static void Report(Exception e)
		{
			string[] lines = e.ToString().Split('\n');
			Debug.LogError(lines[0] + (lines.Length > 1 ? " " + lines[1].Trim() : ""));
		}
	}
}
