// Stand-in for the Unity engine, which does not run here. It holds only the members that the game's
// scripts call, and Host, which runs the frames that the engine would run. Nothing is drawn: a camera
// renders its background colour, and a sound prints a line naming its object.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

public class Object {
	internal bool destroyed;
	public virtual string name { get; set; }

	// As in the engine, a destroyed object compares equal to null.
	public static bool operator ==(Object a, Object b) { return ReferenceEquals(Live(a), Live(b)); }
	public static bool operator !=(Object a, Object b) { return !(a == b); }
	public override bool Equals(object other) { return base.Equals(other); }
	public override int GetHashCode() { return base.GetHashCode(); }
	static Object Live(Object o) { return (object)o == null || o.destroyed ? null : o; }

	/// <summary>Takes effect at the end of the frame.</summary>
	public static void Destroy(Object o) { Host.doomed.Add(o); }
	/// <summary>No scene is loaded after the first here, so every object stays.</summary>
	public static void DontDestroyOnLoad(Object o) { }
	public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
		// Only a GameObject can be copied here; Unity's Instantiate also takes a component and
		// copies its object.
		GameObject copy = ((GameObject)original).Copy(null);
		copy.transform.position = position;
		return copy;
	}
}

public class GameObject : Object {
	public bool active = true;
	public Transform transform;
	internal List<Component> components = new List<Component>();

	public GameObject(string name) {
		this.name = name;
		Host.objects.Add(this);
		transform = AddComponent<Transform>();
	}
	public Renderer renderer { get { return GetComponent<Renderer>(); } }
	public AudioSource audio { get { return GetComponent<AudioSource>(); } }
	public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }

	public static GameObject Find(string name) {
		return Host.objects.Find(o => o.active && o.name == name);
	}
	public void SetActiveRecursively(bool state) {
		active = state;
		foreach (Transform child in transform) child.gameObject.SetActiveRecursively(state);
	}
	public T AddComponent<T>() where T : Component, new() {
		T component = new T();
		Add(component);
		return component;
	}
	void Add(Component component) {
		component.gameObject = this;
		components.Add(component);
		// Awake runs at once, even on an inactive object, whereas Unity waits until the object is
		// first activated.
		Host.Call(component, "Awake", null);
	}
	public T GetComponent<T>() where T : Component {
		return components.OfType<T>().FirstOrDefault();
	}
	public T[] GetComponentsInChildren<T>() where T : Component {
		List<T> found = components.OfType<T>().ToList();
		foreach (Transform child in transform) found.AddRange(child.gameObject.GetComponentsInChildren<T>());
		return found.ToArray();
	}
	public void SendMessage(string method, SendMessageOptions options) { SendMessage(method, null, options); }
	/// <summary>Calls the method on every script of this object; one that returns IEnumerator runs as a coroutine.</summary>
	public void SendMessage(string method, object value, SendMessageOptions options) {
		foreach (Component component in components.ToArray()) Host.Call(component, method, value);
	}

	internal GameObject Copy(Transform parent) {
		GameObject copy = new GameObject(name);
		copy.active = active;
		copy.transform.parent = parent;
		copy.transform.localPosition = transform.localPosition;
		copy.transform.localScale = transform.localScale;
		copy.transform.eulerAngles = transform.eulerAngles;
		// A clone keeps its original's started flag, so a copy of a script that has already
		// started gets no Start call, while Unity calls Start on each new instance.
		foreach (Component component in components) if (!(component is Transform)) copy.Add(component.Clone());
		foreach (Transform child in transform) child.gameObject.Copy(copy.transform);
		return copy;
	}
}

public class Component : Object {
	public GameObject gameObject;
	public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
	public Transform transform { get { return gameObject.transform; } }
	public Renderer renderer { get { return gameObject.renderer; } }
	public AudioSource audio { get { return gameObject.audio; } }
	public GUITexture guiTexture { get { return gameObject.guiTexture; } }
	public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
	internal Component Clone() { return (Component)MemberwiseClone(); }
}

public class Behaviour : Component {
	public bool enabled = true;
}

