// Stand-in for the Unity engine (UnityEngine): Resources, TextAsset, WWW, PlayerPrefs, Debug, Application, Screen, Input, KeyCode, Time, SystemInfo.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		readonly string m_Text;

		public TextAsset(string text) { m_Text = text ?? ""; }

		public string text { get { return m_Text; } }
		public override string ToString() { return m_Text; }
	}

	// Declared by a script's field only; no download is ever made.
	public sealed class WWW
	{
	}

	public static class Resources
	{
		static readonly string[] TextExtensions = { ".json", ".txt" };
		static readonly Dictionary<string, TextAsset> textCache = new Dictionary<string, TextAsset>();

		internal static void ClearCache() { textCache.Clear(); }

		public static Object Load(string path) { return Load(path, typeof(Object)); }

		// Registered assets first, then text files under EngineHost.ResourcesPath; art that is missing
		// comes back as a blank texture; anything else missing is null, with a warning.
		public static Object Load(string path, Type systemTypeInstance)
		{
			Object asset;
			if (Runtime.assets.TryGetValue(path, out asset) && !asset.destroyed && systemTypeInstance.IsInstanceOfType(asset)) return asset;
			if (systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
			{
				TextAsset text = LoadText(path);
				if (text != null) return text;
			}
			// For a missing texture this stub returns a blank 1x1 Texture2D named after the file.
			// Unity's Resources.Load returns null for a missing path.
			if (typeof(Texture).IsAssignableFrom(systemTypeInstance) && systemTypeInstance.IsAssignableFrom(typeof(Texture2D)))
			{
				Texture2D blank = new Texture2D(1, 1);
				blank.name = Path.GetFileName(path);
				return blank;
			}
			// The warning is this stub's own; Unity returns null here without logging anything.
			Debug.LogWarning("Resources.Load: missing " + path);
			return null;
		}

		// Everything registered under the folder path, then the text files in it (sub-folders included).
		public static Object[] LoadAll(string path, Type systemTypeInstance)
		{
			List<Object> r = new List<Object>();
			string prefix = path.TrimEnd('/') + "/";
			foreach (KeyValuePair<string, Object> kv in Runtime.assets)
			{
				if ((kv.Key == path || kv.Key.StartsWith(prefix)) && !kv.Value.destroyed && systemTypeInstance.IsInstanceOfType(kv.Value)) r.Add(kv.Value);
			}
			if (systemTypeInstance.IsAssignableFrom(typeof(TextAsset)) && EngineHost.ResourcesPath != null)
			{
				string dir = Path.Combine(EngineHost.ResourcesPath, path);
				if (Directory.Exists(dir))
				{
					string[] files = Directory.GetFiles(dir, "*", SearchOption.AllDirectories);
					Array.Sort(files, StringComparer.Ordinal);
					foreach (string f in files)
					{
						string ext = Path.GetExtension(f);
						if (Array.IndexOf(TextExtensions, ext) < 0) continue;
						string rel = Path.GetRelativePath(EngineHost.ResourcesPath, f).Replace('\\', '/');
						string assetPath = rel.Substring(0, rel.Length - ext.Length);
						if (Runtime.assets.ContainsKey(assetPath)) continue;
						TextAsset t = LoadText(assetPath);
						if (t != null) r.Add(t);
					}
				}
			}
			return r.ToArray();
		}

		static TextAsset LoadText(string path)
		{
			TextAsset cached;
			if (textCache.TryGetValue(path, out cached)) return cached;
			if (EngineHost.ResourcesPath == null) return null;
			foreach (string ext in TextExtensions)
			{
				string file = Path.Combine(EngineHost.ResourcesPath, path + ext);
				if (!File.Exists(file)) continue;
				TextAsset t = new TextAsset(File.ReadAllText(file));
				t.name = Path.GetFileName(path);
				textCache[path] = t;
				return t;
			}
			return null;
		}

		public static AsyncOperation UnloadUnusedAssets()
		{
			// Nothing is unloaded in this stub and the operation is finished at once; Unity's
			// UnloadUnusedAssets frees unused assets while the operation runs.
			AsyncOperation op = new AsyncOperation();
			op.m_Done = true;
			return op;
		}
	}

	// Kept in the JSON file EngineHost.PlayerPrefsPath (read on first use, written on every change).
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;

		internal static void Unload() { values = null; }

		static Dictionary<string, object> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, object>();
				string path = EngineHost.PlayerPrefsPath;
				// A missing or empty file is a device with nothing saved yet.
				string saved = path != null && File.Exists(path) ? File.ReadAllText(path) : "";
				if (saved.Trim().Length > 0)
				{
					JObject o = JObject.Parse(saved);
					foreach (JProperty p in o.Properties())
					{
						if (p.Value.Type == JTokenType.Integer) values[p.Name] = p.Value.Value<int>();
						else if (p.Value.Type == JTokenType.Float) values[p.Name] = p.Value.Value<float>();
						else values[p.Name] = p.Value.ToString();
					}
				}
				return values;
			}
		}

		public static void Save()
		{
			string path = EngineHost.PlayerPrefsPath;
			if (path == null) return;
			JObject o = new JObject();
			foreach (KeyValuePair<string, object> kv in Values)
			{
				if (kv.Value is int) o[kv.Key] = (int)kv.Value;
				else if (kv.Value is float) o[kv.Key] = new JValue((double)(float)kv.Value);
				else o[kv.Key] = (string)kv.Value;
			}
			File.WriteAllText(path, o.ToString(Formatting.Indented));
		}

		/// <summary>
		/// Every Set rewrites the whole JSON file at once. Unity keeps changes in memory and writes
		/// them on PlayerPrefs.Save or on quit.
		/// </summary>
		static void Set(string key, object value) { Values[key] = value; Save(); }

		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value ?? ""); }

		public static int GetInt(string key, int defaultValue) { object v; return Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { object v; return Values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteAll() { Values.Clear(); Save(); }
	}

	public static class Debug
	{
		static void Write(string line)
		{
			(EngineHost.Out ?? Console.Out).WriteLine(line);
		}

		public static void Log(object message) { Write(message == null ? "Null" : message.ToString()); }
		public static void LogWarning(object message) { Write("Warning: " + (message == null ? "Null" : message.ToString())); }
		public static void LogError(object message) { Write("Error: " + (message == null ? "Null" : message.ToString())); }

		// "Exception: Type: message" and where it was thrown.
		public static void LogException(Exception exception)
		{
			string where = "";
			System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace(exception, false);
			if (st.FrameCount > 0 && st.GetFrame(0).GetMethod() != null)
			{
				System.Reflection.MethodBase m = st.GetFrame(0).GetMethod();
				where = " (at " + (m.DeclaringType == null ? "" : m.DeclaringType.Name + ".") + m.Name + ")";
			}
			Write("Exception: " + exception.GetType().Name + ": " + exception.Message + where);
		}
	}

	public static class Application
	{
		public static string loadedLevelName { get { return Runtime.loadedScene; } }

		// The swap happens at the end of the frame.
		public static void LoadLevel(string name) { Runtime.RequestLoad(name, null); }

		public static AsyncOperation LoadLevelAsync(string name)
		{
			AsyncOperation op = new AsyncOperation();
			Runtime.RequestLoad(name, op);
			return op;
		}

		// Sends OnApplicationQuit to the scripts at the end of the frame; unless one calls CancelQuit, EngineHost.QuitRequested turns true.
		public static void Quit() { Runtime.RequestQuit(); }

		public static void CancelQuit() { Runtime.cancelQuit = true; }

		/// <summary>
		/// The URL is only written to the output here; Unity opens it with the system's browser or
		/// handler.
		/// </summary>
		public static void OpenURL(string url) { (EngineHost.Out ?? Console.Out).WriteLine("OpenURL: " + url); }
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	// Settable by the host: width, height.
	public static class Screen
	{
		public static int width { get; set; } = 960;
		public static int height { get; set; } = 640;
		/// <summary>
		/// dpi is fixed at 160 in this stub; Unity reports the device's own value.
		/// </summary>
		public static float dpi { get; } = 160f;
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
	}

	public enum KeyCode
	{
		None = 0, Return = 13, Escape = 27, Space = 32,
		UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
		Menu = 319,
	}

	// The state the host feeds in (EngineHost.PointerDown/PointerUp/PointerMove/PressKey), one queued event a frame.
	public static class Input
	{
		internal enum PointerKind { Down, Up, Move }

		internal struct PointerEvent
		{
			public PointerKind kind;
			public Vector3 position;
		}

		internal static readonly Queue<PointerEvent> pointerQueue = new Queue<PointerEvent>();
		internal static readonly List<KeyCode> keyQueue = new List<KeyCode>();
		static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		static Vector3 m_MousePosition;
		static bool m_Held, m_Down, m_Up;
		static bool m_HaveEvent;
		static PointerEvent m_Event;
		static GameObject mouseTarget;

		public static bool multiTouchEnabled { get; set; } = true;
		public static Vector3 mousePosition { get { return m_MousePosition; } }

		/// <summary>
		/// Only button 0 is tracked in this stub; Unity also reports the right and middle buttons,
		/// 1 and 2.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && m_Held; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && m_Down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && m_Up; }

		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }

		internal static void ResetState()
		{
			pointerQueue.Clear();
			keyQueue.Clear();
			keysDown.Clear();
			m_MousePosition = Vector3.zero;
			m_Held = m_Down = m_Up = m_HaveEvent = false;
			mouseTarget = null;
		}

		internal static void BeginFrame()
		{
			m_Down = m_Up = false;
			keysDown.Clear();
			foreach (KeyCode k in keyQueue) keysDown.Add(k);
			keyQueue.Clear();
			m_HaveEvent = pointerQueue.Count > 0;
			if (!m_HaveEvent) return;
			m_Event = pointerQueue.Dequeue();
			m_MousePosition = m_Event.position;
			if (m_Event.kind == PointerKind.Down) { m_Held = true; m_Down = true; }
			else if (m_Event.kind == PointerKind.Up) { m_Held = false; m_Up = true; }
		}

		// OnMouseDown to the object under the pointer; OnMouseUp to that same object, and OnMouseUpAsButton when still over it.
		internal static void DispatchMouse()
		{
			if (!m_HaveEvent || m_Event.kind == PointerKind.Move) return;
			GameObject under = ObjectUnder(m_Event.position);
			if (m_Event.kind == PointerKind.Down)
			{
				mouseTarget = under;
				if (under != null) Runtime.SendMessage(under, "OnMouseDown", null, false);
			}
			else
			{
				GameObject target = mouseTarget;
				mouseTarget = null;
				if (target == null) return;
				Runtime.SendMessage(target, "OnMouseUp", null, false);
				if (ReferenceEquals(under, target) && target != null) Runtime.SendMessage(target, "OnMouseUpAsButton", null, false);
			}
		}

		// The object of the nearest collider under a screen point, seen through Camera.main.
		public static GameObject ObjectUnder(Vector3 screen)
		{
			Camera cam = Camera.main;
			if (cam == null) return null;
			RaycastHit hit;
			if (!Physics.Raycast(cam.ScreenPointToRay(screen), out hit, Mathf.Infinity, Physics.DefaultRaycastLayers)) return null;
			return hit.collider.gameObject;
		}
	}

	public static class Time
	{
		public static float time { get { return (float)Runtime.time; } }
		public static float deltaTime { get { return Runtime.deltaTime; } }
		public static float unscaledDeltaTime { get { return Runtime.unscaledDeltaTime; } }

		// 0 stops scaled time: Invoke and WaitForSeconds wait.
		public static float timeScale
		{
			get { return Runtime.timeScale; }
			set { Runtime.timeScale = value < 0f ? 0f : value; }
		}
	}

	public static class SystemInfo
	{
		// Stable for a machine and user: a SHA-1 of their names, in hex.
		public static string deviceUniqueIdentifier
		{
			get
			{
				byte[] hash = System.Security.Cryptography.SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName));
				return Convert.ToHexString(hash).ToLowerInvariant();
			}
		}
	}
}
