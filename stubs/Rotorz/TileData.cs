// Stand-in for the Rotorz tile system (Rotorz.Tile): TileData, what a cell of a TileSystem holds,
// and TileIndex, a cell's row and column.
using UnityEngine;

namespace Rotorz.Tile
{
	[System.Serializable]
	public class TileData
	{
		// The tile's object, painted from its brush's prefab.
		public GameObject gameObject;

		// The name of the tile's object, e.g. "HotelRoom(Clone)" for a copy of the prefab HotelRoom.
		public string Name
		{
			get { return gameObject != null ? gameObject.name : null; }
		}
	}

	[System.Serializable]
	public struct TileIndex
	{
		public int row;
		public int column;

		public TileIndex(int row, int column)
		{
			this.row = row;
			this.column = column;
		}
	}
}