public class MonoBehaviour : Behaviour {
	internal bool started;
	/// <summary>
	/// Returns nothing, whereas Unity's StartCoroutine returns a Coroutine.
	/// </summary>
	public void StartCoroutine(IEnumerator routine) { Host.Run(this, routine); }
	public void StopAllCoroutines() { Host.routines.RemoveAll(r => r.owner == this); }
}

/// <summary>position is the parent's position plus localPosition.</summary>
public class Transform : Component, IEnumerable {
	Transform parentTransform;
	internal List<Transform> children = new List<Transform>();
	public Vector3 localPosition;
	public Vector3 localScale = Vector3.one;
	public Vector3 eulerAngles;

	public Vector3 position {
		// Only positions add up here: a parent's rotation and scale do not move the child, as they
		// do in Unity.
		get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
		set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
	}
	/// <summary>Keeps the world position, as the engine does.</summary>
	public Transform parent {
		get { return parentTransform; }
		set {
			Vector3 world = position;
			if (parentTransform != null) parentTransform.children.Remove(this);
			parentTransform = value;
			if (value != null) value.children.Add(this);
			position = world;
		}
	}
	public int childCount { get { return children.Count; } }
	public Transform GetChild(int index) { return children[index]; }
	public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
}

public struct Vector2 {
	public float x, y;
	public Vector2(float x, float y) { this.x = x; this.y = y; }
	public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
}

public struct Vector3 {
	public float x, y, z;
	public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
	public static Vector3 one { get { return new Vector3(1, 1, 1); } }
	public static Vector3 up { get { return new Vector3(0, 1, 0); } }
	public static Vector3 right { get { return new Vector3(1, 0, 0); } }
	public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
	public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
	public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
	public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
	public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
	public override string ToString() { return "(" + x.ToString("0.##") + ", " + y.ToString("0.##") + ", " + z.ToString("0.##") + ")"; }
}

public struct Quaternion {
	public static Quaternion identity { get { return new Quaternion(); } }
}

public struct Rect {
	public float x, y, width, height;
	public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
}

public struct Color {
	public float r, g, b, a;
	public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	public static Color white { get { return new Color(1, 1, 1, 1); } }
	public static Color black { get { return new Color(0, 0, 0, 1); } }
	public static Color green { get { return new Color(0, 1, 0, 1); } }
	public float grayscale { get { return 0.299f * r + 0.587f * g + 0.114f * b; } }
}

public static class Mathf {
	public static float Abs(float f) { return Math.Abs(f); }
	public static int Max(int a, int b) { return Math.Max(a, b); }
	public static int Min(int a, int b) { return Math.Min(a, b); }
}

public static class Random {
	static System.Random random = new System.Random();
	public static int Range(int min, int max) { return random.Next(min, max); }
	public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
}

public static class Time {
	public static float time;
	public static float deltaTime;
}

public static class Screen {
	public static int width = 320;
	/// <summary>
	/// The screen is fixed at 320x480, whereas Unity gives the device's size.
	/// </summary>
	public static int height = 480;
}

public static class Debug {
	public static void Log(object message) { Console.WriteLine(message); }
}

/// <summary>Kept in memory for the run.</summary>
public static class PlayerPrefs {
	static Dictionary<string, object> prefs = new Dictionary<string, object>();
	static T Get<T>(string key, T defaultValue) {
		object value;
		return prefs.TryGetValue(key, out value) && value is T ? (T)value : defaultValue;
	}
	public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
	public static float GetFloat(string key, float defaultValue = 0) { return Get(key, defaultValue); }
	public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
	public static void SetInt(string key, int value) { prefs[key] = value; }
	public static void SetString(string key, string value) { prefs[key] = value; }
	public static void DeleteAll() { prefs.Clear(); }
}

/// <summary>Gives a texture named after the path when Resources/path.* lies beside the program.</summary>
public static class Resources {
	public static Object Load(string path) {
		string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
		bool found = Directory.Exists(folder) && Directory.GetFiles(folder, Path.GetFileName(path) + ".*").Length > 0;
		return found ? new Texture { name = path } : null;
	}
}

public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
public enum KeyCode { Escape }
public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
public enum TextureFormat { RGB24 }

public struct Touch {
	public int fingerId;
	public Vector2 position;
	public TouchPhase phase;
}

