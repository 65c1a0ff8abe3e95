using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;

namespace Host
{
	// The typed commands of the host (README, "Commands"). Each takes the words of its line after
	// the name. A later job adds one with Commands.Add(name, handler).
	public static class Commands
	{
		public const int FramesPerSecond = 30;
		const int DragFrames = 10;

		static readonly Dictionary<string, Action<string[]>> handlers = new Dictionary<string, Action<string[]>>();

		static Commands()
		{
			Add("wait", Wait);
			Add("tap", Tap);
			Add("tapat", TapAt);
			Add("drag", Drag);
			Add("key", Key);
			Add("pad", Pad);
			Add("console", Console);
			Add("show", Show);
			Add("where", Where);
			Add("listen", Listen);
			Add("offers", StandIns.OffersCommand);
			Add("quit", Quit);
		}

		public static void Add(string name, Action<string[]> handler)
		{
			handlers[name] = handler;
		}

		// Runs one command line; an unknown name or a failing command prints an error line and the
		// run goes on.
		public static void Execute(string line)
		{
			string[] words = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			Action<string[]> handler;
			if(!handlers.TryGetValue(words[0], out handler))
			{
				Runner.Out.WriteLine("error: unknown command " + words[0]);
				return;
			}
			string[] args = new string[words.Length - 1];
			Array.Copy(words, 1, args, 0, args.Length);
			try
			{
				handler(args);
			}
			catch(Exception e) when (e is ArgumentException || e is FormatException)
			{
				Runner.Out.WriteLine("error: " + words[0] + ": " + e.Message);
			}
			catch(Exception e)
			{
				Runner.Out.WriteLine("error: " + words[0] + ": " + e);
			}
		}

		// wait S: S seconds of frames; stops early once the game has quit.
		static void Wait(string[] args)
		{
			Need(args, 1, "wait S");
			int frames = (int)Math.Round(Runner.ParseFloat(args[0]) * FramesPerSecond);
			for(int i = 0; i < frames && !EngineHost.QuitRequested; i++)
			{
				Frame();
			}
		}

		// tap PATH: presses and releases on the middle of that object's collider.
		static void Tap(string[] args)
		{
			Need(args, 1, "tap PATH");
			string path = string.Join(" ", args);
			GameObject go = FindActive(path);
			if(go == null)
			{
				throw new ArgumentException("no active object " + path);
			}
			Rect? rect = ScreenRect(go);
			if(rect == null)
			{
				throw new ArgumentException(path + " has no collider on screen");
			}
			Press(rect.Value.center);
		}

		// tapat X Y: the same at a screen point.
		static void TapAt(string[] args)
		{
			Need(args, 2, "tapat X Y");
			Press(new Vector2(Runner.ParseFloat(args[0]), Runner.ParseFloat(args[1])));
		}

		// A finger down for one frame, up the next, as the engine and the touch plug-in report it.
		public static void Press(Vector2 point)
		{
			EngineHost.PointerDown(point);
			Gestures.Down(point);
			Frame();
			EngineHost.PointerUp(point);
			Gestures.Up(point);
			Frame();
		}

		// drag DX DY [X Y]: from X Y (default the middle of the screen) by DX DY pixels over several
		// frames, with the touch plug-in's drag events on each.
		static void Drag(string[] args)
		{
			Need(args, 2, "drag DX DY [X Y]");
			Vector2 delta = new Vector2(Runner.ParseFloat(args[0]), Runner.ParseFloat(args[1]));
			Vector2 pos = new Vector2(Screen.width / 2f, Screen.height / 2f);
			if(args.Length >= 4)
			{
				pos = new Vector2(Runner.ParseFloat(args[2]), Runner.ParseFloat(args[3]));
			}
			EngineHost.PointerDown(pos);
			Gestures.Down(pos);
			Frame();
			Vector2 step = delta / DragFrames;
			for(int i = 0; i < DragFrames; i++)
			{
				pos += step;
				EngineHost.PointerMove(pos);
				Gestures.Dragging(pos, step);
				Frame();
			}
			Gestures.DraggingEnd(pos);
			EngineHost.PointerUp(pos);
			Gestures.Up(pos);
			Frame();
		}

