// Stand-in for UnityEngine.GameObject: a real tree of named, tagged objects with components and an active flag; no layers, no scenes beyond the one open, no serialization.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true;
		internal bool template;			// a prefab asset: not in the live world
		internal Func<GameObject> prefab;	// set on templates of registered prefabs
		internal bool keep;				// DontDestroyOnLoad
		Transform _transform;

		public string tag = "Untagged";

		public GameObject() : this("New Game Object") {}

		public GameObject(string name, params Type[] types)
		{
			this.name = name;
			template = StandIn.templating > 0;
			_transform = (Transform)AddComponent(typeof(Transform));
			if (!template) StandIn.objects.Add(this);
			foreach (Type t in types) AddComponent(t);
		}

		public Transform transform { get { return _transform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy {
			get { return active && !destroyed && !template && (_transform.parent == null || _transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (active == value) return;
			bool was = activeInHierarchy;
			active = value;
			if (was != activeInHierarchy) StandIn.Activated(this, !was);
		}

		public bool CompareTag(string t) { return tag == t; }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.type) == null) AddComponent(r.type);
			Component c = (Component)Activator.CreateInstance(type, true);
			c.go = this;
			components.Add(c);
			if (c is MonoBehaviour) StandIn.Added((MonoBehaviour)c);
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
				if (c is T && !c.destroyed) return (T)(object)c;
			return default(T);
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}

		public T GetComponentInChildren<T>()
		{
			List<T> all = new List<T>();
			Collect(all, true);
			return all.Count > 0 ? all[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>()
		{
			List<T> all = new List<T>();
			Collect(all, false);
			return all.ToArray();
		}

		void Collect<T>(List<T> into, bool first)
		{
			foreach (Component c in components)
				if (c is T && !c.destroyed) {
					into.Add((T)(object)c);
					if (first) return;
				}
			foreach (Transform child in _transform.children) {
				if (!child.gameObject.active) continue;
				child.gameObject.Collect(into, first);
				if (first && into.Count > 0) return;
			}
		}

		public T GetComponentInParent<T>()
		{
			for (Transform t = _transform; t != null; t = t.parent) {
				T c = t.gameObject.GetComponent<T>();
				if (c != null) return c;
			}
			return default(T);
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null); }

		public void SendMessage(string methodName, object value)
		{
			bool found = false;
			foreach (Component c in components.ToArray()) {
				if (!(c is MonoBehaviour) || c.destroyed) continue;
				MethodInfo m = StandIn.Method(c.GetType(), methodName);
				if (m == null) continue;
				found = true;
				StandIn.Call(m, c, m.GetParameters().Length == 0 ? null : new object[] { value });
			}
			if (!found) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		// Active live objects with that name; "Parent/Child" looks for a path.
		public static GameObject Find(string name)
		{
			foreach (GameObject go in StandIn.objects)
				if (go.activeInHierarchy && (name.Contains("/") ? go.transform.Path() == name.TrimStart('/') || go.transform.Path().EndsWith("/" + name) : go.name == name))
					return go;
			return null;
		}

		/// <summary>
		/// A tag that is not defined gives an empty array here, unlike Unity, which throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject go in StandIn.objects)
				if (go.activeInHierarchy && go.tag == tag) found.Add(go);
			return found.ToArray();
		}
	}
}
