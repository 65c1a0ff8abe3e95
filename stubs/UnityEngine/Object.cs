// Stand-in for the Unity engine (UnityEngine): Object (identity, null-on-destroy, Instantiate, Destroy) and the script attributes.
using System;

namespace UnityEngine
{
	/// <summary>
	/// Gives each object an id used as its hash and a destroyed flag that makes it equal null, and
	/// hands Instantiate and Destroy to Runtime.
	/// </summary>
	public class Object
	{
		static int nextId;
		readonly int m_Id = ++nextId;
		string m_Name = "";
		internal bool destroyed;

		public virtual string name
		{
			get { return m_Name; }
			set { m_Name = value; }
		}

		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		static bool Alive(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

		// A destroyed object compares equal to null, as the engine's.
		public static bool operator ==(Object x, Object y)
		{
			bool xa = Alive(x), ya = Alive(y);
			if (!xa || !ya) return !xa && !ya;
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y) { return !(x == y); }

		public static implicit operator bool(Object o) { return Alive(o); }

		public override bool Equals(object o)
		{
			if (o == null || o is Object) return this == (Object)o;
			return false;
		}

		public override int GetHashCode() { return m_Id; }

		public static Object Instantiate(Object original)
		{
			return Runtime.Instantiate(original, false, Vector3.zero, Quaternion.identity);
		}

		public static void Destroy(Object obj) { Destroy(obj, 0f); }

		public static void Destroy(Object obj, float t)
		{
			if (!Alive(obj)) return;
			Runtime.QueueDestroy(obj, t);
		}

		public static void DestroyObject(Object obj) { Destroy(obj, 0f); }

		// The first component of that type on an active object of the scene, or null.
		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in Runtime.objects)
			{
				if (go.destroyed || go.isPrefab || !go.activeInHierarchy) continue;
				foreach (Component c in go.components)
				{
					if (!c.destroyed && type.IsInstanceOfType(c)) return c;
				}
			}
			return null;
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			Component c = target as Component;
			if (c != null) go = c.gameObject;
			if (go != null) go.transform.root.gameObject.keepOnLoad = true;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;
		/// <summary>
		/// Unity's RequireComponent also takes two or three types; this one takes only one.
		/// </summary>
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}

}
