using UnityEngine;

namespace Host
{
	// Objects several scenes hold: the main camera, the camera anchors and the loading screen.
	public static class Shared
	{
		// The game's layout resolution (ScaledTk2dCamera.resolution): landscape, wide enough for
		// the board of 7 rooms of 256 units that LevelTileSystemManager centres on resolution.x / 2,
		// and for the scenery moving out to x = ±2000.
		public const int ResolutionWidth = 2048;
		public const int ResolutionHeight = 1536;

		// The main camera: a tk2d pixel camera, orthographic, one unit a pixel, world (0,0) at the
		// bottom-left of the screen, looking along +z from z = -1000.
		public static Camera MainCamera()
		{
			GameObject go = Make.Obj("Main Camera", null, ResolutionWidth / 2f, ResolutionHeight / 2f, -1000);
			go.tag = "MainCamera";
			Camera camera = go.AddComponent<Camera>();
			camera.orthographic = true;
			camera.orthographicSize = ResolutionHeight / 2f;
			camera.nearClipPlane = 0.3f;
			camera.farClipPlane = 3000;
			ScaledTk2dCamera scaled = go.AddComponent<ScaledTk2dCamera>();
			scaled.resolution = new Vector2(ResolutionWidth, ResolutionHeight);
			return camera;
		}

		// An object pinned to a point of the screen (ScaledTk2dCameraAnchor), as the scenes group
		// their screens; its children are placed relative to that point.
		public static GameObject Anchor(string name, ScaledTk2dCameraAnchor.Anchor point, Camera camera, GameObject parent = null)
		{
			GameObject go = Make.Obj(name, parent);
			ScaledTk2dCameraAnchor anchor = go.AddComponent<ScaledTk2dCameraAnchor>();
			anchor.anchor = point;
			anchor.tk2dCamera = camera.GetComponent<ScaledTk2dCamera>();
			anchor.mainCamera = camera;
			return go;
		}

		// The loading overlay (LoadScreenBehaviour): the overlay itself ("LoadScreen": backdrop,
		// LoadText, Eye) starts hidden; "Fade" is a full-screen black sprite, clear until a faded
		// load. It sits in front of everything, in the middle of the screen: a root at z -900, or,
		// where the camera moves, under `middle` (the camera's middle-centre anchor, whose layer
		// stands at z -500) at the same depth.
		public static LoadScreenBehaviour LoadingScreen(GameObject middle = null)
		{
			GameObject root = middle == null
				? Make.Obj("LoadingScreen", null, ResolutionWidth / 2f, ResolutionHeight / 2f, -900)
				: Make.Obj("LoadingScreen", middle, 0, 0, -400);
			GameObject overlay = Make.Off("LoadScreen", root);
			Make.Sprite("Backdrop", overlay, "LoadScreenBackdrop", 0, 0, 5);
			tk2dTextMesh text = Make.Text("LoadText", overlay, "LOADING", 0, -200, 0);
			GameObject eye = Make.Sprite("Eye", overlay, "LoadScreenEye", 0, 100, 0).gameObject;
			tk2dSprite fade = Make.Sprite("Fade", root, "Fade", 0, 0, -5);
			fade.color = new Color(0, 0, 0, 0);

			LoadScreenBehaviour load = root.AddComponent<LoadScreenBehaviour>();
			load.loadScreen = overlay;
			load.loadText = text;
			load.eye = eye;
			load.fade = fade;
			return load;
		}
	}
}
