// Stand-in for the Rotorz tile system (Rotorz.Tile): TileSystem, a grid of rows and columns on its
// object's plane, and Chunk, a child object holding the tiles of one block of cells. Rows run down
// (-y) and columns right (+x) from the system's origin; the tile of cell (row, column) sits at the
// cell's centre, (column + 0.5) * width, -(row + 0.5) * height, in the system's space.
using UnityEngine;

namespace Rotorz.Tile
{
	public class TileSystem : MonoBehaviour
	{
		[SerializeField]
		int _rows;
		[SerializeField]
		int _columns;
		[SerializeField]
		Vector3 _cellSize;
		[SerializeField]
		int _chunkWidth;
		[SerializeField]
		int _chunkHeight;
		[SerializeField]
		Chunk[] _chunks = new Chunk[0];

		public int rows
		{
			get { return _rows; }
		}

		public int columns
		{
			get { return _columns; }
		}

		// Row by row, ceil(columns / chunkWidth) chunks to a row.
		public Chunk[] Chunks
		{
			get { return _chunks; }
		}

		public void CreateSystem(float tileWidth, float tileHeight, float tileDepth, int rows, int columns, int chunkWidth, int chunkHeight)
		{
			_cellSize = new Vector3(tileWidth, tileHeight, tileDepth);
			_rows = rows;
			_columns = columns;
			_chunkWidth = chunkWidth;
			_chunkHeight = chunkHeight;
			int chunkRows = (rows + chunkHeight - 1) / chunkHeight;
			int chunkColumns = (columns + chunkWidth - 1) / chunkWidth;
			_chunks = new Chunk[chunkRows * chunkColumns];
			for(int cr = 0; cr < chunkRows; cr++)
			{
				for(int cc = 0; cc < chunkColumns; cc++)
				{
					GameObject chunkObject = new GameObject("chunk_" + cr + "_" + cc);
					chunkObject.transform.parent = transform;
					chunkObject.transform.localPosition = new Vector3(cc * chunkWidth * tileWidth, -cr * chunkHeight * tileHeight, 0);
					chunkObject.transform.localRotation = Quaternion.identity;
					chunkObject.transform.localScale = Vector3.one;
					Chunk chunk = chunkObject.AddComponent<Chunk>();
					chunk.tiles = new TileData[chunkWidth * chunkHeight];
					_chunks[cr * chunkColumns + cc] = chunk;
				}
			}
		}

		// The tile in that cell, or null when the cell is empty or outside the grid.
		public TileData GetTile(int row, int column)
		{
			if(!InGrid(row, column))
			{
				return null;
			}
			return ChunkOf(row, column).tiles[SlotOf(row, column)];
		}

		public TileData GetTile(TileIndex index)
		{
			return GetTile(index.row, index.column);
		}

		// Empties the cell and destroys its tile's object.
		public void EraseTile(int row, int column)
		{
			TileData tile = GetTile(row, column);
			if(tile == null)
			{
				return;
			}
			ChunkOf(row, column).tiles[SlotOf(row, column)] = null;
			if(tile.gameObject != null)
			{
				Destroy(tile.gameObject);
			}
		}

		public void EraseAllTiles()
		{
			for(int row = 0; row < _rows; row++)
			{
				for(int column = 0; column < _columns; column++)
				{
					EraseTile(row, column);
				}
			}
		}

		// The cell where the ray meets the system's plane, clamped into the grid.
		public TileIndex ClosestTileIndexFromRay(Ray ray)
		{
			Vector3 origin = transform.InverseTransformPoint(ray.origin);
			Vector3 direction = transform.InverseTransformDirection(ray.direction);
			if(System.Math.Abs(direction.z) > 1E-06f)
			{
				origin = origin + direction * (-origin.z / direction.z);
			}
			int column = _cellSize.x > 0 ? (int)System.Math.Floor(origin.x / _cellSize.x) : 0;
			int row = _cellSize.y > 0 ? (int)System.Math.Floor(-origin.y / _cellSize.y) : 0;
			return new TileIndex(Clamp(row, _rows), Clamp(column, _columns));
		}

		// Puts the tile's object in the empty cell, under the cell's chunk at the cell's centre, and
		// records it there.
		internal void SetTile(int row, int column, TileData tile)
		{
			Chunk chunk = ChunkOf(row, column);
			Transform t = tile.gameObject.transform;
			Quaternion rotation = t.localRotation;
			Vector3 scale = t.localScale;
			t.parent = chunk.transform;
			int chunkRow = row / _chunkHeight;
			int chunkColumn = column / _chunkWidth;
			t.localPosition = new Vector3(((column - chunkColumn * _chunkWidth) + 0.5f) * _cellSize.x, -((row - chunkRow * _chunkHeight) + 0.5f) * _cellSize.y, 0);
			t.localRotation = rotation;
			t.localScale = scale;
			chunk.tiles[SlotOf(row, column)] = tile;
		}

		internal bool InGrid(int row, int column)
		{
			return row >= 0 && row < _rows && column >= 0 && column < _columns;
		}

		Chunk ChunkOf(int row, int column)
		{
			int chunkColumns = (_columns + _chunkWidth - 1) / _chunkWidth;
			return _chunks[(row / _chunkHeight) * chunkColumns + column / _chunkWidth];
		}

		int SlotOf(int row, int column)
		{
			return (row % _chunkHeight) * _chunkWidth + column % _chunkWidth;
		}

		static int Clamp(int value, int count)
		{
			return value < 0 ? 0 : (value >= count ? count - 1 : value);
		}
	}

	public class Chunk : MonoBehaviour
	{
		// The chunk's cells, row by row, chunkWidth to a row; null where a cell is empty.
		public TileData[] tiles;
	}
}
