// Stand-in for the Unity engine, which can't be had here: the members that src/ calls and the host's
// frame loop (Engine). Nothing is drawn or heard; physics is plain boxes and a steady fall.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine {

public class Object {
	public static void Destroy(GameObject o) => Engine.dead.Add(o);
	public static void DontDestroyOnLoad(Component c) => c.gameObject.keep = true;
	// Copies a template with its components' field values.
	public static GameObject Instantiate(GameObject t, Vector3 at, Quaternion r) {
		// The copy keeps the template's name, where Unity appends (Clone). The rotation argument
		// is ignored, which leaves the copy unrotated.
		var g = new GameObject(t.name) { tag = t.tag };
		g.transform.position = at;
		// A field that points at the template or its components keeps pointing there, where Unity
		// redirects such references to the copy.
		foreach (var c in t.parts) g.Add((Component)c.MemberwiseClone());
		return g;
	}
}

public class GameObject : Object {
	public string name, tag = "Untagged";
	public readonly Transform transform = new();
	internal readonly List<Component> parts = new();
	internal bool keep;

	// A template (asset) stays out of the level, only copied.
	public GameObject(string name, bool asset = false) {
		this.name = name;
		transform.gameObject = this;
		if (!asset) Engine.Objects.Add(this);
	}
	public T AddComponent<T>() where T : Component, new() => (T)Add(new T());
	internal Component Add(Component c) {
		c.gameObject = this;
		parts.Add(c);
		return c;
	}
	public T GetComponent<T>() => parts.OfType<T>().FirstOrDefault();
}

public class Component : Object {
	public GameObject gameObject { get; internal set; }
	public Transform transform => gameObject.transform;
	public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class Behaviour : Component { public bool enabled = true; }

public class MonoBehaviour : Behaviour {
	internal bool started;
	public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);
	internal void Send(string message, params object[] args) =>
		GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
}

public class Transform : Component {
	public Vector3 position, eulerAngles;
	// Along the world's axes.
	public void Translate(Vector3 by) => position += by;
	public void Rotate(Vector3 by) => eulerAngles += by;
}

public struct Vector3 {
	public float x, y, z;
	public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
}

public struct Quaternion { public static Quaternion identity => default; }
public struct Bounds { public Vector3 extents; }
public class Sprite : Object { }
public class Renderer : Behaviour { public Bounds bounds; }
public class SpriteRenderer : Renderer { public Sprite sprite; }
public class MeshRenderer : Renderer { }
public class TextMesh : Component { public string text = ""; }
public class Animator : Behaviour { }
public class Collision2D { public GameObject gameObject; }

public class AudioSource : Behaviour {
	public bool mute, played;
	public void Play() => played = true;
}

public class Rigidbody2D : Component {
	public float gravityScale = 1;
	public bool isKinematic;
}

// A box around its object.
public class Collider2D : Component {
	public bool isTrigger;
	public Vector3 size = new Vector3(1, 1, 0);
}

// An orthographic view, 5 units above and below the camera.
public class Camera : Component {
	public static Camera main => Engine.Find<Camera>("MainCamera");
	public Vector3 ScreenToWorldPoint(Vector3 p) =>
		transform.position + new Vector3((p.x * 2 - Screen.width) * 5 / Screen.height, (p.y * 2 / Screen.height - 1) * 5, p.z);
}

public static class Screen { public static int width = 800, height = 600; }
/// <summary>
/// This is always the fixed step, also in Update, where Unity gives the varying time of the last
/// frame.
/// </summary>
public static class Time { public static float deltaTime => Engine.Dt; }
public static class Mathf { public const float Infinity = float.PositiveInfinity; }

// True only in the frame after the host's press.
public static class Input {
	internal static bool down, up;
	public static bool GetMouseButtonDown(int button) => down;
	public static bool GetMouseButtonUp(int button) => up;
}

public static class Random {
	static readonly System.Random random = new();
	public static int Range(int min, int max) => random.Next(min, max);
	/// <summary>
	/// The maximum is never returned here, whereas Unity's float Range can return it.
	/// </summary>
	public static float Range(float min, float max) => min + random.NextSingle() * (max - min);
}

public class WaitForSeconds {
	internal readonly float seconds;
	public WaitForSeconds(float seconds) => this.seconds = seconds;
}

