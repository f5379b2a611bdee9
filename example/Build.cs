using System;
using System.Reflection;
using UnityEngine;

// Helpers for the scene and prefab builders: objects with components, and the blank objects a scene would have wired.
public static class Build
{
	public static GameObject Obj(string name, params Type[] components)
	{
		return new GameObject(name, Array.FindAll(components, delegate (Type t) { return t != null; }));
	}

	public static GameObject Child(GameObject parent, string name, params Type[] components)
	{
		GameObject go = Obj(name, components);
		go.transform.parent = parent.transform;
		return go;
	}

	// Every null public field of a Unity object type, on each behaviour of go, gets a blank object of that type named after
	// the field (a child object, with that component if it is one). Arrays are left alone.
	public static GameObject Wire(GameObject go)
	{
		foreach (MonoBehaviour b in go.GetComponentsInChildren<MonoBehaviour>()) {
			if (b.gameObject != go) continue;
			foreach (FieldInfo f in b.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
				Type t = f.FieldType;
				if (!typeof(UnityEngine.Object).IsAssignableFrom(t) || t.IsAbstract || (UnityEngine.Object)f.GetValue(b) != null) continue;
				if (t == typeof(GameObject)) f.SetValue(b, Child(go, f.Name));
				else if (typeof(Component).IsAssignableFrom(t)) {
					GameObject child = Child(go, f.Name);
					f.SetValue(b, child.GetComponent(t) ?? child.AddComponent(t));
				}
				else if (t.GetConstructor(Type.EmptyTypes) != null) {
					UnityEngine.Object o = (UnityEngine.Object)Activator.CreateInstance(t);
					o.name = f.Name;
					f.SetValue(b, o);
				}
			}
		}
		return go;
	}
}
