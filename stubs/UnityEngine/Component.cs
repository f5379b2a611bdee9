// Stand-in for UnityEngine.Component, Behaviour and MonoBehaviour: the object a component sits on, its enabled flag and coroutines; the frame loop that calls their messages is in StandIn.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject go;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go == null ? null : go.transform; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public override string name { get { return go == null ? base.name : go.name; } set { if (go == null) base.name = value; else go.name = value; } }

		public bool CompareTag(string t) { return go.CompareTag(t); }
		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }
		public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }
		public void SendMessage(string methodName) { go.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }
	}

	public class Behaviour : Component
	{
		bool _enabled = true;

		public bool enabled {
			get { return _enabled; }
			set {
				if (_enabled == value) return;
				_enabled = value;
				MonoBehaviour mb = this as MonoBehaviour;
				if (mb != null && mb.awoken && go.activeInHierarchy) StandIn.Message(mb, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal readonly Stack<IEnumerator> routines = new Stack<IEnumerator>();	// top: a nested routine run first
		internal Coroutine waitFor;
		internal float waitUntil;
		internal int born;	// the frame it started in: it goes on from the next one
		internal bool done;
		internal string name;	// the method that StartCoroutine(string) started
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public Coroutine StartCoroutine(IEnumerator routine) { return StandIn.Run(this, routine); }

		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = StandIn.Method(GetType(), methodName);
			if (m == null) throw new MissingMethodException(GetType().Name, methodName);
			Coroutine c = StartCoroutine((IEnumerator)StandIn.Call(m, this, m.GetParameters().Length == 0 ? null : new object[] { value }));
			c.name = methodName;
			return c;
		}

		// Ends every coroutine of this behaviour that StartCoroutine(methodName) started.
		public void StopCoroutine(string methodName) { StandIn.Stop(this, methodName); }
	}
}
