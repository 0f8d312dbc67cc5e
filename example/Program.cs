// The start: does Unity's part and no more. It registers the scenes and prefabs (Scenes.cs), makes
// the object named IAP, loads MainSence, and runs frames while it reads the commands listed in
// README.md from standard input, one a line.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

static class Program
{
	/// <summary>One frame is 20 ms of real time; a command runs at least two, so that a scene that
	/// it loads has started before the next command.</summary>
	const float Step = 0.02f;

	/// <summary>What the player aims at: the camera keeps facing it while it lives.</summary>
	static GameObject aimed;

	static void Main ()
	{
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Console.OutputEncoding = Encoding.UTF8;
		Scenes.Register ();
		Scenes.Make (null, "IAP", typeof (IAP), typeof (Purchaser));
		SceneManager.LoadScene ("MainSence");
		Engine.Frame (Step);
		Engine.Frame (Step);
		string line;
		while (!Engine.quitRequested && (line = Console.ReadLine ()) != null) {
			line = line.Trim ();
			if (line.Length == 0) {
				continue;
			}
			Console.WriteLine ("> " + line);
			string [] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
			if (words [0] == "quit") {
				return;
			}
			Run (words);
		}
		if (Engine.quitRequested) {
			Console.WriteLine ("Application.Quit: the run ends");
		}
	}

	static void Run (string [] words)
	{
		string command = words [0];
		GameObject go = null;
		if (words.Length > 1 && command != "wait" && command != "key" && command != "spawn") {
			go = Find (words [1]);
			if (go == null) {
				Console.WriteLine ("no object at " + words [1]);
				Engine.Frame (Step);
				return;
			}
			if (!go.activeInHierarchy && command != "show") {
				Console.WriteLine (words [1] + " is inactive: " + command + " does nothing");
				Engine.Frame (Step);
				return;
			}
		}
		int frames = 2;
		switch (command) {
		case "show":
			if (go == null) {
				if (RenderSettings.skybox != null) {
					Console.WriteLine ("skybox " + RenderSettings.skybox.name);
				}
				foreach (GameObject root in Engine.Roots) {
					Show (root, 0);
				}
			} else {
				Show (go, 0);
			}
			break;
		case "click":
			Engine.PointerDown (go);
			Engine.PointerUp (go);
			Engine.PointerClick (go);
			break;
		case "press":
			Engine.PointerDown (go);
			break;
		case "release":
			Engine.PointerUp (go);
			break;
		case "key":
			Engine.PressKey ((KeyCode)Enum.Parse (typeof (KeyCode), words [1]));
			break;
		case "wait":
			frames = Math.Max (2, (int)Math.Round (float.Parse (words [1]) / Step));
			break;
		case "aim":
			aimed = go;
			break;
		case "send":
			if (words.Length > 3) {
				go.SendMessage (words [2], Value (words [3]));
			} else {
				go.SendMessage (words [2]);
			}
			break;
		case "collide":
			Engine.Collide (go, Find (words [2]).GetComponent<Collider> ());
			break;
		case "spawn":
			Spawn (words);
			break;
		default:
			Console.WriteLine ("unknown command " + command);
			break;
		}
		for (int i = 0; i < frames && !Engine.quitRequested; i++) {
			if (aimed && Camera.main) {
				Camera.main.transform.LookAt (aimed.transform.position);
			}
			Engine.Frame (Step);
		}
	}

	/// <summary>Instantiates a registered prefab under PARENT with a public field set, as a scene's
	/// author does for a dialog that no script opens.</summary>
	static void Spawn (string [] words)
	{
		GameObject copy = (GameObject)UnityEngine.Object.Instantiate (Resources.Load (words [1]));
		copy.transform.SetParent (Find (words [2]).transform);
		foreach (string assignment in words.Skip (3)) {
			string [] pair = assignment.Split ('=', 2);
			foreach (MonoBehaviour script in copy.GetComponents<MonoBehaviour> ()) {
				FieldInfo field = script.GetType ().GetField (pair [0]);
				if (field != null) {
					field.SetValue (script, Convert.ChangeType (pair [1], field.FieldType));
				}
			}
		}
	}

	static object Value (string word)
	{
		int i;
		float f;
		bool b;
		if (int.TryParse (word, out i)) {
			return i;
		}
		if (float.TryParse (word, out f)) {
			return f;
		}
		if (bool.TryParse (word, out b)) {
			return b;
		}
		return word;
	}

	/// <summary>A root object's name, then child names joined by '/'; of several siblings with one
	/// name, the first active one.</summary>
	static GameObject Find (string path)
	{
		string [] names = path.Split ('/');
		var level = Engine.Roots.Select (o => o.transform);
		Transform found = null;
		foreach (string name in names) {
			var matches = level.Where (t => t.name == name).ToList ();
			found = matches.FirstOrDefault (t => t.gameObject.activeSelf) ?? matches.FirstOrDefault ();
			if (found == null) {
				return null;
			}
			level = found.Cast<Transform> ();
		}
		return found.gameObject;
	}

	/// <summary>An active object and what a person sees or hears of it, then its active children.</summary>
	static void Show (GameObject go, int depth)
	{
		if (!go.activeSelf) {
			return;
		}
		StringBuilder line = new StringBuilder (new string (' ', depth * 2) + go.name);
		foreach (Component c in go.GetComponents<Component> ()) {
			if (c is Text text) {
				line.Append (" \"" + text.text + "\"");
			}
			if (c is Image image) {
				Sprite sprite = image.overrideSprite ?? image.sprite;
				line.Append (sprite != null ? " sprite " + sprite.name : "");
				line.Append (image.fillAmount < 1 ? " fill " + Number (image.fillAmount) : "");
			}
			if (c is Graphic graphic && graphic.alpha < 1) {
				line.Append (" alpha " + Number (graphic.alpha));
			}
			if (c is Slider slider) {
				line.Append (" value " + Number (slider.value));
			}
			if (c is AudioSource audio && audio.playing != null) {
				line.Append (" playing " + audio.playing.name);
			}
			if (c is Animator animator) {
				line.Append (animator.lastTrigger != null ? " trigger " + animator.lastTrigger : "");
				foreach (var pair in animator.integers) {
					line.Append (" " + pair.Key + "=" + pair.Value);
				}
			}
		}
		Transform t = go.transform;
		line.Append (t.localPosition != Vector3.zero ? " at " + t.localPosition : "");
		line.Append (t.localEulerAngles != Vector3.zero ? " rotation " + t.localEulerAngles : "");
		line.Append (t.localScale != Vector3.one ? " scale " + t.localScale : "");
		Console.WriteLine (line);
		foreach (Transform child in t) {
			Show (child.gameObject, depth + 1);
		}
	}

	static string Number (float value)
	{
		return value.ToString ("0.##", CultureInfo.InvariantCulture);
	}
}