		// key NAME: a KeyCode name (Escape, Menu) pressed for one frame.
		static void Key(string[] args)
		{
			Need(args, 1, "key NAME");
			KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), args[0], true);
			EngineHost.PressKey(key);
			Frame();
		}

		// pad left|right|up|down|a: what a gamepad driver sends, as ControllerGrid listens for it:
		// an axis value (+1 right / up, -1 left / down) or the A button; then a frame.
		static void Pad(string[] args)
		{
			Need(args, 1, "pad left|right|up|down|a");
			switch(args[0].ToLowerInvariant())
			{
				case "left":
					Messenger<float>.Broadcast("INPUT_X_AXIS", -1f, MessengerMode.DONT_REQUIRE_LISTENER);
					break;
				case "right":
					Messenger<float>.Broadcast("INPUT_X_AXIS", 1f, MessengerMode.DONT_REQUIRE_LISTENER);
					break;
				case "up":
					Messenger<float>.Broadcast("INPUT_Y_AXIS", 1f, MessengerMode.DONT_REQUIRE_LISTENER);
					break;
				case "down":
					Messenger<float>.Broadcast("INPUT_Y_AXIS", -1f, MessengerMode.DONT_REQUIRE_LISTENER);
					break;
				case "a":
					Messenger.Broadcast("INPUT_A_BUTTON", MessengerMode.DONT_REQUIRE_LISTENER);
					break;
				default:
					throw new ArgumentException("pad left|right|up|down|a");
			}
			Frame();
		}

		// console NAME ARGS: a debug console command; prints its answer.
		static void Console(string[] args)
		{
			Need(args, 1, "console NAME ARGS");
			Runner.Out.WriteLine(DebugConsole.Run(string.Join(" ", args)));
		}

		// show [PATH]: the scene name, then each active object under PATH (or every root); without
		// PATH, the board's state too when a level is in play (Board).
		static void Show(string[] args)
		{
			Runner.Out.WriteLine("scene: " + EngineHost.LoadedScene);
			if(args.Length > 0)
			{
				string path = string.Join(" ", args);
				GameObject go = FindActive(path);
				if(go == null)
				{
					throw new ArgumentException("no active object " + path);
				}
				int cut = path.LastIndexOf('/');
				ShowTree(go, cut < 0 ? "" : path.Substring(0, cut + 1));
			}
			else
			{
				foreach(GameObject root in EngineHost.Roots())
				{
					if(root.activeSelf)
					{
						ShowTree(root, "");
					}
				}
			}
			string offers = StandIns.OffersState();
			if(offers != null)
			{
				Runner.Out.WriteLine(offers);
			}
			string board = Board.Describe();
			if(board != null && args.Length == 0)
			{
				Runner.Out.WriteLine(board);
			}
		}

		// where PATH: the screen point of that active object's position, as the camera sees it.
		static void Where(string[] args)
		{
			Need(args, 1, "where PATH");
			string path = string.Join(" ", args);
			GameObject go = FindActive(path);
			if(go == null)
			{
				throw new ArgumentException("no active object " + path);
			}
			Vector3 p = Camera.main.WorldToScreenPoint(go.transform.position);
			Runner.Out.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0} at ({1:0},{2:0})", path, p.x, p.y));
		}

		// listen NAME [TYPE...]: from now on prints `heard NAME ARGS` whenever the game broadcasts
		// that event with those argument types (int, float, bool, string, Vector3), as a listener of
		// the event would get it.
		static void Listen(string[] args)
		{
			Need(args, 1, "listen NAME [int|float|bool|string|Vector3 ...]");
			string name = args[0];
			Type[] types = new Type[args.Length - 1];
			for(int i = 0; i < types.Length; i++)
			{
				types[i] = ListenTypes.TryGetValue(args[i + 1], out Type t) ? t : throw new ArgumentException("no argument type " + args[i + 1]);
			}
			if(types.Length == 0)
			{
				Messenger.AddListener(name, () => Heard(name));
				return;
			}
			if(types.Length > 3)
			{
				throw new ArgumentException("at most 3 argument types");
			}
			typeof(Commands).GetMethod("Listen" + types.Length, BindingFlags.NonPublic | BindingFlags.Static).MakeGenericMethod(types).Invoke(null, new object[] { name });
		}

		static readonly Dictionary<string, Type> ListenTypes = new Dictionary<string, Type>
		{
			{ "int", typeof(int) }, { "float", typeof(float) }, { "bool", typeof(bool) }, { "string", typeof(string) }, { "Vector3", typeof(Vector3) },
		};

		static void Listen1<T>(string name) { Messenger<T>.AddListener(name, a => Heard(name, a)); }
		static void Listen2<T, U>(string name) { Messenger<T, U>.AddListener(name, (a, b) => Heard(name, a, b)); }
		static void Listen3<T, U, V>(string name) { Messenger<T, U, V>.AddListener(name, (a, b, c) => Heard(name, a, b, c)); }

		static void Heard(string name, params object[] values)
		{
			StringBuilder line = new StringBuilder("heard " + name);
			foreach(object value in values)
			{
				line.Append(' ');
				if(value is Vector3)
				{
					Vector3 v = (Vector3)value;
					line.Append(string.Format(CultureInfo.InvariantCulture, "({0:0.##},{1:0.##},{2:0.##})", v.x, v.y, v.z));
				}
				else
				{
					line.Append(Convert.ToString(value, CultureInfo.InvariantCulture));
				}
			}
			Runner.Out.WriteLine(line.ToString());
		}

		static void ShowTree(GameObject go, string prefix)
		{
			string path = prefix + go.name;
			Runner.Out.WriteLine(Describe(go, path));
			Transform t = go.transform;
			for(int i = 0; i < t.childCount; i++)
			{
				GameObject child = t.GetChild(i).gameObject;
				if(child.activeSelf)
				{
					ShowTree(child, path + "/");
				}
			}
		}

		// One line of `show`: path, then text="…", sprite=…, alpha=… (a see-through sprite),
		// rect=(x,y,w,h) where present, and `hidden` when its renderer is switched off.
		public static string Describe(GameObject go, string path)
		{
			StringBuilder line = new StringBuilder(path);
			tk2dTextMesh text = go.GetComponent<tk2dTextMesh>();
			if(text != null)
			{
				line.Append(" text=\"").Append(text.DisplayedText).Append('"');
			}
			string sprite = StandIns.SpriteName(go);
			if(sprite != null)
			{
				line.Append(" sprite=").Append(sprite);
			}
			float? alpha = StandIns.SpriteAlpha(go);
			if(alpha != null)
			{
				line.Append(string.Format(CultureInfo.InvariantCulture, " alpha={0:0.##}", alpha.Value));
			}
			string texture = StandIns.TextureName(go);
			if(texture != null)
			{
				line.Append(" texture=\"").Append(texture).Append('"');
			}
			Rect? rect = ScreenRect(go);
			if(rect != null)
			{
				Rect r = rect.Value;
				line.Append(string.Format(CultureInfo.InvariantCulture, " rect=({0:0},{1:0},{2:0},{3:0})", r.x, r.y, r.width, r.height));
			}
			if(go.renderer != null && !go.renderer.enabled)
			{
				line.Append(" hidden");
			}
			return line.ToString();
		}

		// The screen rectangle of the object's enabled collider, seen by the main camera.
		public static Rect? ScreenRect(GameObject go)
		{
			Collider c = go.GetComponent<Collider>();
			if(c == null || !c.enabled || Camera.main == null)
			{
				return null;
			}
			return EngineHost.ScreenRect(c);
		}

		// An active object by its path as `show` prints it ("A/B/C" from a root).
		public static GameObject FindActive(string path)
		{
			string[] names = path.Split('/');
			foreach(GameObject root in EngineHost.Roots())
			{
				if(root.activeSelf && root.name == names[0])
				{
					GameObject found = FindUnder(root, names, 1);
					if(found != null)
					{
						return found;
					}
				}
			}
			return null;
		}

		static GameObject FindUnder(GameObject go, string[] names, int index)
		{
			if(index == names.Length)
			{
				return go;
			}
			Transform t = go.transform;
			for(int i = 0; i < t.childCount; i++)
			{
				GameObject child = t.GetChild(i).gameObject;
				if(child.activeSelf && child.name == names[index])
				{
					GameObject found = FindUnder(child, names, index + 1);
					if(found != null)
					{
						return found;
					}
				}
			}
			return null;
		}

		// quit: Application.Quit, as the device's back-out; it goes through at the end of the next
		// frame unless a script cancels it, then the run goes on.
		static void Quit(string[] args)
		{
			Application.Quit();
			Frame();
			if(!EngineHost.QuitRequested)
			{
				Runner.Out.WriteLine("quit cancelled");
			}
		}

		// One frame of the engine, with the plug-ins' queued answers delivered first.
		public static void Frame()
		{
			StandIns.BeforeFrame();
			EngineHost.Frame();
		}

		static void Need(string[] args, int count, string usage)
		{
			if(args.Length < count)
			{
				throw new ArgumentException("usage: " + usage);
			}
		}
	}
}
