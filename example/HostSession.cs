/*
 * Drives the game's scripts without the Unity player, through the static StandIn world. The
 * constructor resets that world, sets its save path, runs every Register_ method of Scenes to
 * register scenes and prefabs, then loads Init and settles. Execute captures everything one
 * command line prints: Split breaks the line into words and Run sends them to scene loading,
 * method calls, frames, swipes or a listing of the UI. Settle watches StandIn's opened counter to
 * decide how many frames to run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;

public class HostSession
{
	/// <summary>
	/// With no SAVE_DIR environment variable, saves go to a "save" folder under the current
	/// directory.
	/// </summary>
	public HostSession() : this(Environment.GetEnvironmentVariable("SAVE_DIR") ?? Path.Combine(Directory.GetCurrentDirectory(), "save")) {}

	// A fresh world saving under dataPath; opens the player's first scene and lets Init run.
	public HostSession(string dataPath)
	{
		StandIn.Reset();
		StandIn.DataPath = dataPath;
		// Static methods of Scenes are found by their Register_ prefix, private ones included, so
		// a new Register_ method runs with no other wiring.
		foreach (MethodInfo m in typeof(Scenes).GetMethods(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public))
			if (m.Name.StartsWith("Register_")) m.Invoke(null, null);
		SceneManager.LoadScene("Init");
		Settle();
	}

	// Runs one command and returns what it printed, errors included.
	public string Execute(string line)
	{
		StringWriter output = new StringWriter();
		// Both writers are kept so the finally block can restore them even when the command
		// throws. Errors go to the same buffer and are returned with the output.
		TextWriter console = Console.Out, errors = Console.Error;
		Console.SetOut(output);
		Console.SetError(output);
		try { Run(Split(line)); }
		catch (Exception e) {
			// Call runs methods through MethodInfo.Invoke, which wraps whatever they throw.
			// Unwrapping reports the method's own exception type and message.
			if (e is TargetInvocationException) e = e.InnerException;
			Console.WriteLine("error: " + e.GetType().Name + ": " + e.Message);
		}
		finally {
			Console.SetOut(console);
			Console.SetError(errors);
		}
		return output.ToString();
	}

	void Run(List<string> w)
	{
		// A line with too few words throws on the missing index, for example "scene" alone, and
		// Execute reports that as an error line.
		if (w.Count == 0) return;
		switch (w[0]) {
		case "scene":
			// Views named in MenuViews print a note instead of loading.
			if (Array.IndexOf(Scenes.MenuViews, w[1]) >= 0) {
				Console.WriteLine(w[1] + " opens from CompetitionMenu");
				break;
			}
			SceneManager.LoadScene(w[1]);
			Settle();
			break;
		case "call":
			Call(w[1], w.GetRange(2, w.Count - 2));
			Settle();
			break;
		case "frames":
			StandIn.Frames(int.Parse(w[1]));
			break;
		case "swipe":
			Vector2 a = new Vector2(F(w[1]), F(w[2])), b = new Vector2(F(w[3]), F(w[4]));
			// From eight words on, words 6 and 7 give the middle point; otherwise it is the
			// midpoint. For "swipe 0 0 100 0 60" the middle is (50, 0) and the swipe takes 60 ms.
			Swipe(a, w.Count > 7 ? new Vector2(F(w[6]), F(w[7])) : new Vector2((a.x + b.x) / 2, (a.y + b.y) / 2), b, int.Parse(w[5]));
			break;
		case "show":
			Show();
			break;
		default:
			Console.WriteLine("unknown command: " + w[0]);
			break;
		}
	}

	// Runs a frame, and another after each one that opened a scene, so the new scene has started.
	static void Settle()
	{
		// Frames repeat while the last one changed opened, with at most 10 frames.
		int opened, frames = 0;
		do {
			opened = StandIn.opened;
			StandIn.Frame();
		} while (opened != StandIn.opened && ++frames < 10);
	}

	static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	// OBJECT.METHOD: the first component on the live object that has the method with that many parameters.
	static void Call(string target, List<string> args)
	{
		// The last dot splits the target, so "SSEngine.PlayNextFixture" gives path "SSEngine" and
		// method "PlayNextFixture".
		int dot = target.LastIndexOf('.');
		string path = target.Substring(0, dot), name = target.Substring(dot + 1);
		GameObject go = GameObject.Find(path);
		if (go == null) throw new ArgumentException("no live object " + path);
		foreach (MonoBehaviour b in go.GetComponentsInChildren<MonoBehaviour>()) {
			if (b.gameObject != go) continue;
			// Each class from the component's own down to MonoBehaviour is searched, with private
			// methods included. The first method matching both name and argument count wins.
			for (Type t = b.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					ParameterInfo[] ps = m.GetParameters();
					if (m.Name != name || ps.Length != args.Count) continue;
					object[] values = new object[ps.Length];
					for (int i = 0; i < ps.Length; i++)
						values[i] = ps[i].ParameterType.IsEnum ? Enum.Parse(ps[i].ParameterType, args[i]) : Convert.ChangeType(args[i], ps[i].ParameterType, CultureInfo.InvariantCulture);
					object r = m.Invoke(b, values);
					// Methods that return an IEnumerator run as coroutines on later frames.
					if (r is IEnumerator) b.StartCoroutine((IEnumerator)r);
					else if (m.ReturnType != typeof(void)) Console.WriteLine("= " + r);
					return;
				}
		}
		throw new ArgumentException("no method " + name + " with " + args.Count + " argument(s) on " + path);
	}

	// One touch from a, straight to m, then straight to b, over ms milliseconds of wall time, a frame at each step.
	static void Swipe(Vector2 a, Vector2 m, Vector2 b, int ms)
	{
		// Seven frames, for i = 0 to 6. k runs from 0 to 2: a to m, then m to b. At i = 4, k =
		// 4/3, so the touch is a third of the way from m to b. With ms = 60, each pause is 10 ms.
		const int steps = 6;
		Vector2 last = a;
		for (int i = 0; i <= steps; i++) {
			if (i > 0) Thread.Sleep(ms / steps);
			float k = (float)i * 2 / steps;
			Vector2 from = k <= 1 ? a : m, to = k <= 1 ? m : b;
			if (k > 1) k -= 1;
			Vector2 p = new Vector2(from.x + (to.x - from.x) * k, from.y + (to.y - from.y) * k);
			Touch t = new Touch();
			t.position = p;
			t.deltaPosition = p - last;
			t.phase = i == 0 ? TouchPhase.Began : i == steps ? TouchPhase.Ended : TouchPhase.Moved;
			last = p;
			StandIn.SetTouches(t);
			StandIn.Frame();
		}
		// Touches are cleared after Ended, so later frames see no touch.
		StandIn.SetTouches();
	}

	// Labels, sprites and textures of the live objects, and buttons tinted other than white, one a line.
	static void Show()
	{
		Console.WriteLine("scene: " + SceneManager.GetActiveScene().name);
		foreach (GameObject go in StandIn.objects) {
			if (!go.activeInHierarchy) continue;
			foreach (UIWidget w in go.GetComponentsInChildren<UIWidget>()) {
				if (w.gameObject != go || !w.enabled) continue;
				string path = go.transform.Path();
				if (w is UILabel) Console.WriteLine(path + ": " + ((UILabel)w).text);
				else if (w is UISprite) Console.WriteLine(path + ": [sprite " + ((UISprite)w).spriteName + "]");
				else if (w is UITexture) Console.WriteLine(path + ": [texture " + (((UITexture)w).mainTexture == null ? "none" : ((UITexture)w).mainTexture.name) + "]");
			}
			UIButton button = go.GetComponent<UIButton>();
			if (button && !button.defaultColor.Equals(Color.white)) Console.WriteLine(go.transform.Path() + ": [button " + button.defaultColor + "]");
		}
	}

	// Words, with "double quotes" around one that has spaces.
	static List<string> Split(string line)
	{
		List<string> words = new List<string>();
		StringBuilder word = null;
		bool quoted = false;
		foreach (char c in line) {
			// A quote toggles quoting and opens a word, so "a b" stays one word and "" gives an
			// empty one.
			if (c == '"') { quoted = !quoted; word = word ?? new StringBuilder(); }
			else if (char.IsWhiteSpace(c) && !quoted) { if (word != null) words.Add(word.ToString()); word = null; }
			else (word = word ?? new StringBuilder()).Append(c);
		}
		if (word != null) words.Add(word.ToString());
		return words;
	}
}
