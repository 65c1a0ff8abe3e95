// Stand-in for the Unity engine (UnityEngine): the host's handle on the engine (set-up, scenes, assets, frames, input, inspection).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class EngineHost
	{
		// Folder of text assets (the repository's Resources/): Resources.Load("JSONAssets/X") reads X.json or X.txt there.
		public static string ResourcesPath;

		// JSON file backing PlayerPrefs (saved on every change).
		public static string PlayerPrefsPath;

		// Where Debug.Log/LogWarning/LogError write.
		public static TextWriter Out = Console.Out;

		// Fresh engine: no objects, scenes, assets; time 0; input cleared (PlayerPrefs re-read on next use).
		public static void Reset() { Runtime.Reset(); }

		// build() creates the scene's objects; Awake/OnEnable run after it returns.
		public static void RegisterScene(string name, Action build)
		{
			Runtime.scenes[name] = build;
		}

		// While a scene builds: go's tree wakes (Awake, OnEnable) before the rest of the scene, as objects
		// stored first in a scene file do; the rest wakes root by root, parents before children.
		public static void LoadFirst(GameObject go) { Runtime.loadFirst.Add(go); }

		// What Resources.Load(path) returns.
		public static void RegisterAsset(string path, Object asset)
		{
			Runtime.assets[path] = asset;
			if (string.IsNullOrEmpty(asset.name)) asset.name = Path.GetFileName(path);
		}

		// A GameObject outside every scene (children made under it are prefab parts too): no message ever runs on it.
		public static GameObject CreatePrefab(string name)
		{
			GameObject go = new GameObject(name);
			go.prefabFlag = true;
			return go;
		}

		// Loads a scene now (used for the first scene).
		public static void LoadScene(string name) { Runtime.LoadSceneNow(name); }

		// One frame: Time.deltaTime = 1/30 s * Time.timeScale.
		public static void Frame() { Runtime.Frame(); }

		// Application.Quit was called and not cancelled.
		public static bool QuitRequested { get { return Runtime.quitRequested; } }

		public static string LoadedScene { get { return Runtime.loadedScene; } }

		// Pointer pressed at a screen point (pixels, origin bottom left): during the next Frame() Input reports
		// the press and the object under it gets OnMouseDown. Queued events are taken one a frame.
		public static void PointerDown(Vector3 screen) { Queue(Input.PointerKind.Down, screen); }

		// Pointer released: OnMouseUp to the object that got OnMouseDown, OnMouseUpAsButton if the pointer is still over it.
		public static void PointerUp(Vector3 screen) { Queue(Input.PointerKind.Up, screen); }

		// Pointer moved (held or not): Input.mousePosition during the next free frame.
		public static void PointerMove(Vector3 screen) { Queue(Input.PointerKind.Move, screen); }

		static void Queue(Input.PointerKind kind, Vector3 screen)
		{
			Input.pointerQueue.Enqueue(new Input.PointerEvent { kind = kind, position = screen });
		}

		// Input.GetKeyDown(key) true during the next Frame().
		public static void PressKey(KeyCode key) { Input.keyQueue.Add(key); }

		// Live scene root objects.
		public static IEnumerable<GameObject> Roots() { return Runtime.Roots(); }

		// The screen rectangle (pixels, origin bottom left) covered by a collider's world box through Camera.main; empty without a camera.
		public static Rect ScreenRect(Collider collider)
		{
			Camera cam = Camera.main;
			if (cam == null || collider == null) return new Rect(0f, 0f, 0f, 0f);
			Bounds b = collider.bounds;
			Vector3 mn = b.min, mx = b.max;
			float x0 = float.MaxValue, y0 = float.MaxValue, x1 = float.MinValue, y1 = float.MinValue;
			for (int i = 0; i < 8; i++)
			{
				Vector3 s = cam.WorldToScreenPoint(new Vector3((i & 1) != 0 ? mx.x : mn.x, (i & 2) != 0 ? mx.y : mn.y, (i & 4) != 0 ? mx.z : mn.z));
				x0 = Math.Min(x0, s.x); y0 = Math.Min(y0, s.y); x1 = Math.Max(x1, s.x); y1 = Math.Max(y1, s.y);
			}
			return new Rect(x0, y0, x1 - x0, y1 - y0);
		}
	}
}
