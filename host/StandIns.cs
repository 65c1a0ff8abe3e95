using UnityEngine;

namespace Host
{
	// The host's side of the plug-in stand-ins: their settings for a run, the answers they queue
	// for the next frame, and what `show` reads from them.
	public static class StandIns
	{
		// A fresh run: no objects, listeners or debug commands of an earlier run in this process,
		// no queued answers, and the settings the options give: the age answer, the Facebook
		// account on the device ("ID:NAME", "none", or null for the default) and the Google one
		// ("NAME", "none", or null).
		public static void Apply(bool underAge, string facebook = null, string playGames = null)
		{
			EngineHost.Reset();
			Messenger.Reset();
			DebugConsole.Reset();
			ServiceStandIns.Reset();
			Terms.Reset();
			Offers.Reset();
			Prime31.Facebook.Reset();
			PlayGameServices.Reset();
			Terms.AgeCriteriaMet = !underAge;
			if(facebook == "none")
			{
				Prime31.Facebook.LocalPlayerId = "";
			}
			else if(facebook != null)
			{
				int cut = facebook.IndexOf(':');
				Prime31.Facebook.LocalPlayerId = facebook.Substring(0, cut);
				Prime31.Facebook.LocalPlayerName = facebook.Substring(cut + 1);
			}
			if(playGames != null)
			{
				PlayGameServices.LocalPlayerName = playGames == "none" ? "" : playGames;
			}
		}

		// Delivers the plug-ins' queued answers, as their manager objects would receive them at the
		// start of a frame.
		public static void BeforeFrame()
		{
			ServiceStandIns.Pump();
		}

		// The offers lines of `show`: the button when it is on screen, the wall when it is open.
		public static string OffersState()
		{
			string state = Offers.IsUIActive ? "offers button: shown " + Offers.UICorner : null;
			if(Offers.IsWallOpen)
			{
				state = (state == null ? "" : state + "\n") + "offers wall: open";
			}
			return state;
		}

		// offers [close]: the player taps the Offers plug-in's button (its wall opens over the game),
		// or closes the wall; then a frame.
		public static void OffersCommand(string[] args)
		{
			bool close = args.Length > 0 && args[0] == "close";
			if(args.Length > 0 && !close)
			{
				throw new System.ArgumentException("usage: offers [close]");
			}
			if(close ? !Offers.CloseWall() : !Offers.TapButton())
			{
				throw new System.ArgumentException(close ? "the offers wall is not open" : "no offers button on screen");
			}
			Commands.Frame();
		}

		// The picture a plain renderer shows (a texture set on its material), or null.
		public static string TextureName(GameObject go)
		{
			Renderer r = go.GetComponent<MeshRenderer>();
			if(r == null || r.sharedMaterial == null || r.sharedMaterial.mainTexture == null)
			{
				return null;
			}
			return r.sharedMaterial.mainTexture.name;
		}

		// The name of the sprite an object shows, or null when it has no sprite.
		public static string SpriteName(GameObject go)
		{
			tk2dBaseSprite sprite = go.GetComponent<tk2dBaseSprite>();
			if(sprite == null)
			{
				return null;
			}
			return sprite.CurrentSprite != null ? sprite.CurrentSprite.name : null;
		}

		// The opacity of an object's sprite, to two places, when it is see-through (below 1), else
		// null.
		public static float? SpriteAlpha(GameObject go)
		{
			tk2dBaseSprite sprite = go.GetComponent<tk2dBaseSprite>();
			if(sprite == null || sprite.color.a >= 1)
			{
				return null;
			}
			return (float)System.Math.Round(sprite.color.a, 2) + 0f;
		}
	}
}

namespace Host
{
	// The touch plug-in's events, raised as it would raise them from a finger on the screen.
	public static class Gestures
	{
		public static void Down(Vector2 pos)
		{
			Gesture.RaiseDown(pos);
		}

		public static void Up(Vector2 pos)
		{
			Gesture.RaiseUp(pos);
		}

		public static void Dragging(Vector2 pos, Vector2 delta)
		{
			Gesture.RaiseDragging(new DragInfo(pos, delta));
		}

		public static void DraggingEnd(Vector2 pos)
		{
			Gesture.RaiseDraggingEnd(pos);
		}
	}
}
