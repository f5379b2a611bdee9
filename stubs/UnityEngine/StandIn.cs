// Not Unity API: the host's hooks into the stand-in world (scenes, prefabs, input, data folder) and the frame loop that plays Unity's part; one world per process, no threads, no physics or rendering step.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;

[assembly: InternalsVisibleTo("Host")]

namespace UnityEngine
{
	public static class StandIn
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static int templating;
		internal static string pendingScene;
		internal static string activeScene = "";
		internal static int opened;	// scenes opened so far, for the host
		static int building, frame;
		static readonly List<MonoBehaviour> toAwake = new List<MonoBehaviour>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<string, Func<GameObject>> prefabs = new Dictionary<string, Func<GameObject>>();
		static readonly Dictionary<string, GameObject> templates = new Dictionary<string, GameObject>();
		static readonly Dictionary<Type, Dictionary<string, MethodInfo>> methods = new Dictionary<Type, Dictionary<string, MethodInfo>>();
		static string dataPath, resourceRoot;

		// Application.persistentDataPath; the PlayerPrefs file lives there too.
		public static string DataPath {
			get { return dataPath ?? (DataPath = Path.Combine(Directory.GetCurrentDirectory(), "save")); }
			set { Directory.CreateDirectory(value); dataPath = value; }
		}

