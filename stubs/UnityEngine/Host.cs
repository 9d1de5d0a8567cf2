// Stand-in for the Unity engine: the host API that does the engine's part for the example and the tests
// (frames, contacts between colliders, key presses, prefabs, the scene build list, reset).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		internal class Invocation { public string method; public float due, rate; }

		public static float FrameTime = 0.02f;
		public static bool QuitRequested;
		public static readonly List<string> OpenedUrls = new List<string>();
		public static readonly List<Exception> Exceptions = new List<Exception>();
		internal static float levelLoadTime;
		static double clock;
		static List<GameObject> scene = new List<GameObject>();
		static List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
		static HashSet<KeyCode> pressed = new HashSet<KeyCode>();
		static List<KeyValuePair<string, Action>> buildList = new List<KeyValuePair<string, Action>>();
		static object pendingLoad;

		internal static IEnumerable<GameObject> SceneObjects() { return scene.Where(g => !g.destroyed).ToList(); }

		// ---- host API ----
		public static void Frame()
		{
			Input.down = new HashSet<KeyCode>(pressed);
			pressed.Clear();
			Time.frameCount++;
			clock += Time.deltaTime;
			Time.time = (float)clock;
			for (bool more = true; more; )
			{
				more = false;
				foreach (MonoBehaviour mb in Live())
					if (!mb.started && mb.enabled) { mb.started = true; more = true; Call(mb, "Start", null, false); }
			}
			// FixedUpdate runs exactly once per frame here, unlike Unity, which runs it zero or
			// more times a frame on its fixed time step.
			Each("FixedUpdate");
			Each("Update");
			foreach (MonoBehaviour mb in Live()) RunInvokes(mb);
			foreach (MonoBehaviour mb in Live())
				foreach (Coroutine co in mb.coroutines.ToArray())
					if (!co.done && co.frame < Time.frameCount && (co.waitUntil == null || co.waitUntil())) Step(co);
			Each("LateUpdate");
			Input.down.Clear();
			foreach (var d in doomed.ToArray())
				if (d.Value <= Time.time + 1e-4f) { doomed.Remove(d); DestroyNow(d.Key); }
			if (pendingLoad != null) LoadNow();
		}

		public static void Run(float seconds)
		{
			int frames = (int)Math.Round(seconds / FrameTime);
			for (int i = 0; i < frames; i++) Frame();
		}

		public static void Press(KeyCode key) { pressed.Add(key); }

		public static GameObject MakePrefab(GameObject go)
		{
			go.prefab = true;
			Refresh(go);
			return go;
		}

		public static void AddScene(string name, Action builder) { buildList.Add(new KeyValuePair<string, Action>(name, builder)); }

		public static void BeginContact(Collider a, Collider b) { BeginContact(a, b, Vector3.zero, a.transform.position); }
		public static void BeginContact(Collider a, Collider b, Vector3 relativeVelocity, Vector3 point) { Contact(a, b, "Enter", relativeVelocity, point); }
		public static void StayContact(Collider a, Collider b) { Contact(a, b, "Stay", Vector3.zero, a.transform.position); }
		public static void EndContact(Collider a, Collider b) { Contact(a, b, "Exit", Vector3.zero, a.transform.position); }

		public static void Reset()
		{
			foreach (GameObject go in scene) { go.destroyed = true; foreach (Component c in go.components) c.destroyed = true; }
			scene = new List<GameObject>();
			doomed.Clear();
			pressed.Clear();
			Input.down.Clear();
			buildList.Clear();
			pendingLoad = null;
			clock = 0;
			Time.time = levelLoadTime = 0f;
			Time.frameCount = 0;
			Time.timeScale = 1f;
			Application.loadedLevel = 0;
			Application.loadedLevelName = "";
			QuitRequested = false;
			OpenedUrls.Clear();
			Exceptions.Clear();
			PlayerPrefs.DeleteAll();
			QualitySettings.ResetForHost();
			AudioListener.ResetForHost();
			Advertisements.Advertisement.ResetForHost();
			Social.ResetForHost();
		}

		// ---- engine internals ----
		static void Contact(Collider a, Collider b, string phase, Vector3 relativeVelocity, Vector3 point)
		{
			// No Rigidbody is needed on either side here, unlike Unity, where trigger and
			// collision messages are only sent when at least one of the pair has a Rigidbody.
			if (!Touchable(a) || !Touchable(b)) return;
			if (a.isTrigger || b.isTrigger)
			{
				Deliver(a, "OnTrigger" + phase, b);
				Deliver(b, "OnTrigger" + phase, a);
				return;
			}
			Deliver(a, "OnCollision" + phase, Hit(a, b, relativeVelocity, point));
			Deliver(b, "OnCollision" + phase, Hit(b, a, relativeVelocity, point));
		}

		static bool Touchable(Collider c)
		{
			Rigidbody rb = c.attachedRigidbody;
			return c && c.enabled && c.gameObject.activeInHierarchy && (rb == null || rb.detectCollisions);
		}

		static Collision Hit(Collider self, Collider other, Vector3 relativeVelocity, Vector3 point)
		{
			// The normal is the direction between the two transforms' positions here, not from the
			// colliders' shapes as in Unity's physics.
			Vector3 normal = (self.transform.position - other.transform.position).normalized;
			var contact = new ContactPoint { point = point, normal = normal, thisCollider = self, otherCollider = other };
			return new Collision { collider = other, relativeVelocity = relativeVelocity, contacts = new[] { contact } };
		}

		static void Deliver(Collider self, string message, object arg)
		{
			var targets = new List<GameObject> { self.gameObject };
			Rigidbody rb = self.attachedRigidbody;
			if (rb != null && rb.gameObject != self.gameObject) targets.Add(rb.gameObject);
			foreach (GameObject go in targets) go.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
		}

		internal static void RequestLoad(object scene) { pendingLoad = scene; }

		static void LoadNow()
		{
			object wanted = pendingLoad;
			pendingLoad = null;
			int index = wanted is int i ? i : buildList.FindIndex(s => s.Key == (string)wanted);
			if (index < 0 || index >= buildList.Count)
			{
				Debug.LogError("Scene '" + wanted + "' couldn't be loaded because it has not been added to the build settings");
				return;
			}
			foreach (GameObject go in scene.Where(g => g.transform.parent == null && !g.destroyed).ToList()) DestroyNow(go);
			Application.loadedLevel = index;
			Application.loadedLevelName = buildList[index].Key;
			levelLoadTime = Time.time;
			if (buildList[index].Value == null) Console.WriteLine("Scene '" + buildList[index].Key + "' loaded: no builder for it here.");
			else buildList[index].Value();
		}

		internal static void AddToScene(GameObject top)
		{
			foreach (GameObject go in top.GetComponentsInChildren<Transform>(true).Select(t => t.gameObject))
				if (!scene.Contains(go)) scene.Add(go);
			Refresh(top);
		}

		// Brings Awake/OnEnable/OnDisable of a tree in line with its active and enabled state.
		internal static void Refresh(GameObject top)
		{
			if (top.destroyed) return;
			foreach (Transform t in top.GetComponentsInChildren<Transform>(true))
			{
				GameObject go = t.gameObject;
				foreach (Component c in go.components.ToArray())
				{
					if (!(c is MonoBehaviour mb) || mb.destroyed) continue;
					bool live = go.activeInHierarchy;
					if (live && !mb.awoken) { mb.awoken = true; Call(mb, "Awake", null, false); }
					bool on = go.activeInHierarchy && mb.enabled && !mb.destroyed;
					if (on && !mb.enableCalled) { mb.enableCalled = true; Call(mb, "OnEnable", null, false); }
					else if (!on && mb.enableCalled)
					{
						mb.enableCalled = false;
						Call(mb, "OnDisable", null, false);
						if (!go.activeInHierarchy) mb.StopAllCoroutines();
					}
				}
			}
		}

		internal static void ScheduleDestroy(Object obj, float due) { doomed.Add(new KeyValuePair<Object, float>(obj, due)); }

		internal static void DestroyNow(Object obj)
		{
			if (!obj) return;
			if (obj is GameObject go)
			{
				Transform[] tree = go.GetComponentsInChildren<Transform>(true);
				foreach (Transform t in tree) foreach (Component c in t.gameObject.components.ToArray()) End(c);
				foreach (Transform t in tree) t.gameObject.destroyed = true;
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				scene.RemoveAll(g => g.destroyed);
			}
			else if (obj is Component c && !(c is Transform))
			{
				End(c);
				c.gameObject.components.Remove(c);
			}
			else obj.destroyed = true;
		}

		static void End(Component c)
		{
			if (c is MonoBehaviour mb)
			{
				if (mb.enableCalled) { mb.enableCalled = false; Call(mb, "OnDisable", null, false); }
				mb.StopAllCoroutines();
				mb.invokes.Clear();
				if (mb.awoken) Call(mb, "OnDestroy", null, false);
			}
			c.destroyed = true;
		}

		static List<MonoBehaviour> Live()
		{
			var list = new List<MonoBehaviour>();
			foreach (GameObject go in scene.ToArray())
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is MonoBehaviour mb && !mb.destroyed) list.Add(mb);
			return list;
		}

		static void Each(string method)
		{
			foreach (MonoBehaviour mb in Live())
				if (mb.started && mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Call(mb, method, null, false);
		}

		static void RunInvokes(MonoBehaviour mb)
		{
			foreach (Invocation inv in mb.invokes.ToArray())
			{
				if (inv.due > Time.time + 1e-4f || !mb.invokes.Contains(inv)) continue;
				if (inv.rate <= 0f) mb.invokes.Remove(inv);
				else inv.due += inv.rate;
				if (!mb.destroyed) Call(mb, inv.method, null, true);
			}
		}

		internal static void Step(Coroutine co)
		{
			co.frame = Time.frameCount;
			co.waitUntil = null;
			while (!co.done)
			{
				IEnumerator top = co.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Report(e); more = false; co.stack.Clear(); }
				if (!more)
				{
					if (co.stack.Count > 0) co.stack.Pop();
					if (co.stack.Count == 0) { co.done = true; co.owner.coroutines.Remove(co); }
					continue;
				}
				object current = top.Current;
				if (current is IEnumerator nested) { co.stack.Push(nested); continue; }
				// Any yield other than a nested routine, a Coroutine or WaitForSeconds resumes in
				// the next frame here, so WaitForEndOfFrame waits a whole frame, unlike Unity,
				// which resumes it at the end of the current frame.
				if (current is Coroutine other) co.waitUntil = () => other.done;
				else if (current is WaitForSeconds w)
				{
					float due = Time.time + w.seconds;
					co.waitUntil = () => Time.time + 1e-4f >= due;
				}
				return;
			}
		}

		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		internal static MethodInfo Method(object target, string name, int args)
		{
			string key = target.GetType().FullName + "." + name + "/" + args;
			if (methods.TryGetValue(key, out MethodInfo found)) return found;
			for (Type t = target.GetType(); t != null && found == null; t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args);
			return methods[key] = found;
		}

		// Calls a method by name as Unity does for messages: with the argument when it takes one, else without.
		internal static bool Call(MonoBehaviour mb, string name, object arg, bool message)
		{
			MethodInfo m = arg != null ? Method(mb, name, 1) ?? Method(mb, name, 0) : Method(mb, name, 0) ?? (message ? Method(mb, name, 1) : null);
			object[] args = m != null && m.GetParameters().Length == 1 ? new[] { arg } : null;
			if (m == null) return false;
			try
			{
				object result = m.Invoke(mb, args);
				if (result is IEnumerator routine && !mb.destroyed) mb.StartCoroutine(routine);
			}
			catch (TargetInvocationException e) { Report(e.InnerException); }
			return true;
		}

		static void Report(Exception e)
		{
			Exceptions.Add(e);
			Console.Error.WriteLine(e);
		}
	}
}
