// Stand-in for UnityEngine.Object: names, Instantiate, Destroy and Unity's null for destroyed objects; no asset database, no serialization (a copy of a registered prefab is built again, other copies are shallow).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string _name;
		internal bool destroyed;

		public virtual string name { get { return _name ?? ""; } set { _name = value; } }

		public override string ToString() { return name; }

		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = ReferenceEquals(a, null) || a.destroyed;
			bool bNull = ReferenceEquals(b, null) || b.destroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static Object Instantiate(Object original)
		{
			if (ReferenceEquals(original, null)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject go = original as GameObject;
			Component c = original as Component;
			if (c != null) go = c.gameObject;
			if (go == null) {
				Object copy = (Object)original.MemberwiseClone();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			GameObject made = StandIn.Build(delegate {
				GameObject g = go.prefab != null ? go.prefab() : Copy(go, null);
				g.name = go.name + "(Clone)";
				return g;
			});
			if (c != null) return made.GetComponent(c.GetType());
			return made;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object made = Instantiate(original);
			Transform t = made is GameObject ? ((GameObject)made).transform : made is Component ? ((Component)made).transform : null;
			if (t != null) {
				t.position = position;
				t.rotation = rotation;
			}
			return made;
		}

		// A shallow copy: same names, tags, children and components with their fields copied.
		static GameObject Copy(GameObject from, Transform parent)
		{
			GameObject go = new GameObject(from.name);
			go.tag = from.tag;
			go.SetActive(from.activeSelf);
			if (parent != null) go.transform.parent = parent;
			go.transform.localPosition = from.transform.localPosition;
			go.transform.localRotation = from.transform.localRotation;
			go.transform.localScale = from.transform.localScale;
			foreach (Component c in from.components) {
				if (c is Transform) continue;
				Component n = go.AddComponent(c.GetType());
				if (c is Behaviour) ((Behaviour)n).enabled = ((Behaviour)c).enabled;
				// All instance fields, private ones too, are copied as they are, so references
				// into the original hierarchy stay there; Unity copies serialized fields only and
				// points such references at the copy.
				for (Type t = c.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						f.SetValue(n, f.GetValue(c));
			}
			foreach (Transform child in from.transform.children.ToArray())
				Copy(child.gameObject, go.transform);
			return go;
		}

		public static void Destroy(Object obj) { Destroy(obj, 0f); }

		public static void Destroy(Object obj, float t)
		{
			if (obj) StandIn.DestroyLater(obj, t);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target is Component ? ((Component)target).gameObject : target as GameObject;
			// The root of a child is kept here; Unity keeps only root objects and warns for any
			// other.
			if (go) go.transform.root.gameObject.keep = true;
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in StandIn.objects)
				if (go.activeInHierarchy) {
					Component c = go.GetComponent(type);
					if (c) return c;
				}
			return null;
		}
	}
}
