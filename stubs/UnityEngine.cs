// Stand-in for the Unity engine, which no registry serves: only what src/ and example/ call, and the little of the player
// that runs the scripts (Engine). No renderer or audio: GUI records the names of what it draws; sounds go to the console.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

/// <summary>Frame plays one: Start, Update, OnTriggerEnter2D, OnGUI, the invokes due, then what Destroy marked goes.</summary>
public static class Engine {
	public static List<GameObject> objects = new();
	public static List<string> drawn = new();
	internal static System.Random random;
	internal static List<(MonoBehaviour behaviour, string method, float next, float rate)> invokes = new();
	internal static List<GameObject> destroyed = new();
	static HashSet<(Collider2D, Collider2D)> touching = new();
	public static void Reset (int seed) {
		objects.Clear();
		invokes.Clear();
		PlayerPrefs.values.Clear();
		random = new System.Random(seed);
		Time.timeScale = 1;
		Application.quitRequested = false;
	}
	public static void Frame () {
		// Each frame advances a fixed timeScale/60 seconds, where Unity measures real frame time.
		Time.time += Time.deltaTime = Time.timeScale / 60f;
		MonoBehaviour[] behaviours = Components<MonoBehaviour>();
		foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started)) {
			behaviour.started = true;
			Send(behaviour, "Start");
		}
		foreach (MonoBehaviour behaviour in behaviours) Send(behaviour, "Update");
		CircleCollider2D[] colliders = Components<CircleCollider2D>();
		HashSet<(Collider2D, Collider2D)> now = new();
		foreach (CircleCollider2D a in colliders) foreach (CircleCollider2D b in colliders.SkipWhile(c => c != a).Skip(1)) {
			Vector3 distance = a.transform.position - b.transform.position;
			// Overlap is judged from positions and radii alone, ignoring scale and z. It needs no
			// Rigidbody2D or trigger flag, which Unity requires before it sends OnTriggerEnter2D.
			if (distance.x * distance.x + distance.y * distance.y >= (a.radius + b.radius) * (a.radius + b.radius) || !now.Add((a, b)) || touching.Contains((a, b))) continue;
			foreach (MonoBehaviour behaviour in a.gameObject.components.OfType<MonoBehaviour>()) Send(behaviour, "OnTriggerEnter2D", b);
			foreach (MonoBehaviour behaviour in b.gameObject.components.OfType<MonoBehaviour>()) Send(behaviour, "OnTriggerEnter2D", a);
		}
		touching = now;
		drawn.Clear();
		foreach (MonoBehaviour behaviour in Components<MonoBehaviour>()) Send(behaviour, "OnGUI");
		for (int i = 0; i < invokes.Count; i++) {
			var (behaviour, method, next, rate) = invokes[i];
			if (next > Time.time || !objects.Contains(behaviour.gameObject)) continue;
			Send(behaviour, method);
			invokes[i] = (behaviour, method, next + rate, rate);
		}
		destroyed.ForEach(Remove);
		destroyed.Clear();
		Input.heldBefore = Input.mouseHeld;
		Input.key = null;
	}
	static T[] Components<T> () => objects.Where(o => o.active).SelectMany(o => o.components.OfType<T>()).ToArray();
	internal static void Send (MonoBehaviour behaviour, string message, params object[] arguments) {
		MethodInfo method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		method?.Invoke(behaviour, arguments);
	}
	internal static GameObject[] Children (GameObject parent) => objects.Where(o => o.transform.parent == parent.transform).ToArray();
	static void Remove (GameObject gameObject) {
		objects.Remove(gameObject);
		foreach (GameObject child in Children(gameObject)) Remove(child);
	}
}

public class Object {
	public string name;
	public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
		GameObject copy = Copy((GameObject)original, null);
		copy.transform.position = position;
		copy.transform.rotation = rotation;
		return copy;
	}
	static GameObject Copy (GameObject original, Transform parent) {
		GameObject copy = new GameObject(parent == null ? original.name + "(Clone)" : original.name) { tag = original.tag };
		copy.components = original.components.Select(c => (Component)c.MemberwiseClone()).ToList();
		copy.components.ForEach(c => c.gameObject = copy);
		copy.transform.parent = parent;
		foreach (GameObject child in Engine.Children(original)) Copy(child, copy.transform);
		foreach (MonoBehaviour behaviour in copy.components.OfType<MonoBehaviour>()) Engine.Send(behaviour, "Awake");
		return copy;
	}
	public static void Destroy (Object obj) {
		// Only GameObjects can be destroyed here, because a component fails the cast, while Unity
		// removes just that component.
		if (obj != null) Engine.destroyed.Add((GameObject)obj);
	}
}

/// <summary>Prefabs are kept inactive: the frame loop and FindGameObjectsWithTag pass over them.</summary>
public class GameObject : Object {
	public bool active = true;
	public string tag;
	internal List<Component> components = new();
	public GameObject (string name) {
		this.name = name;
		AddComponent<Transform>();
		Engine.objects.Add(this);
	}
	public Transform transform => GetComponent<Transform>();
	public T AddComponent<T> () where T : Component, new() {
		T component = new T { gameObject = this };
		components.Add(component);
		if (active && component is MonoBehaviour behaviour) Engine.Send(behaviour, "Awake");
		return component;
	}
	public T GetComponent<T> () where T : Component => components.OfType<T>().FirstOrDefault();
	public static GameObject Find (string name) => Engine.objects.Find(o => o.active && o.name == name);
	public static GameObject[] FindGameObjectsWithTag (string tag) => Engine.objects.Where(o => o.active && o.tag == tag).ToArray();
}