public static class Input {
	internal static Touch[] touches = new Touch[0];
	internal static KeyCode? key;
	public static int touchCount { get { return touches.Length; } }
	public static Touch GetTouch(int index) { return touches[index]; }
	public static bool GetKeyDown(KeyCode code) { return key == code; }
}

public class WaitForSeconds {
	internal float seconds;
	public WaitForSeconds(float seconds) { this.seconds = seconds; }
}

public class WaitForEndOfFrame { }

public class Font : Object { }

public class Texture : Object { }

public class RenderTexture : Texture {
	public static RenderTexture active;
	internal int width;
	internal Color[] pixels;
	public RenderTexture(int width, int height, int depth) { this.width = width; pixels = new Color[width * height]; }
}

public class Texture2D : Texture {
	int width;
	Color[] pixels;
	public Texture2D(int width, int height, TextureFormat format, bool mipmap) { this.width = width; pixels = new Color[width * height]; }
	public Color[] GetPixels() { return (Color[])pixels.Clone(); }
	public void SetPixels(Color[] colors) { pixels = (Color[])colors.Clone(); }
	/// <summary>Copies the source rect of RenderTexture.active to (destX, destY) of this texture.</summary>
	public void ReadPixels(Rect source, int destX, int destY) {
		RenderTexture from = RenderTexture.active;
		for (int y = 0; y < (int)source.height; y++)
			for (int x = 0; x < (int)source.width; x++)
				pixels[(destY + y) * width + destX + x] = from.pixels[((int)source.y + y) * from.width + (int)source.x + x];
	}
	/// <summary>There is no graphics card to upload the pixels to.</summary>
	public void Apply() { }
}

public class Material : Object {
	public Color color = Color.white;
	public Texture mainTexture;
	/// <summary>
	/// Only "_Color" is set and any other property name is ignored, whereas Unity sets that
	/// property on the material's shader.
	/// </summary>
	public void SetColor(string property, Color value) { if (property == "_Color") color = value; }
}

public class Renderer : Component {
	Material shared;
	public Material material { get { return shared ?? (shared = new Material()); } set { shared = value; } }
}

public class Collider : Component { }

public class Camera : Behaviour {
	public Color backgroundColor;
	public RenderTexture targetTexture;
	public static Camera main {
		// This takes the first enabled camera on an active object, with no regard to the
		// MainCamera tag that Unity's Camera.main looks for.
		get { return Host.objects.Where(o => o.active).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled); }
	}
	public static Camera mainCamera { get { return main; } }
	/// <summary>The renderer stand-in: the target is filled with the background colour.</summary>
	public void Render() {
		if (targetTexture != null) Array.Fill(targetTexture.pixels, backgroundColor);
	}
}

public class GUITexture : Behaviour {
	public Texture texture;
	public Color color;
	public Rect pixelInset;
	/// <summary>True when the screen point lies in the inset, placed at position times the screen size.</summary>
	public bool HitTest(Vector3 screenPosition) {
		float x = transform.position.x * Screen.width + pixelInset.x;
		float y = transform.position.y * Screen.height + pixelInset.y;
		return screenPosition.x >= x && screenPosition.x <= x + pixelInset.width
			&& screenPosition.y >= y && screenPosition.y <= y + pixelInset.height;
	}
}

public class GUIText : Behaviour {
	public string text;
	public Font font;
	Material shared;
	public Material material { get { return shared ?? (shared = new Material()); } }
}

public class AudioSource : Behaviour {
	/// <summary>Prints a line naming this object, so the sound can be heard in the console.</summary>
	public void Play() {
		if (enabled) Console.WriteLine("Sound: " + name);
	}
	/// <summary>A sound here is only its printed line, so nothing is left playing.</summary>
	public void Stop() { }
}

public static class AudioListener {
	public static float volume = 1;
}

/// <summary>Game Center stand-in: no player is signed in, so every report fails.</summary>
public static class Social {
	public static void ReportProgress(string achievementID, double progress, Action<bool> callback) {
		Console.WriteLine("Game Center: " + achievementID + " " + progress + "% not reported, no player is signed in");
		callback(false);
	}
}

