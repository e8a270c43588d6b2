// The start: does the engine's part of loading the menu or the stage scene, then runs it from commands
// read one a line from standard input (see README.md). Every command but show and wait runs one frame.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program {
	public static void Main(string[] args) {
		// Number parsing and printing use the invariant culture, so "0.5" reads as one half and
		// floats print with a dot on any machine.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		// With no argument the scene is empty, which falls through to the usage line.
		string scene = args.Length > 0 ? args[0] : "";
		if (scene == "menu") Scenes.Menu();
		else if (scene == "stage") Scenes.Stage();
		else {
			Console.WriteLine("usage: dotnet run --project example -- menu|stage");
			return;
		}
		string line;
		// ReadLine gives null at the end of input, which ends the run.
		while ((line = Console.ReadLine()) != null) {
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			// An exception from a command is printed, and the loop goes on to the next line. Such
			// an exception can come from an unknown class, a missing word or a number that does
			// not parse.
			try {
				Run(words);
			} catch (Exception e) {
				Console.WriteLine("cannot run '" + line.Trim() + "': " + e.Message);
			}
		}
	}

	static void Run(string[] words) {
		switch (words[0]) {
		case "down": Touch(TouchPhase.Began, words); break;
		case "move": Touch(TouchPhase.Moved, words); break;
		case "up": Touch(TouchPhase.Ended, words); break;
		// A tap is two frames at one point: Began, then Ended.
		case "tap":
			Touch(TouchPhase.Began, words);
			Touch(TouchPhase.Ended, words);
			break;
		case "key":
			Host.SetKey(Enum.Parse<KeyCode>(words[1]));
			Host.Frame(Scenes.Step);
			break;
		case "wait": Scenes.Wait(float.Parse(words[1])); break;
		case "call": Call(words); break;
		case "set": Set(words); break;
		case "send":
			// The optional fourth word names an object whose Collider is passed as the message
			// argument, so "send Star0 M Player" calls M on Star0's scripts with Player's
			// collider; without that word they get null.
			Collider other = words.Length > 3 ? GameObject.Find(words[3]).GetComponent<Collider>() : null;
			GameObject.Find(words[1]).SendMessage(words[2], other, SendMessageOptions.DontRequireReceiver);
			Host.Frame(Scenes.Step);
			break;
		case "show": Show(); break;
		default: Console.WriteLine("unknown command: " + words[0]); break;
		}
	}

	static void Touch(TouchPhase phase, string[] words) {
		// x and y are screen pixels from the bottom left, as GUITexture.HitTest reads them.
		Host.SetTouch(phase, float.Parse(words[1]), float.Parse(words[2]));
		Host.Frame(Scenes.Step);
	}

	/// <summary>
	/// A static method, or one on the scene's script of that type, enabled first; for a static field or
	/// property, its value is printed.
	/// </summary>
	static void Call(string[] words) {
		string[] name = words[1].Split('.');
		Type type = Game(name[0]);
		// The method is chosen by name and by parameter count, which is the number of words after
		// the name: "call MenuControl.getTotalNow" takes the parameterless one and prints its int.
		MethodInfo method = type.GetMethods().FirstOrDefault(m => m.Name == name[1] && m.GetParameters().Length == words.Length - 2);
		if (method == null) {
			// With no such method, the name is read as a static field, then as a static property;
			// a field that holds null also falls through to the property.
			Console.WriteLine(Value(type.GetField(name[1])?.GetValue(null) ?? type.GetProperty(name[1]).GetValue(null)));
			return;
		}
		// Each remaining word is converted to its parameter's type, in order.
		object[] args = method.GetParameters().Select((p, i) => Parse(words[i + 2], p.ParameterType)).ToArray();
		// An instance method runs on the scene's first script of exactly that type.
		MonoBehaviour target = method.IsStatic ? null : Find(type);
		if (target != null) target.enabled = true;
		object result = method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
		// A returned IEnumerator becomes a coroutine on the target and runs to its first yield
		// here.
		if (result is IEnumerator) target.StartCoroutine((IEnumerator)result);
		else if (method.ReturnType != typeof(void)) Console.WriteLine(Value(result));
		Host.Frame(Scenes.Step);
	}

	static void Set(string[] words) {
		string[] name = words[1].Split('.');
		Type type = Game(name[0]);
		FieldInfo field = type.GetField(name[1]);
		// An instance field is set on the scene's script of that type; a property is only set as a
		// static one.
		if (field != null) field.SetValue(field.IsStatic ? null : Find(type), Parse(words[2], field.FieldType));
		else {
			PropertyInfo property = type.GetProperty(name[1]);
			property.SetValue(null, Parse(words[2], property.PropertyType));
		}
		Host.Frame(Scenes.Step);
	}

	static object Value(object value) {
		// An array prints as its items joined by spaces, so an int[] of 0 and 100 prints "0 100".
		return value is Array ? string.Join(" ", ((Array)value).Cast<object>()) : value;
	}

	static Type Game(string name) {
		// Names are looked up in the assembly that holds MenuControl, so they must be full type
		// names.
		Type type = typeof(MenuControl).Assembly.GetType(name);
		if (type == null) throw new ArgumentException("no class " + name);
		return type;
	}

	static MonoBehaviour Find(Type type) {
		// The type must match exactly, so a subclass is not taken; First throws when the scene has
		// no such script.
		return Host.Objects.SelectMany(o => o.GetComponentsInChildren<MonoBehaviour>()).First(s => s.GetType() == type);
	}

	static object Parse(string word, Type type) {
		// An enum parses by member name; other types go through Convert.ChangeType, e.g. "3" to
		// int or "true" to bool.
		return type.IsEnum ? Enum.Parse(type, word) : Convert.ChangeType(word, type);
	}

	/// <summary>What is on screen: GUI textures and texts in screen pixels from the bottom left, renderers at their world position.</summary>
	static void Show() {
		// Only each object's own active flag is checked.
		foreach (GameObject o in Host.Objects.Where(o => o.active)) {
			Vector3 p = o.transform.position;
			GUITexture texture = o.GetComponent<GUITexture>();
			GUIText text = o.GetComponent<GUIText>();
			Renderer renderer = o.GetComponent<Renderer>();
			if (texture != null && texture.enabled) {
				Rect inset = texture.pixelInset;
				// The position is a fraction of the screen, and the inset is added in pixels: x
				// 0.5 on the 320-pixel screen with an inset x of -10 prints 150.
				Console.WriteLine("texture " + o.name + ": " + Name(texture.texture) + " at " + Pixels(p.x * Screen.width + inset.x, p.y * Screen.height + inset.y) + " size " + inset.width + "x" + inset.height);
			}
			if (text != null) Console.WriteLine("text " + o.name + ": \"" + text.text + "\" at " + Pixels(p.x * Screen.width, p.y * Screen.height));
			if (renderer != null) Console.WriteLine("renderer " + o.name + ": " + Name(renderer.material.mainTexture) + " at " + p + " alpha " + renderer.material.color.a);
		}
	}

	static string Pixels(float x, float y) {
		// "0.#" keeps at most one decimal, so 150 prints "150" and 12.34 prints "12.3".
		return x.ToString("0.#") + "," + y.ToString("0.#");
	}

	static string Name(Texture texture) {
		// A texture with a null name shows its type name instead.
		return texture == null ? "no texture" : texture.name ?? texture.GetType().Name;
	}
}