		// Where Resources.Load finds PATH.txt text assets.
		public static string ResourceRoot {
			get { return resourceRoot ?? Path.Combine(AppContext.BaseDirectory, "Resources"); }
			set { resourceRoot = value; }
		}

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }

		public static void RegisterPrefab(string path, Func<GameObject> build)
		{
			prefabs[path] = build;
			templates.Remove(path);
		}

		public static void SetTouches(params Touch[] touches) { Input.current = touches; }

		public static void Frames(int n)
		{
			for (int i = 0; i < n; i++) Frame();
		}

		public static void Frame()
		{
			// What a call between frames destroyed goes first, as at the end of the frame that took the tap.
			DestroyDue();
			frame++;
			Time.Advance();
			List<MonoBehaviour> live = new List<MonoBehaviour>();
			foreach (GameObject go in objects)
				foreach (Component c in go.components)
					if (c is MonoBehaviour) live.Add((MonoBehaviour)c);
			foreach (MonoBehaviour b in live)
				if (!b.started && Runs(b)) {
					b.started = true;
					Message(b, "Start");
				}
			if (Time.timeScale > 0f) Each(live, "FixedUpdate");
			Each(live, "Update");
			for (int i = 0; i < coroutines.Count; i++)
				if (coroutines[i].born != frame) Step(coroutines[i]);
			coroutines.RemoveAll(delegate (Coroutine c) { return c.done; });
			Each(live, "LateUpdate");
			Settle();
		}

		// Destroys every object (DontDestroyOnLoad ones too), with OnDisable and OnDestroy as when the player quits; clears input, time and billing's purchases.
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray()) DestroyNow(go);
			templates.Clear();
			toAwake.Clear();
			coroutines.Clear();
			doomed.Clear();
			Resources.loaded.Clear();
			PlayerPrefs.file = null;
			Prime31.GoogleBilling.bought.Clear();
			pendingScene = null;
			activeScene = "";
			building = templating = frame = 0;
			Input.current = new Touch[0];
			Time.Reset();
		}

		static bool Runs(MonoBehaviour b) { return !b.destroyed && b.enabled && b.go.activeInHierarchy; }

		static void Each(List<MonoBehaviour> live, string message)
		{
			foreach (MonoBehaviour b in live)
				if (b.started && Runs(b)) Message(b, message);
		}

		// Runs the due destroys and opens a pending scene: the end of a frame.
		static void Settle()
		{
			DestroyDue();
			if (pendingScene == null) return;
			string name = pendingScene;
			pendingScene = null;
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null && !go.keep) DestroyNow(go);
			activeScene = name;
			opened++;
			Action build;
			if (scenes.TryGetValue(name, out build)) Build(delegate { build(); return null; });
		}

		static void DestroyDue()
		{
			for (int i = 0; i < doomed.Count; i++)
				if (doomed[i].Value <= Time.time) {
					Object o = doomed[i].Key;
					doomed.RemoveAt(i--);
					DestroyNow(o);
				}
		}

		internal static void DestroyLater(Object o, float delay) { doomed.Add(new KeyValuePair<Object, float>(o, Time.time + delay)); }

		static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			GameObject go = o as GameObject;
			if (o is Transform) go = ((Transform)o).gameObject;
			if (go != null) {
				foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
				bool wasActive = go.activeInHierarchy;
				foreach (Component c in go.components.ToArray()) Gone(c, wasActive);
				go.destroyed = true;
				objects.Remove(go);
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				return;
			}
			Component comp = o as Component;
			if (comp != null) {
				Gone(comp, comp.go.activeInHierarchy);
				comp.go.components.Remove(comp);
			}
			o.destroyed = true;
		}

		static void Gone(Component c, bool wasActive)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null && b.awoken) {
				if (wasActive && b.enabled) Message(b, "OnDisable");
				Message(b, "OnDestroy");
			}
			c.destroyed = true;
		}

		// Builds live objects; their Awake and OnEnable run once the whole build is done, as after a scene or prefab load.
		internal static GameObject Build(Func<GameObject> build)
		{
			building++;
			GameObject made;
			try { made = build(); }
			finally { building--; }
			if (building > 0) return made;
			while (toAwake.Count > 0) {
				MonoBehaviour[] list = toAwake.ToArray();
				toAwake.Clear();
				foreach (MonoBehaviour b in list)
					if (!b.awoken && !b.destroyed && b.go.activeInHierarchy) Wake(b);
			}
			return made;
		}

		// The template of a registered prefab: built once, outside the live world.
		internal static GameObject Template(string path)
		{
			GameObject t;
			if (templates.TryGetValue(path, out t)) return t;
			Func<GameObject> build;
			if (!prefabs.TryGetValue(path, out build)) return null;
			templating++;
			try { t = build(); }
			finally { templating--; }
			t.prefab = build;
			templates[path] = t;
			return t;
		}

		internal static void Added(MonoBehaviour b)
		{
			if (b.go.template) return;
			if (building > 0) toAwake.Add(b);
			else if (b.go.activeInHierarchy) Wake(b);
		}

		static void Wake(MonoBehaviour b)
		{
			b.awoken = true;
			Message(b, "Awake");
			if (Runs(b)) Message(b, "OnEnable");
		}

		// go's activeInHierarchy changed: wake, enable or disable the behaviours that it turned on or off.
		internal static void Activated(GameObject go, bool on)
		{
			foreach (Component c in go.components.ToArray()) {
				MonoBehaviour b = c as MonoBehaviour;
				if (b == null) continue;
				if (on && !b.awoken) {
					if (building > 0) toAwake.Add(b);
					else Wake(b);
				}
				else if (b.awoken) {
					if (!on) coroutines.ForEach(delegate (Coroutine r) { if (r.owner == b) r.done = true; });
					if (b.enabled) Message(b, on ? "OnEnable" : "OnDisable");
				}
			}
			foreach (Transform child in go.transform.children.ToArray())
				if (child.gameObject.active) Activated(child.gameObject, on);
		}

		internal static Coroutine Run(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine();
			c.owner = owner;
			c.born = frame;
			c.routines.Push(routine);
			coroutines.Add(c);
			Step(c);
			return c;
		}

		internal static void Stop(MonoBehaviour owner, string name)
		{
			coroutines.ForEach(delegate (Coroutine r) { if (r.owner == owner && r.name == name) r.done = true; });
		}

		static void Step(Coroutine c)
		{
			while (!c.done) {
				if (c.owner.destroyed || !c.owner.go.activeInHierarchy) { c.done = true; return; }
				if (c.waitFor != null && !c.waitFor.done) return;
				c.waitFor = null;
				if (Time.time + 1e-4f < c.waitUntil) return;	// float sums of 0.02 fall a little short
				IEnumerator top = c.routines.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Report(e); c.done = true; return; }
				if (!more) {
					c.routines.Pop();
					c.done = c.routines.Count == 0;
					continue;
				}
				object y = top.Current;
				if (y is WaitForSeconds) c.waitUntil = Time.time + ((WaitForSeconds)y).seconds;
				else if (y is Coroutine) { c.waitFor = (Coroutine)y; continue; }
				else if (y is IEnumerator) { c.routines.Push((IEnumerator)y); continue; }
				return;
			}
		}

		// A Unity message: called on the behaviour if its class declares it (public or not, no parameters); an exception is logged, as Unity does.
		internal static void Message(MonoBehaviour b, string name)
		{
			MethodInfo m = Method(b.GetType(), name);
			if (m == null || m.GetParameters().Length != 0) return;
			try {
				IEnumerator r = m.Invoke(b, null) as IEnumerator;
				if (r != null) Run(b, r);
			}
			catch (TargetInvocationException e) { Report(e.InnerException); }
		}

		static void Report(Exception e) { Console.Error.WriteLine(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace); }

		// The most derived method of that name, public or not, below MonoBehaviour.
		internal static MethodInfo Method(Type type, string name)
		{
			Dictionary<string, MethodInfo> known;
			if (!methods.TryGetValue(type, out known)) methods[type] = known = new Dictionary<string, MethodInfo>();
			MethodInfo m;
			if (known.TryGetValue(name, out m)) return m;
			for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (mi.Name == name) { m = mi; break; }
			known[name] = m;
			return m;
		}

		// Invokes m and throws what it throws, not a TargetInvocationException.
		internal static object Call(MethodInfo m, object target, object[] args)
		{
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) {
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				return null;
			}
		}
	}
}
