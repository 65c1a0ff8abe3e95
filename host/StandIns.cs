using UnityEngine;

namespace Host
{
	// The host's side of the plug-in stand-ins: their settings for a run, the answers they queue
	// for the next frame, and what `show` reads from them.
	public static class StandIns
	{
		// A fresh run: no objects, listeners or debug commands of an earlier run in this process,
		// no queued answers, and the settings the options give.
		public static void Apply(bool underAge)
		{
			EngineHost.Reset();
			Messenger.Reset();
			DebugConsole.Reset();
			ServiceStandIns.Reset();
			Terms.Reset();
			Offers.Reset();
			Terms.AgeCriteriaMet = !underAge;
		}

		// Delivers the plug-ins' queued answers, as their manager objects would receive them at the
		// start of a frame.
		public static void BeforeFrame()
		{
			ServiceStandIns.Pump();
		}

		// The offers button line of `show`, when the button is on screen.
		public static string OffersState()
		{
			if(!Offers.IsUIActive)
			{
				return null;
			}
			return "offers button: shown " + Offers.UICorner;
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
