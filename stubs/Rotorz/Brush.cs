// Stand-in for the Rotorz tile system (Rotorz.Tile): Brush, a tile asset that paints copies of its
// prefab into the cells of a TileSystem.
using UnityEngine;

namespace Rotorz.Tile
{
	public class Brush : UnityEngine.Object
	{
		// What the brush paints.
		public GameObject prefab;

		// Puts a copy of the prefab in that cell, at the cell's centre, in place of the tile that was
		// there; null when the cell is outside the grid.
		public TileData Paint(TileSystem system, int row, int column)
		{
			if(!system.InGrid(row, column))
			{
				return null;
			}
			system.EraseTile(row, column);
			TileData tile = new TileData();
			tile.gameObject = (GameObject)Object.Instantiate(prefab);
			system.SetTile(row, column, tile);
			return tile;
		}
	}
}