/// <summary>
/// Runs the frames that the engine would run: Start before a script's first Update, then Update for
/// enabled scripts of active objects, then the coroutines that are due, then the destroyed objects go.
/// As in the engine, a coroutine ends when its object is deactivated or destroyed.
/// </summary>
public static class Host {
	internal class Routine {
		public MonoBehaviour owner;
		public IEnumerator body;
		public float wake;
		public int frame;
	}
	internal static List<GameObject> objects = new List<GameObject>();
	internal static List<Routine> routines = new List<Routine>();
	internal static List<Object> doomed = new List<Object>();
	static Touch[] nextTouches = new Touch[0];
	static KeyCode? nextKey;
	static int frame;

	public static GameObject[] Objects { get { return objects.ToArray(); } }

	/// <summary>The next frame has this one touch.</summary>
	public static void SetTouch(TouchPhase phase, float x, float y) {
		nextTouches = new[] { new Touch { phase = phase, position = new Vector2(x, y) } };
	}
	/// <summary>The key goes down in the next frame.</summary>
	public static void SetKey(KeyCode key) { nextKey = key; }

	public static void Frame(float seconds) {
		frame++;
		Time.deltaTime = seconds;
		Time.time += seconds;
		Input.touches = nextTouches;
		Input.key = nextKey;
		nextTouches = new Touch[0];
		nextKey = null;
		foreach (MonoBehaviour script in Running()) {
			if (!script.started && Runs(script)) {
				script.started = true;
				Call(script, "Start", null);
			}
		}
		foreach (MonoBehaviour script in Running()) if (script.started && Runs(script)) Call(script, "Update", null);
		foreach (Routine routine in routines.ToArray()) {
			if (!routines.Contains(routine)) continue;
			if (routine.owner.destroyed || !routine.owner.gameObject.active) routines.Remove(routine);
			else if (routine.frame < frame && Time.time + 0.0001f >= routine.wake) Step(routine);
		}
		foreach (Object o in doomed.ToArray()) Kill(o);
		doomed.Clear();
	}

	/// <summary>Every object and coroutine goes, and the clock starts again.</summary>
	public static void Clear() {
		foreach (GameObject o in objects.ToArray()) Kill(o);
		objects.Clear();
		routines.Clear();
		doomed.Clear();
		Time.time = 0;
		frame = 0;
		nextTouches = Input.touches = new Touch[0];
		nextKey = Input.key = null;
	}

	static List<MonoBehaviour> Running() {
		return objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(Runs).ToList();
	}
	static bool Runs(MonoBehaviour script) {
		return script.enabled && !script.destroyed && script.gameObject.active;
	}

	internal static void Call(Component component, string method, object value) {
		MonoBehaviour script = component as MonoBehaviour;
		MethodInfo found = script == null ? null
			: script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		if (found == null) return;
		object[] args = found.GetParameters().Length == 0 ? null : new[] { value };
		if (found.Invoke(script, BindingFlags.DoNotWrapExceptions, null, args, null) is IEnumerator routine) script.StartCoroutine(routine);
	}

	/// <summary>The coroutine runs to its first yield at once.</summary>
	internal static void Run(MonoBehaviour owner, IEnumerator body) {
		Routine routine = new Routine { owner = owner, body = body };
		routines.Add(routine);
		Step(routine);
	}
	static void Step(Routine routine) {
		routine.frame = frame;
		if (!routine.body.MoveNext()) {
			routines.Remove(routine);
			return;
		}
		WaitForSeconds wait = routine.body.Current as WaitForSeconds;
		// Anything but WaitForSeconds, including WaitForEndOfFrame, resumes in the next frame;
		// Unity resumes WaitForEndOfFrame at the end of the same frame.
		routine.wake = wait == null ? 0 : Time.time + wait.seconds;
	}

	static void Kill(Object o) {
		o.destroyed = true;
		if (o is GameObject gameObject) {
			objects.Remove(gameObject);
			foreach (Component component in gameObject.components) component.destroyed = true;
			foreach (Transform child in gameObject.transform) Kill(child.gameObject);
			if (gameObject.transform.parent != null) gameObject.transform.parent.children.Remove(gameObject.transform);
		} else if (o is Component) {
			((Component)o).gameObject.components.Remove((Component)o);
		}
	}
}

}
