using Rotorz.Tile;
using UnityEngine;

namespace Host
{
	// The gamepad cursor: ControllerGrid on a tile system of GridNormal cells laid over the rooms
	// of the play area's rows, one cell a room. It is a child of the main camera, so it stays on
	// the rows in view as the camera climbs a row at a time. Like the rows of the board
	// (LevelTileSystemManager) it is turned half round about y, so its columns run right to left
	// from the same x, and its rows run down from the top row in view; its cells sit in front of
	// the rooms, and A casts a ray from the chosen cell along +z onto its room.
	public static partial class GameScene
	{
		// How far in front of the camera the cells sit (the rooms are some 1650 units away).
		const float GridDistance = 100;

		static partial void BuildGamepad()
		{
			TileSystemConfigVO config = Assets.TileConfig;
			float w = config.tileWidth;
			float h = config.tileHeight;

			// The board's rows stand at x = resolution.x / 2 + columns * w / 2 - 10 (the camera is at
			// resolution.x / 2); with the bottom row in view at y, the camera is at
			// y - h - h / 2.75 - 50 (GameCameraBehaviour), so the top of the rows in view is
			// onScreenRows * h + h / 2.75 + 50 above it.
			GameObject go = Make.Obj("ControllerGrid", Camera.gameObject, config.columns * w / 2f - 10, config.onScreenRows * h + h / 2.75f + 50, GridDistance);
			go.transform.localRotation = Quaternion.Euler(new Vector3(0, 180, 0));
			TileSystem grid = go.AddComponent<TileSystem>();
			grid.CreateSystem(w, h, config.tileDepth, config.onScreenRows, config.columns, 30, 30);

			GameObject cell = EngineHost.CreatePrefab("GridCell");
			Make.Sprite(cell, "GridNormal");
			Brush brush = Make.TileBrush("GridCell", cell);
			for(int row = 0; row < grid.rows; row++)
			{
				for(int column = 0; column < grid.columns; column++)
				{
					brush.Paint(grid, row, column).gameObject.name = "Cell" + row + "_" + column;
				}
			}
			go.AddComponent<ControllerGrid>();
		}
	}
}
