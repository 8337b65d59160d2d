// The host's part: registers the scenes, loads Logo, then runs one input command a line from
// standard input, as the player and the device would, and saves PlayerPrefs at the end.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program {
	static void Main() {
		Scenes.Register();
		Application.LoadLevel("Logo");
		// The first Frame carries out the pending Logo load, then runs Start and Update once, so
		// the scene's objects exist before the first command looks them up.
		Host.Frame();
		string line;
		while ((line = Console.ReadLine()) != null) Run(line);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Invariant culture, so "0.5" parses the same on a machine whose locale uses a decimal comma.
	/// </summary>
	static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	public static void Run(string line) {
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return;
		// The second word is looked up as an object name for every command, even where it is a
		// number, as for wait and tap.
		GameObject o = w.Length > 1 ? GameObject.Find(w[1]) : null;
		// Mouse messages reach only an object with an enabled collider, as Unity's pointer events
		// need a collider to hit.
		bool clickable = o != null && o.collider != null && o.collider.enabled;
		switch (w[0]) {
		// Seconds become frames at 60 a second, rounded: wait 0.5 runs 30 frames, and wait 0.01
		// rounds 0.6 up to one frame.
		case "wait": for (int i = (int)Math.Round(F(w[1]) * 60); i > 0; i--) Host.Frame(); break;
		case "click": if (clickable) Host.Send(o, "OnMouseDown"); break;
		case "enter": if (clickable) Host.Send(o, "OnMouseEnter"); break;
		case "exit": if (clickable) Host.Send(o, "OnMouseExit"); break;
		case "tap": Host.Tap(F(w[1]), F(w[2])); break;
		case "touch": Host.Touch(F(w[1]), F(w[2])); break;
		case "release": Host.Release(); break;
		case "tilt": Host.Tilt(F(w[1])); break;
		// With a name, describes that object or reports it missing; alone, lists the level, the
		// latest GUI labels and every shown text.
		case "show": Console.WriteLine(w.Length > 1 ? Describe(w[1], o) : Show()); break;
		default: Console.WriteLine("unknown command: " + line); break;
		}
	}

	static string Text(GameObject o) {
		TextMesh mesh = o.GetComponent<TextMesh>();
		// A TextMesh's text wins over a GUIText's; null when the object has neither.
		return mesh != null ? mesh.text : o.guiText != null ? o.guiText.text : null;
	}

	static bool Shown(GameObject o) {
		// A TextMesh counts as shown by its renderer, anything else by an enabled GUIText.
		return o.GetComponent<TextMesh>() != null ? o.renderer.enabled : o.guiText != null && o.guiText.enabled;
	}

	static string Show() {
		// Host clears labels just before each frame's OnGUI, so these are the ones drawn in the
		// latest frame.
		return "level " + Application.loadedLevelName + string.Concat(Host.labels.Select(l => "\nlabel " + l))
			+ string.Concat(Host.Live().Where(o => Shown(o) && Text(o) != null).Select(o => "\n" + o.name + ": " + Text(o)));
	}

	static string Describe(string name, GameObject o) {
		if (o == null) return name + " not found";
		Renderer r = o.renderer;
		string text = Text(o);
		// Each part appears only for what the object has, e.g. "eng (0.00, 0.00, 0.00) renderer on
		// RGBA(1.00, 1.00, 1.00, 1.00) texture eng collider on".
		return name + " " + o.transform.position + (r == null ? "" : " renderer " + (r.enabled ? "on" : "off") + " " + r.material.color
			+ " texture " + (r.material.mainTexture == null ? "none" : r.material.mainTexture.name))
			+ (o.collider == null ? "" : " collider " + (o.collider.enabled ? "on" : "off")) + (text == null ? "" : " text \"" + text + "\"");
	}
}
