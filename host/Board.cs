using System;
using System.Collections.Generic;
using System.Text;
using Rotorz.Tile;
using UnityEngine;

namespace Host
{
	// The board as the player sees it, for `board` (and the end of `show`), and `room ROW COLUMN`,
	// a tap on one room. The rooms' objects all share a name, so a path can't tell them apart; these
	// name a room by its floor (the row of the level's tile systems, 0 the ground floor) and its
	// column (0 on the right, as LevelTileSystemManager's mirrored rows count them).
	public static class Board
	{
		public static void AddCommands()
		{
			Commands.Add("board", args =>
			{
				string board = Describe();
				Runner.Out.WriteLine(board ?? "board: none");
			});
			Commands.Add("room", args =>
			{
				if(args.Length < 2)
				{
					throw new ArgumentException("usage: room ROW COLUMN");
				}
				GameObject room = Room(int.Parse(args[0]), int.Parse(args[1]));
				if(room == null)
				{
					throw new ArgumentException("no room at row " + args[0] + " column " + args[1]);
				}
				Rect? rect = Commands.ScreenRect(room);
				if(rect == null)
				{
					throw new ArgumentException("the room at row " + args[0] + " column " + args[1] + " has no collider on screen");
				}
				Commands.Press(rect.Value.center);
			});
		}

		static bool HasBoard()
		{
			return EngineHost.LoadedScene == GameScene.Name && LevelTileSystemManager.Instance.GameRows != null;
		}

		static GameObject Room(int row, int column)
		{
			if(!HasBoard() || row < 0 || row >= LevelTileSystemManager.Instance.GameRows.Count)
			{
				return null;
			}
			TileSystem rooms = LevelTileSystemManager.Instance.GetTileSystem(row, "RoomLayer");
			if(rooms == null || !LevelTileSystemManager.RoomBehaviourExists(rooms, column))
			{
				return null;
			}
			return rooms.GetTile(0, column).gameObject;
		}

		// The counts the game keeps (moves, free rooms, floors cleared, score, tokens), then the
		// floors in view from the top, each with the screen height of its rooms' middle (it drops as
		// the camera climbs), its meter's score against the target and its rooms from left to right
		// on screen (column, who is in it or `free`, the scare label when shown, `(dark)` when the
		// room is out of play, `(hint)` when its hint is lit), then the queue from its front. Null
		// without a board.
		public static string Describe()
		{
			if(!HasBoard())
			{
				return null;
			}
			LevelTileSystemManager board = LevelTileSystemManager.Instance;
			GameModel model = GameModel.Instance;
			StringBuilder text = new StringBuilder();
			text.AppendFormat("board: moves {0}, free rooms {1}, floors cleared {2}, score {3}, tokens {4}", model.numMoves, model.numFreeTiles, model.floorsCleared, model.levelScore, model.tokens);
			int onScreen = board.tileSystemConfig.onScreenRows;
			for(int row = Math.Min(board.BottomRow + onScreen, board.GameRows.Count) - 1; row >= board.BottomRow; row--)
			{
				string line = Floor(row);
				if(line != null)
				{
					text.Append('\n').Append(line);
				}
			}
			text.Append('\n').Append("queue: ").Append(string.Join(", ", Queue()));
			return text.ToString();
		}

		static string Floor(int row)
		{
			TileSystem rooms = LevelTileSystemManager.Instance.GetTileSystem(row, "RoomLayer");
			if(rooms == null || !LevelTileSystemManager.Instance.RowHasRooms(row))
			{
				return null;
			}
			StringBuilder line = new StringBuilder("row " + row);
			Rect? rect = null;
			for(int column = 0; column < rooms.columns && rect == null; column++)
			{
				if(LevelTileSystemManager.RoomBehaviourExists(rooms, column))
				{
					rect = Commands.ScreenRect(rooms.GetTile(0, column).gameObject);
				}
			}
			if(rect != null)
			{
				line.Append(" y=").Append((int)Math.Round(rect.Value.center.y));
			}
			RowVO floor = Meter(row);
			if(floor != null)
			{
				RowScoreMeter meter = floor.rowScoreMeter;
				line.Append(" score ").Append(Label(meter.transform.Find("CurrentScore"))).Append('/').Append(Label(meter.transform.Find("NeededScore")));
				if(floor.completed)
				{
					line.Append(" cleared");
				}
			}
			line.Append(':');
			for(int column = rooms.columns - 1; column >= 0; column--)
			{
				if(!LevelTileSystemManager.RoomBehaviourExists(rooms, column))
				{
					continue;
				}
				GameObject room = rooms.GetTile(0, column).gameObject;
				line.Append(' ').Append(column).Append('=').Append(Occupant(row, column));
				string scare = Label(room.transform.Find("RoomValueLabel"));
				if(scare.Length > 0)
				{
					line.Append(scare);
				}
				if(!room.GetComponent<RoomBehaviour>().roomActive)
				{
					line.Append("(dark)");
				}
				if(room.GetComponent<RoomBehaviour>().suggestedRoomDisplay.activeSelf)
				{
					line.Append("(hint)");
				}
			}
			return line.ToString();
		}

		static RowVO Meter(int row)
		{
			foreach(RowVO floor in GameModel.Instance.rows)
			{
				if(floor != null && floor.index == row && floor.rowScoreMeter != null)
				{
					return floor;
				}
			}
			return null;
		}

		// Who is in the room: the visitor's prefab name on the guest or ghost layer, or `free`.
		static string Occupant(int row, int column)
		{
			foreach(string layer in new string[] { "GuestLayer", "GhostLayer" })
			{
				TileSystem visitors = LevelTileSystemManager.Instance.GetTileSystem(row, layer);
				if(LevelTileSystemManager.PlaceableTileBehaviourExists(visitors, column))
				{
					return visitors.GetTile(0, column).gameObject.name.Replace("(Clone)", "");
				}
			}
			return "free";
		}

		// A label's text as shown: empty when its renderer is off.
		static string Label(Transform t)
		{
			if(t == null || !t.gameObject.activeInHierarchy)
			{
				return "";
			}
			tk2dTextMesh mesh = t.GetComponent<tk2dTextMesh>();
			if(mesh == null || (t.renderer != null && !t.renderer.enabled))
			{
				return "";
			}
			return mesh.text;
		}

		// The queue's cards from the front (the highest on screen).
		static List<string> Queue()
		{
			List<TilePaternBehaviour> cards = new List<TilePaternBehaviour>();
			GameObject container = GameObject.Find(TileQueueBehaviour.TILE_SYSTEM_QUEUECONTAINER_NAME);
			if(container != null)
			{
				foreach(TilePaternBehaviour card in container.GetComponentsInChildren<TilePaternBehaviour>())
				{
					if(card.visitor != null)
					{
						cards.Add(card);
					}
				}
			}
			cards.Sort((a, b) => b.transform.localPosition.y.CompareTo(a.transform.localPosition.y));
			List<string> names = new List<string>();
			foreach(TilePaternBehaviour card in cards)
			{
				names.Add(card.visitor.prefab);
			}
			return names;
		}
	}
}
