// Stand-in for the Unity engine (UnityEngine): Component, Behaviour, MonoBehaviour (Invoke, coroutines, messages), ScriptableObject, yield instructions.
using System;
using System.Collections;

namespace UnityEngine
{
	public class Component : Object
	{
		GameObject m_GameObject;

		internal void Attach(GameObject go) { m_GameObject = go; }

		public GameObject gameObject { get { return m_GameObject; } }
		public Transform transform { get { return m_GameObject == null ? null : m_GameObject.transform; } }

		public override string name
		{
			get { return m_GameObject == null ? base.name : m_GameObject.name; }
			set { if (m_GameObject != null) m_GameObject.name = value; else base.name = value; }
		}

		public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() { return m_GameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return m_GameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return m_GameObject.GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return m_GameObject.GetComponentsInChildren<T>(includeInactive); }

		public Renderer renderer { get { return m_GameObject.renderer; } }
		public Collider collider { get { return m_GameObject.collider; } }
		public Animation animation { get { return m_GameObject.animation; } }
	}

	public class Behaviour : Component
	{
		[SerializeField] bool m_Enabled = true;

		// Engine state: Awake ran, Start ran, OnEnable ran (and OnDisable not since).
		internal bool awoken, started, enabledState;

		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value) return;
				m_Enabled = value;
				Runtime.RefreshBehaviour(this);
			}
		}

		internal void SetEnabledRaw(bool value) { m_Enabled = value; }

		// Hooks for the engine's own behaviours (Animation...); scripts get messages instead.
		internal virtual void EngineEnable() { }
		internal virtual void EngineDisable() { }
	}

	public class MonoBehaviour : Behaviour
	{
		public void Invoke(string methodName, float time) { Runtime.AddInvoke(this, methodName, time, -1f); }

		public void InvokeRepeating(string methodName, float time, float repeatRate) { Runtime.AddInvoke(this, methodName, time, repeatRate); }

		public void CancelInvoke() { Runtime.CancelInvoke(this, null); }

		public void CancelInvoke(string methodName) { Runtime.CancelInvoke(this, methodName); }

		public Coroutine StartCoroutine(IEnumerator routine) { return Runtime.StartCoroutine(this, routine, null); }

		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

		public Coroutine StartCoroutine(string methodName, object value)
		{
			IEnumerator routine = Runtime.CallForRoutine(this, methodName, value);
			if (routine == null) return null;
			return Runtime.StartCoroutine(this, routine, methodName);
		}

		public void StopCoroutine(string methodName) { Runtime.StopCoroutines(this, methodName, null); }
	}

	public class ScriptableObject : Object
	{
		/// <summary>
		/// In this stub, CreateInstance takes only a Type or a type argument. Unity also offers an
		/// overload that takes the class name as a string.
		/// </summary>
		public static ScriptableObject CreateInstance(Type type)
		{
			ScriptableObject o = (ScriptableObject)Activator.CreateInstance(type, true);
			o.name = "";
			Runtime.CallIfPresent(o, "Awake");
			Runtime.CallIfPresent(o, "OnEnable");
			return o;
		}

		public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		internal bool done;
		internal int lastStepFrame;
		internal double resumeAt = double.NegativeInfinity;
		internal Coroutine waitingOn;
		internal Coroutine waiter;
		internal AsyncOperation waitingOp;

		internal Coroutine() { }
	}

	public class AsyncOperation : YieldInstruction
	{
		internal bool m_Done;

		/// <summary>
		/// In this stub, an AsyncOperation offers only isDone. Unity's AsyncOperation also has
		/// progress, priority and allowSceneActivation.
		/// </summary>
		public bool isDone { get { return m_Done; } }
	}
}
