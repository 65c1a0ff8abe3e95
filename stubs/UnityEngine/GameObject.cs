// Stand-in for the Unity engine (UnityEngine): GameObject (components, activation, lookups, messages).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Holds an ordered component list that always begins with the object's own Transform, and
	/// registers objects built by the public constructors with Runtime. The object counts as active
	/// in the hierarchy only when its own flag and every parent's flag are set. SetActive,
	/// AddComponent and SendMessage hand off to Runtime, which makes the lifecycle and message
	/// calls. Lookups skip destroyed components, and tree searches go depth first, this object
	/// before its children.
	/// </summary>
	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeFlag = true;
		internal bool prefabFlag;
		internal bool keepOnLoad;
		readonly Transform m_Transform;

		public string tag = "Untagged";
		public int layer;

		public GameObject(string name) : this(name, null) { }

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			m_Transform = new Transform();
			m_Transform.Attach(this);
			this.components.Add(m_Transform);
			Runtime.Register(this);
			if (components != null)
			{
				foreach (Type t in components) AddComponent(t);
			}
		}

		internal GameObject(string name, bool bare)
		{
			this.name = name;
			m_Transform = new Transform();
			m_Transform.Attach(this);
			components.Add(m_Transform);
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return m_Transform; } }

		public bool activeSelf { get { return activeFlag; } }

		public bool activeInHierarchy
		{
			get
			{
				if (destroyed) return false;
				Transform p = m_Transform.parent;
				return activeFlag && (ReferenceEquals(p, null) || p.gameObject.activeInHierarchy);
			}
		}

		[Obsolete("GameObject.active is obsolete. Use GameObject.SetActive(), GameObject.activeSelf or GameObject.activeInHierarchy.")]
		public bool active
		{
			get { return activeInHierarchy; }
			set { SetActive(value); }
		}

		// True for the objects of a prefab (made by EngineHost.CreatePrefab): no message runs on them.
		public bool isPrefab
		{
			get { return m_Transform.root.gameObject.prefabFlag; }
		}

		public void SetActive(bool value)
		{
			if (activeFlag == value) return;
			activeFlag = value;
			Runtime.Refresh(this);
		}

		// Components

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type componentType)
		{
			foreach (RequireComponent r in componentType.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (r.m_Type0 != null && GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
			}
			Component c = (Component)Activator.CreateInstance(componentType, true);
			c.Attach(this);
			components.Add(c);
			Runtime.ComponentAdded(c);
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
			{
				if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			}
			return null;
		}

		public Component GetComponent(string type)
		{
			foreach (Component c in components)
			{
				if (c.destroyed) continue;
				for (Type t = c.GetType(); t != null; t = t.BaseType)
				{
					if (t.Name == type) return c;
				}
			}
			return null;
		}

		public T[] GetComponents<T>() { return Runtime.Cast<T>(GetComponents(typeof(T))); }

		public Component[] GetComponents(Type type)
		{
			List<Component> r = new List<Component>();
			foreach (Component c in components)
			{
				if (!c.destroyed && type.IsInstanceOfType(c)) r.Add(c);
			}
			return r.ToArray();
		}

		// Depth first, this object first; only active objects unless includeInactive.
		public Component[] GetComponentsInChildren(Type type, bool includeInactive)
		{
			List<Component> r = new List<Component>();
			Collect(type, includeInactive, r, false);
			return r.ToArray();
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive) { return Runtime.Cast<T>(GetComponentsInChildren(typeof(T), includeInactive)); }

		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

		public Component GetComponentInChildren(Type type)
		{
			List<Component> r = new List<Component>();
			Collect(type, false, r, true);
			return r.Count > 0 ? r[0] : null;
		}

		public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T)); }

		bool Collect(Type type, bool includeInactive, List<Component> into, bool firstOnly)
		{
			if (destroyed || (!includeInactive && !activeInHierarchy)) return false;
			foreach (Component c in components)
			{
				if (!c.destroyed && type.IsInstanceOfType(c))
				{
					into.Add(c);
					if (firstOnly) return true;
				}
			}
			foreach (Transform child in m_Transform.ChildList())
			{
				if (child.gameObject.Collect(type, includeInactive, into, firstOnly) && firstOnly) return true;
			}
			return false;
		}

		// Messages

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = Runtime.SendMessage(this, methodName, value, value != null);
			if (!received && options == SendMessageOptions.RequireReceiver)
			{
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
			}
		}

		// Legacy shortcuts

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		// Finds an active object by name, or by a path "A/B/C" (a leading "/" means A is a root).
		public static GameObject Find(string name)
		{
			return Runtime.Find(name);
		}
	}
}
