/*
 * Builds a grid of selectable menu tiles with the Rotorz tile library, for either talismans or
 * store items. Init must run first: it picks the brush and scene container for the chosen type,
 * turns the container and adds a TileSystem to it. CreateTalismanTiles or CreateStoreItemTiles
 * then sizes the grid from the data count, records its pixel size and calls populate. populate
 * paints each cell and hands one data record to the component on the painted tile. The grid sizes,
 * brush and container stay in the shared singleton for later readers.
 */
using UnityEngine;
using System.Collections;
using Rotorz.Tile;
using System;

public class MenuTileSystemManager {

	/// <summary>
	/// Type keys passed to Init; populate compares _currentType against them to decide which data
	/// array and which tile component to fill.
	/// </summary>
	public const string TALISMANS = "talismans";
	public const string STOREITEMS = "storeitems";

	private const float TALISMAN_TILE_WIDTH = 600f;
	private const float TALISMAN_TILE_HEIGHT = 270f;
	private const float TALISMAN_TILE_DEPTH = 1f;
	private const string TALISMAN_CONTAINER_GO = "TalismanTileContainer";

	private const float STOREITEM_TILE_WIDTH = 650f;
	private const float STOREITEM_TILE_HEIGHT = 800f;
	private const float STOREITEM_TILE_DEPTH = 1f;
	private const string STOREITEM_CONTAINER_GO = "StoreItemTileContainer";

	private const string BRUSH_PATH = "TileBrushes/";
	private Brush _tileBrush;
	private GameObject _tileSystemContainer;
	private int _numOfColumns;
	private int _numOfRows;
	private TileSystem _tileSystem;
	private TalismanInfo[] _talismans;
	private StoreItemsInfo[] _storeItems;
	private string _currentType;
	private float _gridWidth;
	private float _gridHeight;


	static MenuTileSystemManager instance;
	public static MenuTileSystemManager Instance
	{
		get
		{
			if(instance == null)
			{
				instance = new MenuTileSystemManager();
			}
			return instance;
		}
	}
	
	private MenuTileSystemManager(){}
	


	void Start(){
		
	}

	public void Init(string type){
		_currentType = type;
		
		if(_currentType == TALISMANS){
			_tileBrush = AssetLoaderUtil.LoadTileBrush(BRUSH_PATH + "TalismanSelectButton");
			_tileSystemContainer = GameObject.Find(TALISMAN_CONTAINER_GO);
			// Only the talisman branch loads its data here; store items are fetched per page in
			// CreateStoreItemTiles.
			_talismans = SessionModel.Instance.talismanVO.talismans;
		}else if(_currentType == STOREITEMS){
			_tileBrush = AssetLoaderUtil.LoadTileBrush(BRUSH_PATH + "StoreItemSelectButton");
			_tileSystemContainer = GameObject.Find(STOREITEM_CONTAINER_GO);
		}else{
			Debug.LogWarning("--------------No type chosen for menu tile system manager------------");
		}
		
		// A 180 degree turn about Y reverses the container's local X direction in world space, so
		// the columns painted later run the opposite way across the world.
		_tileSystemContainer.transform.Rotate(new Vector3(0.0f, 180.0f, 0.0f));
		// Each call adds a further TileSystem component to the same container.
		_tileSystem = _tileSystemContainer.AddComponent<TileSystem>();
	}

	public GameObject CreateTalismanTiles(){

		//determine number of columns and rows based on amount of talismans
		double numOfTalismans = _talismans.Length;
		// Two rows, filled column by column: 5 talismans give Ceiling(5 / 2.0) = 3 columns and 6
		// cells, one of which populate erases; holding the count as a double keeps the division
		// from truncating.
		_numOfColumns = (int)Math.Ceiling(numOfTalismans / 2);
		_numOfRows = 2;
		
		//create tile system based on number of talismans
		_tileSystem.CreateSystem(TALISMAN_TILE_WIDTH, TALISMAN_TILE_HEIGHT, TALISMAN_TILE_DEPTH, _numOfRows, _numOfColumns, 30, 30);
		// Pixel extent of the grid, e.g. 3 columns x 600 = 1800 wide and 2 rows x 270 = 540 high.
		_gridWidth = _tileSystem.columns * TALISMAN_TILE_WIDTH;
		_gridHeight = _tileSystem.rows * TALISMAN_TILE_HEIGHT;
		
		//populate tiles 
		populate();
		
		//return the last tile in the grid
		return _tileSystem.GetTile(_numOfRows - 1, _numOfColumns - 1).gameObject;
	}