public class Component : Object {
	public GameObject gameObject;
	public Transform transform => gameObject.transform;
	public AudioSource audio => GetComponent<AudioSource>();
	public T GetComponent<T> () where T : Component => gameObject.GetComponent<T>();
}

public class Transform : Component {
	public Transform parent;
	public Vector3 localPosition, localScale = new Vector3(1, 1, 1);
	public Quaternion rotation;
	public Vector3 position {
		// The parent's position is added without the parent's rotation or scale, both of which
		// Unity applies.
		get { return parent == null ? localPosition : parent.position + localPosition; }
		set { localPosition = parent == null ? value : value - parent.position; }
	}
	public void Translate (Vector3 translation) => position += translation;
}

public class MonoBehaviour : Component {
	internal bool started;
	public void InvokeRepeating (string methodName, float time, float repeatRate) => Engine.invokes.Add((this, methodName, Time.time + time, repeatRate));
}

public class Collider2D : Component { }

public class CircleCollider2D : Collider2D {
	public float radius;
}

public class AudioClip : Object { }

public class AudioSource : Component {
	public void PlayOneShot (AudioClip clip) => Debug.Log("sound " + clip.name);
}

public class Animator : Component {
	public Dictionary<string, int> integers = new();
	public void SetInteger (string name, int value) => integers[name] = value;
}

public class Texture2D : Object {
	int width, height;
	public Texture2D (int width, int height) => (this.width, this.height) = (width, height);
	/// <summary>
	/// The body is empty, so the texture stays blank, while Unity copies screen pixels into it.
	/// </summary>
	public void ReadPixels (Rect source, int destX, int destY) { }
	/// <summary>
	/// This gives ASCII text, not PNG data.
	/// </summary>
	public byte[] EncodeToPNG () => System.Text.Encoding.ASCII.GetBytes("blank " + width + "x" + height);
}

public class WWWForm {
	internal List<string> fields = new();
	public void AddField (string fieldName, string value) => fields.Add(fieldName + "=" + value);
	public void AddBinaryData (string fieldName, byte[] contents, string fileName) => fields.Add(fieldName + "=" + contents.Length + " bytes");
}

public class GUIStyle {
	public string name;
}

public struct Vector3 {
	public float x, y, z;
	public Vector3 (float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);
	public static Vector3 zero => new Vector3();
	public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
	public static Vector3 operator - (Vector3 a, Vector3 b) => a + b * -1;
	public static Vector3 operator * (Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
}

public struct Quaternion {
	public Vector3 eulerAngles;
	public static Quaternion identity => new Quaternion();
	public static Quaternion Euler (float x, float y, float z) => new Quaternion { eulerAngles = new Vector3(x, y, z) };
}

public struct Rect {
	float x, y, width, height;
	public Rect (float x, float y, float width, float height) => (this.x, this.y, this.width, this.height) = (x, y, width, height);
	public bool Contains (Vector3 point) => point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
}

public static class Time {
	public static float deltaTime, time, timeScale = 1;
}

public static class Random {
	public static float Range (float min, float max) => min + (float)Engine.random.NextDouble() * (max - min);
	public static int Range (int min, int max) => Engine.random.Next(min, max);
}

public enum KeyCode { Escape }

/// <summary>Set by the host: the mouse held or not at a GUI point (top left 0, 0), and one key's name for one frame.</summary>
public static class Input {
	public static bool mouseHeld;
	public static Vector3 mousePosition;
	public static string key;
	internal static bool heldBefore;
	public static bool GetMouseButton (int button) => mouseHeld;
	public static bool GetMouseButtonDown (int button) => mouseHeld && !heldBefore;
	public static bool GetKeyDown (string name) => key == name;
	/// <summary>
	/// This is true in the one frame the key name is set, just as GetKeyDown is, while Unity
	/// separates the press frame from the release frame.
	/// </summary>
	public static bool GetKeyUp (KeyCode key) => Input.key == key.ToString().ToLower();
}

/// <summary>A button is pressed in the frame the mouse is released inside it.</summary>
public static class GUI {
	public static bool Button (Rect position, string text, GUIStyle style) {
		Engine.drawn.Add(style.name);
		return Input.heldBefore && !Input.mouseHeld && position.Contains(Input.mousePosition);
	}
	public static void DrawTexture (Rect position, Texture2D image) => Engine.drawn.Add(image.name);
	public static void Label (Rect position, Texture2D image) => DrawTexture(position, image);
	public static void Label (Rect position, string text, GUIStyle style) => Engine.drawn.Add(style.name);
}

public static class Screen {
	/// <summary>
	/// The size is fixed at 320 by 480, while Unity reports the actual screen size.
	/// </summary>
	public const int width = 320, height = 480;
}

public static class PlayerPrefs {
	internal static Dictionary<string, int> values = new();
	/// <summary>
	/// Values are kept in memory and cleared by Engine.Reset, while Unity saves them between
	/// sessions.
	/// </summary>
	public static int GetInt (string key) => values.GetValueOrDefault(key);
	public static void SetInt (string key, int value) => values[key] = value;
}

public static class Application {
	public static bool quitRequested;
	/// <summary>
	/// Quit only raises a flag that the frame loops check, while Unity closes the player.
	/// </summary>
	public static void Quit () => quitRequested = true;
}

public static class Debug {
	public static void Log (object message) => System.Console.WriteLine(message);
}
