// Stand-in for the Unity engine (UnityEngine): the player loop (objects, messages, frames, Invoke, coroutines, destroy queue, scene loading, Instantiate).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Keeps the live objects, behaviours and colliders and drives their lifecycle by reflection.
	/// Refresh and UpdateState call Awake, OnEnable and OnDisable as activity changes, and a
	/// suspended count above zero holds these calls back while Instantiate or a scene build runs.
	/// Frame advances the clock and runs Start, Update, invokes, coroutines, animation, LateUpdate
	/// and OnGUI. It then destroys what is due, loads a pending scene and handles a pending quit.
	/// Destroyed entries stay flagged in the lists until Compact removes them at the frame's end,
	/// so every loop works on a copy of its list.
	/// </summary>
	internal static class Runtime
	{
		/// <summary>
		/// Every frame lasts exactly this long, scaled by timeScale for deltaTime, unlike Unity,
		/// where deltaTime is the measured time of the last frame; at timeScale 1, 60 Frame calls
		/// make two seconds of game time.
		/// </summary>
		internal const double FrameSeconds = 1.0 / 30.0;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Behaviour> behaviours = new List<Behaviour>();
		internal static readonly List<Collider> colliders = new List<Collider>();
		internal static int suspended;
		internal static bool inFrame;

		// Time
		internal static int frameCount;
		internal static double time;
		internal static float deltaTime, unscaledDeltaTime, timeScale = 1f;

		// Scenes and assets
		internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
		internal static string loadedScene = "";
		static string pendingLoad;
		static readonly List<AsyncOperation> pendingOps = new List<AsyncOperation>();
		internal static readonly List<GameObject> loadFirst = new List<GameObject>();
		static bool pendingQuit;
		internal static bool cancelQuit, quitRequested;

		class InvokeEntry
		{
			public MonoBehaviour owner;
			public string name;
			public double due;
			public float rate;
			public bool cancelled;
		}

		static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, double>> destroyQueue = new List<KeyValuePair<Object, double>>();

		internal static void Reset()
		{
			foreach (GameObject go in objects) { go.destroyed = true; foreach (Component c in go.components) c.destroyed = true; }
			objects.Clear();
			behaviours.Clear();
			colliders.Clear();
			suspended = 0;
			inFrame = false;
			frameCount = 0;
			time = 0;
			deltaTime = unscaledDeltaTime = 0f;
			timeScale = 1f;
			scenes.Clear();
			assets.Clear();
			loadedScene = "";
			pendingLoad = null;
			pendingOps.Clear();
			pendingQuit = cancelQuit = quitRequested = false;
			invokes.Clear();
			coroutines.Clear();
			destroyQueue.Clear();
			Input.ResetState();
			Resources.ClearCache();
			PlayerPrefs.Unload();
		}

		// ---------- Objects ----------

		internal static void Register(GameObject go) { objects.Add(go); }

		internal static void ComponentAdded(Component c)
		{
			Behaviour b = c as Behaviour;
			if (b != null) behaviours.Add(b);
			Collider col = c as Collider;
			if (col != null) colliders.Add(col);
			if (b != null) RefreshBehaviour(b);
		}

		internal static IEnumerable<GameObject> Roots()
		{
			foreach (GameObject go in objects.ToArray())
			{
				if (!go.destroyed && !go.prefabFlag && ReferenceEquals(go.transform.parent, null)) yield return go;
			}
		}

		internal static T[] Cast<T>(Object[] cs)
		{
			T[] r = new T[cs.Length];
			for (int i = 0; i < cs.Length; i++) r[i] = (T)(object)cs[i];
			return r;
		}

		internal static GameObject Find(string name)
		{
			if (name == null) return null;
			if (name.IndexOf('/') < 0)
			{
				foreach (GameObject go in objects)
				{
					if (!go.destroyed && go.name == name && !go.isPrefab && go.activeInHierarchy) return go;
				}
				return null;
			}
			bool rootOnly = name.StartsWith("/");
			string path = name.TrimStart('/');
			int slash = path.IndexOf('/');
			string first = slash < 0 ? path : path.Substring(0, slash);
			string rest = slash < 0 ? "" : path.Substring(slash + 1);
			foreach (GameObject go in objects.ToArray())
			{
				if (go.destroyed || go.name != first || go.isPrefab) continue;
				if (rootOnly && !ReferenceEquals(go.transform.parent, null)) continue;
				Transform t = rest.Length > 0 ? go.transform.Find(rest) : go.transform;
				if (!ReferenceEquals(t, null) && t.gameObject.activeInHierarchy) return t.gameObject;
			}
			return null;
		}

		// ---------- Activation ----------

		// Brings every behaviour in go's tree in line with its activity: Awake on first activation, OnEnable/OnDisable.
		internal static void Refresh(GameObject go)
		{
			if (suspended > 0 || go.destroyed || go.isPrefab) return;
			foreach (Transform t in go.transform.AllInTree())
			{
				foreach (Component c in t.gameObject.components.ToArray())
				{
					Behaviour b = c as Behaviour;
					if (b != null) UpdateState(b);
				}
			}
		}

		internal static void RefreshBehaviour(Behaviour b)
		{
			if (suspended > 0 || b.destroyed || ReferenceEquals(b.gameObject, null) || b.gameObject.isPrefab) return;
			UpdateState(b);
		}

		static void UpdateState(Behaviour b)
		{
			if (b.destroyed) return;
			MonoBehaviour mb = b as MonoBehaviour;
			bool active = b.gameObject.activeInHierarchy;
			if (active && !b.awoken)
			{
				b.awoken = true;
				if (mb != null) Call(mb, "Awake");
				if (b.destroyed) return;
				active = b.gameObject.activeInHierarchy;
			}
			bool want = active && b.enabled;
			if (want && !b.enabledState)
			{
				b.enabledState = true;
				if (mb != null) Call(mb, "OnEnable");
				else b.EngineEnable();
			}
			else if (!want && b.enabledState)
			{
				b.enabledState = false;
				if (mb != null) Call(mb, "OnDisable");
				else b.EngineDisable();
			}
			if (!b.gameObject.activeInHierarchy && mb != null) StopCoroutines(mb, null, null);
		}

		// ---------- Messages ----------

		static readonly Dictionary<(Type, string), MethodInfo[]> methodCache = new Dictionary<(Type, string), MethodInfo[]>();

		static bool IsEngineBase(Type t)
		{
			return t == typeof(MonoBehaviour) || t == typeof(Behaviour) || t == typeof(Component) || t == typeof(Object)
				|| t == typeof(ScriptableObject) || t == typeof(object);
		}

		// Methods of that name (at most one parameter) in the most derived class declaring one.
		static MethodInfo[] Methods(Type type, string name)
		{
			(Type, string) key = (type, name);
			MethodInfo[] found;
			if (methodCache.TryGetValue(key, out found)) return found;
			found = new MethodInfo[0];
			for (Type t = type; t != null && !IsEngineBase(t); t = t.BaseType)
			{
				List<MethodInfo> ms = new List<MethodInfo>();
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition) ms.Add(m);
				}
				if (ms.Count > 0) { found = ms.ToArray(); break; }
			}
			methodCache[key] = found;
			return found;
		}

		internal static MethodInfo FindMessage(Type type, string name, bool withArg)
		{
			MethodInfo[] ms = Methods(type, name);
			if (ms.Length == 0) return null;
			foreach (MethodInfo m in ms)
			{
				if (m.GetParameters().Length == (withArg ? 1 : 0)) return m;
			}
			return ms[0];
		}

		// Calls an engine message (a method without parameters); an IEnumerator result runs as a coroutine.
		internal static bool Call(MonoBehaviour target, string name)
		{
			MethodInfo m = FindMessage(target.GetType(), name, false);
			if (m == null || m.GetParameters().Length != 0) return false;
			Invoke(target, m, false, null);
			return true;
		}

		internal static void CallIfPresent(Object target, string name)
		{
			MethodInfo m = FindMessage(target.GetType(), name, false);
			if (m != null && m.GetParameters().Length == 0) Invoke(target, m, false, null);
		}

		internal static void Invoke(Object target, MethodInfo m, bool hasArg, object arg)
		{
			object[] args = null;
			if (m.GetParameters().Length == 1)
			{
				if (!hasArg)
				{
					Debug.LogError("Failed to call function " + m.Name + " of class " + target.GetType().Name
						+ "\nCalling function " + m.Name + " with no parameters but the function requires 1.");
					return;
				}
				args = new object[] { arg };
			}
			object result;
			try
			{
				result = m.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException ?? e);
				return;
			}
			catch (ArgumentException e)
			{
				Debug.LogError("Failed to call function " + m.Name + " of class " + target.GetType().Name + ": " + e.Message);
				return;
			}
			IEnumerator routine = result as IEnumerator;
			MonoBehaviour mb = target as MonoBehaviour;
			// Any message that returns an IEnumerator runs as a coroutine here, Update included;
			// Unity logs an error for an Update written as a coroutine.
			if (routine != null && mb != null) StartCoroutine(mb, routine, null);
		}

		// Sends to every MonoBehaviour of an active object; true when one had the method.
		internal static bool SendMessage(GameObject go, string name, object value, bool hasArg)
		{
			if (go.destroyed || go.isPrefab || !go.activeInHierarchy) return false;
			bool any = false;
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.destroyed) continue;
				MethodInfo m = FindMessage(mb.GetType(), name, hasArg);
				if (m == null) continue;
				any = true;
				Invoke(mb, m, hasArg, value);
			}
			return any;
		}

		// Sends a message to every awake behaviour of the live, active objects.
		internal static void SendToAll(string name, object value, bool hasArg)
		{
			foreach (Behaviour b in behaviours.ToArray())
			{
				MonoBehaviour mb = b as MonoBehaviour;
				if (mb == null || mb.destroyed || !mb.awoken || !mb.gameObject.activeInHierarchy) continue;
				MethodInfo m = FindMessage(mb.GetType(), name, hasArg);
				if (m != null) Invoke(mb, m, hasArg, value);
			}
		}

		// ---------- Frame ----------

		internal static void Frame()
		{
			// A Frame runs no FixedUpdate or physics step, unlike Unity, and calls OnGUI once per
			// behaviour where Unity calls it once per GUI event.
			inFrame = true;
			try
			{
				frameCount++;
				unscaledDeltaTime = (float)FrameSeconds;
				double dt = FrameSeconds * timeScale;
				deltaTime = (float)dt;
				time += dt;

				Input.BeginFrame();
				Input.DispatchMouse();

				foreach (Behaviour b in behaviours.ToArray()) StartIfDue(b);
				foreach (Behaviour b in behaviours.ToArray())
				{
					MonoBehaviour mb = b as MonoBehaviour;
					if (mb == null || !mb.enabledState || mb.destroyed) continue;
					StartIfDue(mb);
					if (mb.enabledState && !mb.destroyed) Call(mb, "Update");
				}
				RunInvokes();
				RunCoroutines();
				foreach (Behaviour b in behaviours.ToArray())
				{
					Animation a = b as Animation;
					if (a != null && a.enabledState && !a.destroyed) a.Tick(deltaTime);
				}
				foreach (Behaviour b in behaviours.ToArray())
				{
					MonoBehaviour mb = b as MonoBehaviour;
					if (mb == null || !mb.enabledState || mb.destroyed || !mb.started) continue;
					Call(mb, "LateUpdate");
				}
				foreach (Behaviour b in behaviours.ToArray())
				{
					MonoBehaviour mb = b as MonoBehaviour;
					if (mb == null || !mb.enabledState || mb.destroyed || !mb.started) continue;
					Call(mb, "OnGUI");
				}
				ProcessDestroyQueue();
				if (pendingLoad != null) LoadSceneNow(pendingLoad);
				if (pendingQuit) DoQuit();
				Compact();
			}
			finally
			{
				inFrame = false;
			}
		}

		static void StartIfDue(Behaviour b)
		{
			MonoBehaviour mb = b as MonoBehaviour;
			if (mb == null || mb.started || !mb.enabledState || mb.destroyed) return;
			mb.started = true;
			Call(mb, "Start");
		}

		static void Compact()
		{
			objects.RemoveAll(go => go.destroyed);
			behaviours.RemoveAll(b => b.destroyed);
			colliders.RemoveAll(c => c.destroyed);
			invokes.RemoveAll(i => i.cancelled || i.owner.destroyed);
			coroutines.RemoveAll(c => c.done);
		}

		// ---------- Invoke ----------

		internal static void AddInvoke(MonoBehaviour owner, string name, float delay, float rate)
		{
			invokes.Add(new InvokeEntry { owner = owner, name = name, due = time + delay, rate = rate });
		}

		internal static void CancelInvoke(MonoBehaviour owner, string name)
		{
			foreach (InvokeEntry e in invokes)
			{
				if (ReferenceEquals(e.owner, owner) && (name == null || e.name == name)) e.cancelled = true;
			}
		}

		static void RunInvokes()
		{
			List<InvokeEntry> due = new List<InvokeEntry>();
			foreach (InvokeEntry e in invokes)
			{
				if (!e.cancelled && e.due <= time + 1e-6) due.Add(e);
			}
			due.Sort((a, b) => a.due.CompareTo(b.due));
			foreach (InvokeEntry e in due)
			{
				if (e.cancelled) continue;
				if (e.owner.destroyed) { e.cancelled = true; continue; }
				if (e.rate >= 0f) e.due += Math.Max(e.rate, 1e-6);
				else e.cancelled = true;
				MethodInfo m = FindMessage(e.owner.GetType(), e.name, false);
				if (m == null || m.GetParameters().Length != 0)
				{
					Debug.LogError("Trying to Invoke method: " + e.owner.GetType().Name + "." + e.name + " couldn't be called.");
					continue;
				}
				Invoke(e.owner, m, false, null);
			}
		}

		// ---------- Coroutines ----------

		internal static IEnumerator CallForRoutine(MonoBehaviour owner, string methodName, object value)
		{
			MethodInfo m = FindMessage(owner.GetType(), methodName, value != null);
			if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			object[] args = m.GetParameters().Length == 1 ? new object[] { value } : null;
			try
			{
				return (IEnumerator)m.Invoke(owner, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException ?? e);
				return null;
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (routine == null)
			{
				Debug.LogError("Coroutine couldn't be started: routine is null");
				return null;
			}
			if (owner.destroyed || owner.gameObject.isPrefab || !owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.gameObject.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { owner = owner, routine = routine, methodName = methodName };
			coroutines.Add(c);
			Step(c);
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour owner, string methodName, IEnumerator routine)
		{
			foreach (Coroutine c in coroutines)
			{
				if (!ReferenceEquals(c.owner, owner)) continue;
				if (methodName != null && c.methodName != methodName) continue;
				if (routine != null && !ReferenceEquals(c.routine, routine)) continue;
				c.done = true;
			}
		}

		static void Step(Coroutine c)
		{
			c.lastStepFrame = frameCount;
			c.resumeAt = double.NegativeInfinity;
			c.waitingOn = null;
			c.waitingOp = null;
			bool more;
			try
			{
				more = c.routine.MoveNext();
			}
			catch (Exception e)
			{
				Debug.LogException(e);
				Finish(c);
				return;
			}
			if (!more || c.done) { Finish(c); return; }
			object y = c.routine.Current;
			WaitForSeconds w = y as WaitForSeconds;
			Coroutine nested = y as Coroutine;
			IEnumerator inner = y as IEnumerator;
			AsyncOperation op = y as AsyncOperation;
			// Any other yielded value, null or WaitForEndOfFrame alike, resumes on the next Frame;
			// in Unity, WaitForEndOfFrame resumes later in the same frame.
			if (w != null) c.resumeAt = time + w.seconds;
			else if (inner != null) nested = StartCoroutine(c.owner, inner, null);
			else if (op != null && !op.isDone) c.waitingOp = op;
			if (nested != null && !nested.done)
			{
				c.waitingOn = nested;
				nested.waiter = c;
			}
		}

		static void Finish(Coroutine c)
		{
			c.done = true;
			Coroutine w = c.waiter;
			c.waiter = null;
			if (w != null && !w.done && ReferenceEquals(w.waitingOn, c) && Alive(w)) Step(w);
		}

		static bool Alive(Coroutine c)
		{
			return !c.owner.destroyed && c.owner.gameObject.activeInHierarchy;
		}

		static void RunCoroutines()
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done) continue;
				if (!Alive(c)) { c.done = true; continue; }
				if (c.lastStepFrame >= frameCount) continue;
				if (c.waitingOn != null) { if (!c.waitingOn.done) continue; }
				else if (c.waitingOp != null) { if (!c.waitingOp.isDone) continue; }
				else if (time + 1e-6 < c.resumeAt) continue;
				Step(c);
			}
		}

		// ---------- Destroy ----------

		internal static void QueueDestroy(Object obj, float delay)
		{
			destroyQueue.Add(new KeyValuePair<Object, double>(obj, time + delay));
		}

		static void ProcessDestroyQueue()
		{
			for (int guard = 0; guard < 100; guard++)
			{
				List<Object> now = new List<Object>();
				for (int i = destroyQueue.Count - 1; i >= 0; i--)
				{
					if (destroyQueue[i].Value <= time + 1e-6)
					{
						now.Insert(0, destroyQueue[i].Key);
						destroyQueue.RemoveAt(i);
					}
				}
				if (now.Count == 0) return;
				foreach (Object o in now) DestroyNow(o);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			GameObject go = obj as GameObject;
			if (go != null) { DestroyTree(go); return; }
			if (obj is Transform)
			{
				Debug.LogError("Can't destroy Transform component of '" + ((Transform)obj).gameObject.name + "'. If you want to destroy the game object, please call 'Destroy' on the game object instead.");
				return;
			}
			Component c = obj as Component;
			if (c != null)
			{
				bool live = !c.gameObject.isPrefab;
				Behaviour b = c as Behaviour;
				if (live && b != null && b.enabledState)
				{
					b.enabledState = false;
					if (b is MonoBehaviour) Call((MonoBehaviour)b, "OnDisable");
					else b.EngineDisable();
				}
				if (live && c is MonoBehaviour && ((MonoBehaviour)c).awoken) Call((MonoBehaviour)c, "OnDestroy");
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				return;
			}
			obj.destroyed = true;
		}

		static void DestroyTree(GameObject go)
		{
			List<Transform> all = go.transform.AllInTree();
			bool live = !go.isPrefab;
			if (live)
			{
				foreach (Transform t in all)
				{
					foreach (Component c in t.gameObject.components.ToArray())
					{
						Behaviour b = c as Behaviour;
						if (b == null || !b.enabledState || b.destroyed) continue;
						b.enabledState = false;
						if (b is MonoBehaviour) Call((MonoBehaviour)b, "OnDisable");
						else b.EngineDisable();
					}
				}
				foreach (Transform t in all)
				{
					foreach (Component c in t.gameObject.components.ToArray())
					{
						MonoBehaviour mb = c as MonoBehaviour;
						if (mb != null && mb.awoken && !mb.destroyed) Call(mb, "OnDestroy");
					}
				}
			}
			go.transform.DetachForDestroy();
			foreach (Transform t in all)
			{
				t.gameObject.destroyed = true;
				foreach (Component c in t.gameObject.components) c.destroyed = true;
			}
		}

		// ---------- Instantiate ----------

		internal static Object Instantiate(Object original, bool placed, Vector3 position, Quaternion rotation)
		{
			if (ReferenceEquals(original, null) || original.destroyed) throw new ArgumentException("The thing you want to instantiate is null.");
			GameObject srcGo = original as GameObject;
			if (srcGo == null && original is Component) srcGo = ((Component)original).gameObject;
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			if (srcGo == null)
			{
				Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
				CopyFields(original, copy, map, 0);
				copy.name = original.name + "(Clone)";
				return copy;
			}
			suspended++;
			GameObject root;
			try
			{
				List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
				root = CloneTree(srcGo, null, map, pairs);
				root.name = srcGo.name + "(Clone)";
				root.transform.localPosition = placed ? position : srcGo.transform.position;
				root.transform.localRotation = placed ? rotation : srcGo.transform.rotation;
				root.transform.localScale = srcGo.transform.localScale;
				foreach (KeyValuePair<Component, Component> p in pairs) CopyFields(p.Key, p.Value, map, 0);
			}
			finally
			{
				suspended--;
			}
			Refresh(root);
			if (original is Component) return (Object)map[original];
			return root;
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			GameObject go = new GameObject(src.name, true);
			go.tag = src.tag;
			go.layer = src.layer;
			go.activeFlag = src.activeFlag;
			objects.Add(go);
			map[src] = go;
			map[src.transform] = go.transform;
			go.transform.CopyLocal(src.transform);
			if (parent != null) parent.AddChildRaw(go.transform);
			foreach (Component c in src.components.ToArray())
			{
				if (c is Transform || c.destroyed) continue;
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.Attach(go);
				go.components.Add(copy);
				map[c] = copy;
				pairs.Add(new KeyValuePair<Component, Component>(c, copy));
				Behaviour b = c as Behaviour;
				if (b != null) ((Behaviour)copy).SetEnabledRaw(b.enabled);
				ComponentAdded(copy);
			}
			foreach (Transform child in src.transform.ChildList()) CloneTree(child.gameObject, go.transform, map, pairs);
			return go;
		}

		static bool IsEngineState(Type t)
		{
			return IsEngineBase(t) || t == typeof(Transform);
		}

		// Serialized fields (public or [SerializeField]) are copied deeply as the engine's serializer would,
		// references into the copied tree re-pointed; other fields keep the copy's own value unless plain values.
		static void CopyFields(object src, object dst, Dictionary<object, object> map, int depth)
		{
			// Private fields that are not serialized still take plain values from the source here,
			// such as numbers, strings and remapped object references; Unity's Instantiate copies
			// only serialized fields, so in Unity such fields of a clone keep their initial
			// values.
			for (Type t = src.GetType(); t != null && !IsEngineState(t); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
					object v = f.GetValue(src);
					bool serialized = f.IsPublic || f.IsDefined(typeof(SerializeField), false);
					object copy;
					if (serialized)
					{
						if (DeepCopy(v, map, depth, out copy)) f.SetValue(dst, copy);
					}
					else if (PlainValue(v, map, out copy))
					{
						f.SetValue(dst, copy);
					}
				}
			}
		}

		static bool PlainValue(object v, Dictionary<object, object> map, out object copy)
		{
			copy = v;
			if (v == null) return true;
			Object o = v as Object;
			if (o != null)
			{
				object mapped;
				if (map.TryGetValue(o, out mapped)) copy = mapped;
				return true;
			}
			return v is string || v.GetType().IsValueType;
		}

		static bool DeepCopy(object v, Dictionary<object, object> map, int depth, out object copy)
		{
			if (PlainValue(v, map, out copy)) return true;
			Type t = v.GetType();
			// Values nested past this depth are left out without a warning; Unity's serializer
			// logs a warning when it reaches its depth limit of 10.
			if (depth > 7) return false;
			Array a = v as Array;
			if (a != null)
			{
				Array na = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++)
				{
					object e;
					if (DeepCopy(a.GetValue(i), map, depth + 1, out e)) na.SetValue(e, i);
				}
				copy = na;
				return true;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList nl = (IList)Activator.CreateInstance(t);
				foreach (object item in (IList)v)
				{
					object e;
					nl.Add(DeepCopy(item, map, depth + 1, out e) ? e : null);
				}
				copy = nl;
				return true;
			}
			if (t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t) && t.Namespace != "System" && (t.Namespace == null || !t.Namespace.StartsWith("System.")))
			{
				object n;
				try { n = Activator.CreateInstance(t, true); }
				catch (MissingMethodException) { n = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t); }
				CopyFields(v, n, map, depth + 1);
				copy = n;
				return true;
			}
			return false;
		}

		// ---------- Scenes ----------

		internal static void RequestLoad(string name, AsyncOperation op)
		{
			// A null name is logged and loads nothing, as the engine does, rather than throwing.
			if (name == null || !scenes.ContainsKey(name))
			{
				Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			pendingLoad = name;
			if (op != null) pendingOps.Add(op);
		}

		internal static void LoadSceneNow(string name)
		{
			Action build;
			if (!scenes.TryGetValue(name, out build))
			{
				Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
				pendingLoad = null;
				return;
			}
			pendingLoad = null;
			foreach (GameObject root in new List<GameObject>(Roots()))
			{
				if (!root.keepOnLoad) DestroyTree(root);
			}
			loadedScene = name;
			suspended++;
			try
			{
				build();
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}
			finally
			{
				suspended--;
			}
			foreach (GameObject go in loadFirst.ToArray()) Refresh(go);
			loadFirst.Clear();
			foreach (GameObject root in new List<GameObject>(Roots())) Refresh(root);
			foreach (AsyncOperation op in pendingOps) op.m_Done = true;
			pendingOps.Clear();
		}

		// ---------- Geometry ----------

		// World-space axis-aligned box around a local box of t.
		internal static Bounds WorldBox(Transform t, Bounds local)
		{
			Vector3 mn = local.min, mx = local.max;
			Bounds r = new Bounds(t.TransformPoint(mn), Vector3.zero);
			for (int i = 1; i < 8; i++)
			{
				r.Encapsulate(t.TransformPoint(new Vector3((i & 1) != 0 ? mx.x : mn.x, (i & 2) != 0 ? mx.y : mn.y, (i & 4) != 0 ? mx.z : mn.z)));
			}
			return r;
		}

		// ---------- Quit ----------

		internal static void RequestQuit()
		{
			pendingQuit = true;
			if (!inFrame) DoQuit();
		}

		static void DoQuit()
		{
			pendingQuit = false;
			cancelQuit = false;
			SendToAll("OnApplicationQuit", null, false);
			if (!cancelQuit) quitRequested = true;
			cancelQuit = false;
		}
	}
}