	public GameObject CreateStoreItemTiles(string storePage){
		ArrayList items = StoreModel.Instance.storeItemsVO.getStoreItemsByType(storePage);
		_storeItems = (StoreItemsInfo[])items.ToArray(typeof(StoreItemsInfo));



		// One row with exactly one column per item, so every painted cell gets an item and
		// populate never erases here; e.g. 4 items give a 2600 x 800 grid.
		_numOfColumns = _storeItems.Length;
		_numOfRows = 1;
		_tileSystem.CreateSystem(STOREITEM_TILE_WIDTH, STOREITEM_TILE_HEIGHT, STOREITEM_TILE_DEPTH, _numOfRows, _numOfColumns, 30, 30);
		_gridWidth = _tileSystem.columns * STOREITEM_TILE_WIDTH;
		_gridHeight = _tileSystem.rows * STOREITEM_TILE_HEIGHT;
		populate();
		return _tileSystem.GetTile(_numOfRows - 1, _numOfColumns - 1).gameObject;
	}
	
	/// <summary>
	/// Within each column, rows run from 0 upward, so data index 0 lands at row 0 of the last
	/// column. With 5 talismans the order is (0,2),(1,2),(0,1),(1,1),(0,0); the sixth cell (1,0) is
	/// painted, found past the end of the array, erased, and done stops all further painting.
	/// Nothing is painted when no brush was loaded.
	/// </summary>
	public void populate(){
		int count = 0;
		bool done = false;
		
		//paint a grid of tiles
		if(_tileBrush != null){
			
			//paint tiles column by column, from the last column to the first
				for(int column = _numOfColumns - 1; column >= 0; column--){
					for(int row = 0; row < _numOfRows; row++){
						if(!done){
							
							// The cell is painted before the bounds check, so a surplus cell
							// exists briefly and is then removed by EraseTile.
							_tileBrush.Paint(_tileSystem, row, column);
							
							//set the information for each tile
							if(_currentType == TALISMANS){
								if(count >= _talismans.Length){
									done = true;
									_tileSystem.EraseTile(row, column);
								}else{
									//get a reference to the TalismanIconBehaviour and put talisman data as member variable
									TalismanIconBehaviour behaviourRef = _tileSystem.GetTile(row, column).gameObject.GetComponent<TalismanIconBehaviour>();
									behaviourRef.talismanInfo = _talismans[count];
								}
							}else if(_currentType == STOREITEMS){
								if(count >= _storeItems.Length){
									done = true;
									_tileSystem.EraseTile(row, column);
								}else{
									//get a reference to the StoreItemBehaviour and put store item data as member variable
									StoreItemBehaviour behaviourRef = _tileSystem.GetTile(row, column).gameObject.GetComponentInChildren<StoreItemBehaviour>();
									// Store tiles may carry their StoreItemBehaviour on a child,
									// so this search includes children, unlike the talisman
									// lookup.
									behaviourRef.MyStoreItem = _storeItems[count];
								}
							}
							// count advances for every painted cell, including the erased one, and
							// is the index into the data array.
							count++;
						}
					}
				}		
		}
	}
	
	/// <summary>
	/// Public setters let callers overwrite the stored grid values without repainting the tile
	/// system.
	/// </summary>
	public int numOfColumns {
		get{
			return _numOfColumns;
		}
		set{
			_numOfColumns = value;
		}
	}
	
	public int numOfRows {
		get{
			return _numOfRows;
		}
		set{
			_numOfRows = value;
		}
	}
	
	public GameObject tileSystemContainer {
		get{
			return _tileSystemContainer;
		}
		set{
			_tileSystemContainer = value;
		}
	}
	
	public Brush tileBrush {
		get{
			return _tileBrush;
		}
		set{
			_tileBrush = value;
		}
	}
	
	public TileSystem tileSystem {
		get{
			return _tileSystem;
		}
		set{
			_tileSystem = value;
		}
	}
	
	public float gridWidth {
		get{
			return _gridWidth;
		}
		set{
			_gridWidth = value;
		}
	}
	
	public float gridHeight {
		get{
			return _gridHeight;
		}
		set{
			_gridHeight = value;
		}
	}
	
	public TalismanInfo[] Talismans{
		get{
			return _talismans;
		}
	}
}