public static class Application {
	public static int loadedLevel { get; internal set; }
	// Takes effect at the end of the frame.
	public static void LoadLevel(int level) => Engine.next = level;
}

// Floats kept in a JSON file, read on first use and written by Save.
public static class PlayerPrefs {
	static string path = "PlayerPrefs.json";
	static Dictionary<string, float> prefs;
	/// <summary>
	/// Not a Unity member: setting it drops the cached values, so the next read loads the new file.
	/// </summary>
	public static string file { set { path = value; prefs = null; } }
	static Dictionary<string, float> Prefs => prefs ??= File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, float>>(File.ReadAllText(path)) : new();
	public static float GetFloat(string key) => Prefs.GetValueOrDefault(key);
	public static void SetFloat(string key, float value) => Prefs[key] = value;
	public static void Save() => File.WriteAllText(path, JsonSerializer.Serialize(Prefs));
}

// The host hands in the levels in build order, presses the button and runs frames.
public static class Engine {
	public const float Dt = 0.02f;
	public static readonly List<GameObject> Objects = new();
	internal static readonly List<GameObject> dead = new();
	internal static int next;
	static Action[] levels;
	static double time;
	static readonly List<(MonoBehaviour owner, IEnumerator routine, double wake)> routines = new();
	static HashSet<(Collider2D, Collider2D)> contacts = new();

	public static void Start(params Action[] builders) {
		Objects.Clear();
		routines.Clear();
		levels = builders;
		Load(0);
	}

	public static void Press(bool down) {
		if (down) Input.down = true; else Input.up = true;
	}

	public static void Run(float seconds) {
		for (int i = (int)Math.Round(seconds / Dt); i > 0; i--) Step();
	}

	public static T Find<T>(string tag = null) where T : Component =>
		Objects.Where(o => tag == null || o.tag == tag).Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);

	internal static void Resume(MonoBehaviour owner, IEnumerator routine) {
		if (routine.MoveNext()) routines.Add((owner, routine, time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
	}

	static void Load(int level) {
		next = -1;
		Objects.RemoveAll(o => !o.keep);
		Application.loadedLevel = level;
		levels[level]();
	}

	static void Step() {
		var all = Objects.ToArray();
		var scripts = all.SelectMany(o => o.parts).OfType<MonoBehaviour>().ToArray();
		// Awake and Start both run here in a script's first frame, even when the script is
		// disabled. Unity calls Awake when the object is created and Start only once the script is
		// enabled.
		foreach (var s in scripts.Where(s => !s.started)) { s.started = true; s.Send("Awake"); s.Send("Start"); }
		foreach (var s in scripts.Where(s => s.enabled)) s.Send("FixedUpdate");
		Physics(all);
		foreach (var s in scripts.Where(s => s.enabled)) s.Send("Update");
		var due = routines.Where(r => r.wake <= time + 1e-6).ToList();
		routines.RemoveAll(due.Contains);
		foreach (var r in due) if (Objects.Contains(r.owner.gameObject)) Resume(r.owner, r.routine);
		time += Dt;
		Input.down = Input.up = false;
		Objects.RemoveAll(dead.Contains);
		dead.Clear();
		if (next >= 0) Load(next);
	}

	static void Physics(GameObject[] all) {
		foreach (var b in all.Select(o => o.GetComponent<Rigidbody2D>()).Where(b => b != null && !b.isKinematic))
			b.transform.position.y -= 9.81f * b.gravityScale * Dt;
		var boxes = all.Select(o => o.GetComponent<Collider2D>()).Where(c => c != null).ToArray();
		var now = boxes.SelectMany(a => boxes.Where(b => a != b && Meet(a, b)).Select(b => (a, b))).ToHashSet();
		foreach (var (a, b) in now.Except(contacts)) Hit(a, b);
		contacts = now;
	}

	static bool Meet(Collider2D a, Collider2D b) {
		Vector3 p = a.transform.position, q = b.transform.position;
		return Math.Abs(p.x - q.x) * 2 < a.size.x + b.size.x && Math.Abs(p.y - q.y) * 2 < a.size.y + b.size.y;
	}

	static void Hit(Collider2D a, Collider2D b) {
		foreach (var s in a.gameObject.parts.OfType<MonoBehaviour>())
			if (a.isTrigger || b.isTrigger) s.Send("OnTriggerEnter2D", b);
			else s.Send("OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
	}
}

}
