// Stand-in for the Unity engine: the base object, with Unity's fake null, Destroy, Instantiate and Find.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int nextId;
		int id = ++nextId;
		internal bool destroyed;
		string objectName;
		public virtual string name { get { return objectName; } set { objectName = value; } }

		public int GetInstanceID() { return id; }
		public override string ToString() { return name; }
		public override bool Equals(object o) { return base.Equals(o); }
		public override int GetHashCode() { return id; }

		static bool Alive(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static implicit operator bool(Object o) { return Alive(o); }
		public static bool operator ==(Object a, Object b)
		{
			if (!Alive(a) || !Alive(b)) return !Alive(a) && !Alive(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t)
		{
			if (!Alive(obj)) return;
			Host.ScheduleDestroy(obj, Time.time + t);
		}
		public static void DestroyImmediate(Object obj) { Host.DestroyNow(obj); }

		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Instantiate((Object)original, position, rotation); }
		public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Instantiate((Object)original, parent); }
		public static Object Instantiate(Object original, Transform parent)
		{
			Object copy = Instantiate(original);
			Transform t = (copy as GameObject)?.transform ?? (copy as Component)?.transform;
			t.SetParent(parent, false);
			return copy;
		}
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object copy = Instantiate(original);
			Transform t = (copy as GameObject)?.transform ?? (copy as Component)?.transform;
			t.position = position;
			t.rotation = rotation;
			return copy;
		}
		public static Object Instantiate(Object original)
		{
			if (original is GameObject go) return CopyTree(go);
			if (original is Component c) return CopyTree(c.gameObject).GetComponentAt(c.gameObject.components.IndexOf(c));
			Object plain = (Object)original.MemberwiseClone();
			plain.id = ++nextId;
			plain.name = original.name + "(Clone)";
			return plain;
		}

		// Deep copy of a GameObject tree with its components; references inside the tree point at the copies.
		static GameObject CopyTree(GameObject root)
		{
			var map = new Dictionary<Object, Object>();
			var gos = new List<GameObject>();
			Collect(root.transform, gos);
			foreach (GameObject g in gos)
			{
				// MemberwiseClone copies every field, private and non-serialized ones included;
				// Unity copies only serialized fields and leaves the others at their initial
				// values.
				map[g] = (Object)g.MemberwiseClone();
				foreach (Component c in g.components) map[c] = (Object)c.MemberwiseClone();
			}
			foreach (var pair in map)
			{
				Object copy = pair.Value;
				copy.id = ++nextId;
				Remap(copy, map);
				if (copy is Component c) c.ResetEngineState();
			}
			var top = (GameObject)map[root];
			top.name = root.name + "(Clone)";
			top.transform.parentTransform = null;
			foreach (GameObject g in gos) ((GameObject)map[g]).prefab = false;
			Host.AddToScene(top);
			return top;
		}

		static void Collect(Transform t, List<GameObject> into)
		{
			into.Add(t.gameObject);
			foreach (Transform child in t.children) Collect(child, into);
		}

		/// <summary>
		/// Only Object references held directly in a field, an array or a generic list are
		/// redirected to the copies; Unity also redirects those inside nested serializable objects.
		/// </summary>
		static void Remap(object copy, Dictionary<Object, Object> map)
		{
			for (Type type = copy.GetType(); type != null && type != typeof(object); type = type.BaseType)
			{
				foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(copy);
					if (v is Object o && map.TryGetValue(o, out Object m)) f.SetValue(copy, m);
					else if (v is Array a && !(v is byte[]))
					{
						Array b = (Array)a.Clone();
						for (int i = 0; i < b.Length; i++)
							if (b.GetValue(i) is Object e && map.TryGetValue(e, out Object me)) b.SetValue(me, i);
						f.SetValue(copy, b);
					}
					else if (v is IList l && v.GetType().IsGenericType)
					{
						var n = (IList)Activator.CreateInstance(v.GetType());
						foreach (object e in l) n.Add(e is Object eo && map.TryGetValue(eo, out Object me) ? me : e);
						f.SetValue(copy, n);
					}
				}
			}
		}

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }
		public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }
		public static Object[] FindObjectsOfType(Type type)
		{
			var found = new List<Object>();
			foreach (GameObject go in Host.SceneObjects())
			{
				if (!go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) found.Add(go);
				foreach (Component c in go.components) if (type.IsInstanceOfType(c) && !c.destroyed) found.Add(c);
			}
			return found.ToArray();
		}
	}
}
