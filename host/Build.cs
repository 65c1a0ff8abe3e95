using Rotorz.Tile;
using UnityEngine;

namespace Host
{
	// Make: small helpers for scene builders: what the engine's editor did by hand. Each returns what it
	// made so fields can be wired. Placeholder art is blank: sprites and textures carry only names.
	public static class Make
	{
		// A new object named `name` under `parent` (null: a scene root) at a local position.
		public static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
		{
			GameObject go = new GameObject(name);
			if(parent != null)
			{
				go.transform.parent = parent.transform;
			}
			go.transform.localPosition = new Vector3(x, y, z);
			return go;
		}

		// The same, starting inactive (as an object saved switched off in the scene).
		public static GameObject Off(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
		{
			GameObject go = Obj(name, parent, x, y, z);
			go.SetActive(false);
			return go;
		}

		// A sprite showing `spriteName`.
		public static tk2dSprite Sprite(GameObject go, string spriteName)
		{
			tk2dSprite sprite = go.AddComponent<tk2dSprite>();
			sprite.SetSprite(spriteName);
			return sprite;
		}

		// A child object with a sprite.
		public static tk2dSprite Sprite(string name, GameObject parent, string spriteName, float x = 0, float y = 0, float z = 0)
		{
			return Sprite(Obj(name, parent, x, y, z), spriteName);
		}

		// Room for the longest text of the game's labels (tk2d cuts a label to maxChars).
		public const int MaxChars = 200;

		// A text label.
		public static tk2dTextMesh Text(GameObject go, string text, int maxChars = MaxChars)
		{
			tk2dTextMesh mesh = go.AddComponent<tk2dTextMesh>();
			mesh.maxChars = maxChars;
			mesh.text = text;
			mesh.Commit();
			return mesh;
		}

		// A child object with a text label.
		public static tk2dTextMesh Text(string name, GameObject parent, string text, float x = 0, float y = 0, float z = 0)
		{
			return Text(Obj(name, parent, x, y, z), text);
		}

		// A TalismanIcon child: backdrop, shade, highlight and icon in the talisman's colours, and the
		// count owned at (qtyX, qtyY).
		public static TalismanIcon TalismanIcon(GameObject parent, float y, float qtyX, float qtyY)
		{
			GameObject child = Obj("TalismanIcon", parent, 0, y, -1);
			TalismanIcon icon = child.AddComponent<TalismanIcon>();
			icon.background = Sprite("Background", child, "TalismanBackdrop", 0, 0, 3);
			icon.shade = Sprite("Shade", child, "TalismanShade", 0, 0, 2);
			icon.highlight = Sprite("Highlight", child, "TalismanHighlight", 0, 0, 1);
			icon.icon = Sprite("Icon", child, "POSESSION", 0, 0, 0);
			icon.txtQty = Text("txtQty", child, "0", qtyX, qtyY, -1);
			icon.hasQty = true;
			return icon;
		}

		// A box collider of w x h (x d) world units, centred on the object.
		public static BoxCollider Box(GameObject go, float w, float h, float d = 1)
		{
			BoxCollider box = go.AddComponent<BoxCollider>();
			box.size = new Vector3(w, h, d);
			return box;
		}

		// A tk2d button: a sprite, a w x h collider and the button, which sends `message` to
		// `target` when tapped.
		public static tk2dButton Button(GameObject go, string spriteName, float w, float h, GameObject target, string message)
		{
			if(go.GetComponent<tk2dSprite>() == null)
			{
				Sprite(go, spriteName);
			}
			Box(go, w, h);
			tk2dButton button = go.AddComponent<tk2dButton>();
			button.targetObject = target;
			button.messageName = message;
			return button;
		}

		// A child object made a button.
		public static tk2dButton Button(string name, GameObject parent, string spriteName, float w, float h, GameObject target, string message, float x = 0, float y = 0, float z = 0)
		{
			return Button(Obj(name, parent, x, y, z), spriteName, w, h, target, message);
		}

		// A slide in and out (TweenInOutBehaviour): from `start`, above the screen, in `time` seconds
		// each way.
		public static TweenInOutBehaviour Tween(GameObject go, Vector3 start, float time, iTween.EaseType ease)
		{
			TweenInOutBehaviour tween = go.AddComponent<TweenInOutBehaviour>();
			tween.StartPosition = start;
			tween.TweenTimeIn = time;
			tween.TweenTimeOut = time;
			tween.TweenEaseType = ease;
			return tween;
		}

		// The back key's registration (BackBtnCloseBehaviour): while `go` shows, the back key sends
		// `message` to `target`.
		public static void BackKey(GameObject go, GameObject target, string message)
		{
			BackBtnCloseBehaviour back = go.AddComponent<BackBtnCloseBehaviour>();
			back.TargetObject = target;
			back.MessageName = message;
		}

		// A dimmed backdrop the size of the screen at (x, 0, z) under `parent`, whose collider takes
		// the taps meant for what lies behind it.
		public static void Blocker(GameObject parent, float x, float z)
		{
			Box(Sprite("Blocker", parent, "BlackOverlay", x, 0, z).gameObject, Shared.ResolutionWidth, Shared.ResolutionHeight);
		}

		// A tile brush that paints copies of `prefab`.
		public static Brush TileBrush(string name, GameObject prefab)
		{
			Brush brush = new Brush();
			brush.name = name;
			brush.prefab = prefab;
			return brush;
		}

		// A tile brush whose tile is a plain sprite of that name.
		public static Brush SpriteBrush(string spriteName)
		{
			GameObject prefab = EngineHost.CreatePrefab(spriteName);
			Sprite(prefab, spriteName);
			return TileBrush(spriteName, prefab);
		}

		// An animation clip of `length` seconds with events: pairs of (time, function name).
		public static AnimationClip Clip(string name, float length, params object[] events)
		{
			AnimationClip clip = new AnimationClip(name, length);
			for(int i = 0; i + 1 < events.Length; i += 2)
			{
				AnimationEvent e = new AnimationEvent();
				e.time = System.Convert.ToSingle(events[i]);
				e.functionName = (string)events[i + 1];
				clip.AddEvent(e);
			}
			return clip;
		}

		// An Animation holding the clips; the first is its default clip (animation.Play()).
		// It does not play by itself.
		public static Animation Anim(GameObject go, params AnimationClip[] clips)
		{
			Animation anim = go.AddComponent<Animation>();
			anim.playAutomatically = false;
			foreach(AnimationClip clip in clips)
			{
				anim.AddClip(clip, clip.name);
			}
			if(clips.Length > 0)
			{
				anim.clip = clips[0];
			}
			return anim;
		}

		// A sprite animation clip: `frames` sprite names at `fps`, looping or once; events are
		// pairs of (frame index, event text) raised when that frame shows.
		public static tk2dSpriteAnimationClip SpriteClip(string name, float fps, string[] frames, bool loop, params object[] events)
		{
			tk2dSpriteAnimationClip clip = new tk2dSpriteAnimationClip();
			clip.name = name;
			clip.fps = fps;
			clip.wrapMode = loop ? tk2dSpriteAnimationClip.WrapMode.Loop : tk2dSpriteAnimationClip.WrapMode.Once;
			clip.frames = new tk2dSpriteAnimationFrame[frames.Length];
			for(int i = 0; i < frames.Length; i++)
			{
				clip.frames[i] = new tk2dSpriteAnimationFrame();
				clip.frames[i].spriteName = frames[i];
			}
			for(int i = 0; i + 1 < events.Length; i += 2)
			{
				tk2dSpriteAnimationFrame frame = clip.frames[System.Convert.ToInt32(events[i])];
				frame.triggerEvent = true;
				frame.eventInfo = (string)events[i + 1];
			}
			return clip;
		}

		// A sprite animation library of clips.
		public static tk2dSpriteAnimation SpriteAnimation(string name, params tk2dSpriteAnimationClip[] clips)
		{
			tk2dSpriteAnimation library = new tk2dSpriteAnimation();
			library.name = name;
			library.clips = clips;
			return library;
		}

		// An animated sprite playing from `library`; `clip` is its default clip.
		public static tk2dAnimatedSprite AnimatedSprite(GameObject go, tk2dSpriteAnimation library, string clip, bool playAutomatically = false)
		{
			tk2dAnimatedSprite sprite = go.AddComponent<tk2dAnimatedSprite>();
			sprite.anim = library;
			sprite.clipId = sprite.GetClipIdByName(clip);
			sprite.playAutomatically = playAutomatically;
			return sprite;
		}

		// A blank texture (GUI images).
		public static Texture2D Texture(string name)
		{
			Texture2D texture = new Texture2D(1, 1);
			texture.name = name;
			return texture;
		}
	}
}
