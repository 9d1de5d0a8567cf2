// Stand-in for the Unity engine: Component, Behaviour and MonoBehaviour (coroutines, Invoke).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		GameObject owner;
		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }

		internal void Attach(GameObject go) { owner = go; }
		internal virtual void ResetEngineState() { destroyed = false; }

		public T GetComponent<T>() { return owner.GetComponent<T>(); }
		public Component GetComponent(Type type) { return owner.GetComponent(type); }
		public T[] GetComponents<T>() { return owner.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return owner.GetComponentInChildren<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive) { return owner.GetComponentInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>() { return owner.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return owner.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>() { return owner.GetComponentInParent<T>(); }
		/// <summary>
		/// An undefined tag only compares false here, unlike Unity, which throws for a tag that is
		/// not defined.
		/// </summary>
		public bool CompareTag(string t) { return owner.tag == t; }
		public void SendMessage(string methodName) { owner.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { owner.SendMessage(methodName, value); }
		public void SendMessage(string methodName, SendMessageOptions options) { owner.SendMessage(methodName, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { owner.SendMessage(methodName, value, options); }
	}

	public class Behaviour : Component
	{
		bool on = true;
		public virtual bool enabled
		{
			get { return on; }
			set { if (on == value) return; on = value; Host.Refresh(gameObject); }
		}
	}

	public class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal IEnumerator routine;
		internal bool done;
		internal Func<bool> waitUntil;
		internal int frame;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, enableCalled;
		internal List<Coroutine> coroutines = new List<Coroutine>();
		internal List<Host.Invocation> invokes = new List<Host.Invocation>();

		internal override void ResetEngineState()
		{
			base.ResetEngineState();
			awoken = started = enableCalled = false;
			coroutines = new List<Coroutine>();
			invokes = new List<Host.Invocation>();
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			var co = new Coroutine { owner = this, routine = routine };
			co.stack.Push(routine);
			coroutines.Add(co);
			Host.Step(co);
			return co;
		}
		public void StopCoroutine(Coroutine routine) { if (routine != null) { routine.done = true; coroutines.Remove(routine); } }
		public void StopAllCoroutines() { foreach (Coroutine c in coroutines) c.done = true; coroutines.Clear(); }

		/// <summary>
		/// A method name with no matching method is dropped silently when due here, unlike Unity,
		/// which logs an error that it couldn't be called.
		/// </summary>
		public void Invoke(string methodName, float time) { invokes.Add(new Host.Invocation { method = methodName, due = Time.time + time, rate = -1 }); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { invokes.Add(new Host.Invocation { method = methodName, due = Time.time + time, rate = repeatRate }); }
	}
}
