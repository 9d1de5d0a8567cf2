// Stand-in for the Unity engine: GameObject, its components, activation and messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool prefab;
		bool active = true;
		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; private set; }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name, params Type[] types)
		{
			this.name = name;
			transform = new Transform();
			transform.Attach(this);
			components.Add(transform);
			Host.AddToScene(this);
			foreach (Type t in types) AddComponent(t);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy
		{
			get
			{
				if (!active || destroyed) return false;
				Transform p = transform.parent;
				return p != null ? p.gameObject.activeInHierarchy : !prefab;
			}
		}
		public void SetActive(bool value)
		{
			if (active == value) return;
			active = value;
			Host.Refresh(this);
		}
		public bool CompareTag(string t) { return tag == t; }

		internal Component GetComponentAt(int i) { return components[i]; }
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type);
			c.Attach(this);
			if (c is RectTransform rect)
			{
				// A UI object's Transform becomes a RectTransform, keeping its pose and place in the tree.
				Transform old = transform;
				rect.localPosition = old.localPosition; rect.localRotation = old.localRotation; rect.localScale = old.localScale;
				rect.children = old.children;
				foreach (Transform child in rect.children) child.parentTransform = rect;
				rect.parentTransform = old.parentTransform;
				if (old.parentTransform != null) old.parentTransform.children[old.parentTransform.children.IndexOf(old)] = rect;
				components[0] = transform = rect;
				return rect;
			}
			components.Add(c);
			Host.Refresh(this);
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type) { return components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed); }
		public T[] GetComponents<T>() { return components.Where(c => c is T && !c.destroyed).Cast<T>().ToArray(); }
		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
		// The object it is called on is searched even when inactive, as Unity documents; its children only when active or includeInactive.
		public T GetComponentInChildren<T>(bool includeInactive) { return GetComponents<T>().Concat(GetComponentsInChildren<T>(includeInactive)).FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			var found = new List<T>();
			Gather(transform, includeInactive, found);
			return found.ToArray();
		}
		static void Gather<T>(Transform t, bool includeInactive, List<T> into)
		{
			if (!includeInactive && !t.gameObject.activeInHierarchy) return;
			into.AddRange(t.gameObject.GetComponents<T>());
			foreach (Transform child in t.children) Gather(child, includeInactive, into);
		}
		/// <summary>
		/// Inactive objects are searched here too, unlike Unity, whose GetComponentInParent returns
		/// only components on active objects.
		/// </summary>
		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				T c = t.gameObject.GetComponent<T>();
				if (c != null && !c.Equals(null)) return c;
			}
			return default(T);
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if (!activeInHierarchy) return;
			bool received = false;
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour mb && !mb.destroyed && Host.Call(mb, methodName, value, true)) received = true;
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find(string name)
		{
			if (name.Contains("/"))
			{
				string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
				GameObject root = Host.SceneObjects().FirstOrDefault(g => g.transform.parent == null && g.name == parts[0] && g.activeInHierarchy);
				Transform t = root != null ? root.transform.Find(parts[1]) : null;
				return t != null && t.gameObject.activeInHierarchy ? t.gameObject : null;
			}
			return Host.SceneObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}
		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
		public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
		/// <summary>
		/// A tag that is not defined gives an empty array here (and null from FindWithTag), unlike
		/// Unity, which throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Host.SceneObjects().Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
		}
	}
}
