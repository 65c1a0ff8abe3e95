/*
 * Builds a grid of menu tiles at Start and fills each tile with one data item of the kind chosen
 * by MyType: talismans or store items read from MyJsonData, or levels taken from
 * PlayerProfileModel. init sizes the grid from the item count, creates a tile system on this
 * object, has populate paint and configure each cell with MyBrush, then sizes the box collider to
 * the grid. It then broadcasts TILE_WIDTH_SET with the tile width and the level tile objects.
 * Width, Height, GetFirstTile and SetPosition read the state init leaves, so they only hold real
 * values after Start.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using JsonFx.Json;

public class MenuTileSystemBehaviour : MonoBehaviour 
{
	public TYPE			MyType;
	public STORE_PAGE 	MyStorePage;
	public Rotorz.Tile.Brush MyBrush;
	public TextAsset	MyJsonData;
	public float		TileWidth;
	public float		TileHeight;
	public float		TileDepth;

	public static string TILESYSTEM_ICON_TAG = "TileSystemIcon";
	
	private int								_numOfColumns;
	private int								_numOfRows;
	private int								_totalItemsCount;
	private float							_gridWidth;
	private float							_gridHeight;
	private Rotorz.Tile.TileSystem			_tileSystem;
	private TalismanInfo[]					_talismans;
	private	StoreItemsInfo[]				_storeItems;
	private LevelInfo[]						_levels;
	/// <summary>
	/// Indexed by (int)MyStorePage, so its order must follow STORE_PAGE: NONE maps to the empty
	/// string, TALISMAN to talisman, and so on.
	/// </summary>
	private string[]						storePages = {string.Empty, "talisman", "boobucks", "characterpacks", "hotels"};
	private JsonReader						reader;
	/// <summary>
	/// Only LEVEL tiles are added; for other types the list stays empty but is still broadcast.
	/// </summary>
	private List<GameObject>				_tileSystemItems;
	
	
	// Use this for initialization
	void Awake() 
	{ 
	}
	
	void OnEnable() 
	{
	}

	void OnDisable() 
	{  
	}
	
	void Start() 
	{ 
		init ();
	}

	// Update is called once per frame
	void Update () 
	{		
	}
	
	private void init()
	{
		_tileSystemItems = new List<GameObject>();

		_tileSystem = gameObject.AddComponent<Rotorz.Tile.TileSystem>();
		reader 		= new JsonReader(MyJsonData.text);
		
		switch(MyType)
		{
			case TYPE.TALISMANS:
				TalismanVO talismanVO 		= (TalismanVO)reader.Deserialize(typeof(TalismanVO));
				_talismans 					= talismanVO.talismans;
				_totalItemsCount 			= _talismans.Length;
				// Copied to a double so the division is not integer division. For example, 7
				// talismans give Ceiling(3.5) = 4 columns in two rows, leaving one cell empty.
				double division 			= _totalItemsCount;

				_numOfColumns 				= (int)System.Math.Ceiling(division/2);
				_numOfRows 					= 2;
				break;
			
			case TYPE.STORE_ITEMS:
				StoreItemsVO storeItemsVO 	= (StoreItemsVO)reader.Deserialize(typeof(StoreItemsVO));
				// The page enum picks the type string; for example, BOO_BUCKS is index 2 and
				// becomes boobucks.
				System.Collections.ArrayList itemsByType = storeItemsVO.getStoreItemsByType(storePages[(int)MyStorePage]);

				_storeItems					= (StoreItemsInfo[])itemsByType.ToArray(typeof(StoreItemsInfo));
				_totalItemsCount			= _storeItems.Length;

				// Store items and levels lie in one row, with one column per item.
				_numOfColumns 				= _totalItemsCount;
				_numOfRows 					= 1;
				break;
			
			case TYPE.LEVEL:
				LevelInfoVO levelInfoVO 	= PlayerProfileModel.Instance.levels;
				_levels						= levelInfoVO.levelInfo;
				_totalItemsCount			= _levels.Length;

				_numOfColumns 				= _totalItemsCount;
				_numOfRows 					= 1;
				break;
		}
			
		_tileSystem.CreateSystem(TileWidth, TileHeight, TileDepth, _numOfRows, _numOfColumns, 30, 30);

		// Must follow CreateSystem, since populate paints into the grid's cells.
		populate();

		_gridWidth 					= _tileSystem.columns * TileWidth;
		_gridHeight 				= _tileSystem.rows * TileHeight;

		float discToRight			= _gridWidth/2;

		// The collider spans the whole grid and is centered half a grid width to the right. For
		// example, 5 tiles of width 200 give size x 1000 and center x 500. Its center y cancels
		// this object's local y, so it sits at the parent's y origin when unscaled.
		BoxCollider bc 				= (BoxCollider)this.gameObject.collider;
		bc.size 					= new Vector3(_gridWidth, 800, 1);
		bc.center 					= new Vector3(discToRight, this.gameObject.transform.localPosition.y * -1, 0);
			
		Messenger<float, List<GameObject>>.Broadcast("TILE_WIDTH_SET", TileWidth, _tileSystemItems, MessengerMode.DONT_REQUIRE_LISTENER);
	}
	
	void populate()
	{
		int counter = 0;
		// Fills from the rightmost column leftwards and, within a column, from row 0 down the
		// rows, so item 0 lands in the last column. With 3 levels, level 0 goes to column 2, level
		// 1 to column 1, and level 2 to column 0.
		for(int currentCol = _numOfColumns - 1; currentCol >= 0; currentCol--)
		{
			for(int currentRow = 0; currentRow < _numOfRows; currentRow++)
			{
				// Only reached for talismans with an odd count. With 7 items, the break hits row 1
				// of column 0, leaving that cell unpainted; column 0 is the last, so the outer
				// loop ends there too.
				if(counter >= _totalItemsCount)
					break;

				MyBrush.Paint(_tileSystem, currentRow, currentCol);
				if(MyType == TYPE.TALISMANS)
				{
					TalismanIconBehaviour tileBehaviour	= _tileSystem.GetTile(currentRow, currentCol).gameObject.GetComponent<TalismanIconBehaviour>();
					tileBehaviour.talismanInfo			= _talismans[counter];
					// The display name and description keys on the info object are overwritten by
					// their localized, upper-cased text.
					tileBehaviour.talismanInfo.displayName = Strings.Instance.GetString(tileBehaviour.talismanInfo.displayName).ToUpper();
					tileBehaviour.talismanInfo.description = Strings.Instance.GetString(tileBehaviour.talismanInfo.description).ToUpper();
				}
				else if(MyType == TYPE.STORE_ITEMS)
				{
					StoreItemBehaviour storeItemBehaviour	= _tileSystem.GetTile(currentRow, currentCol).gameObject.GetComponentInChildren<StoreItemBehaviour>();
					// Setting MyStoreItem redraws the labels at once with the unlocalized name;
					// the tile's Start later redraws them after the localized name below is
					// written.
					storeItemBehaviour.MyStoreItem			= _storeItems[counter];
					storeItemBehaviour.MyStoreItem.displayName = Strings.Instance.GetString(storeItemBehaviour.MyStoreItem.displayName).ToUpper();
					storeItemBehaviour.MyStoreItem.description = Strings.Instance.GetString(storeItemBehaviour.MyStoreItem.description).ToUpper();
				}
				else if(MyType == TYPE.LEVEL)
				{
					GameObject tileObj 						= _tileSystem.GetTile(currentRow, currentCol).gameObject;
					LevelContainerBehaviour lib				= tileObj.GetComponentInChildren<LevelContainerBehaviour>();
					lib.myTileHeight 						= TileHeight;
					lib.levelInfo							= _levels[counter];
					_tileSystemItems.Add(tileObj);
					// Named by column, so with the right-to-left fill 3 levels are named Level 2,
					// Level 1 and Level 0 in level order.
					tileObj.name							= "Level " + currentCol;
				}
				
				counter ++;
			}
		}
	}
	
	public float Width
	{
		get { return _gridWidth; }
	}
	
	public float Height
	{
		get { return _gridHeight; }
	}
	
	public Rotorz.Tile.TileSystem MyTileSystem
	{
		get { return _tileSystem; }
	}
	
	public List<GameObject> TileSystemItems
	{
		get { return _tileSystemItems; }
	}
	
	public GameObject GetFirstTile()
	{
		// Both branches give row 0: talismans have 2 rows and the other types 1, and the first
		// item sits in the last column.
		int firstRow 	= MyType == TYPE.TALISMANS ? _numOfRows - 2: _numOfRows -1;
		return 		_tileSystem.GetTile(firstRow, _numOfColumns - 1).gameObject;
	}
	
	public void SetPosition()
	{	
		float padding 					= MyType == TYPE.STORE_ITEMS ? TileSystemScrollBehaviour.STORE_PADDING_LEFT : TileSystemScrollBehaviour.TALISMAN_PADDING_LEFT;
		GameObject leftBoundObj 		= this.gameObject.GetComponent<TileSystemScrollBehaviour>().leftBound;
		Vector3 pos = this.gameObject.transform.position;
		// Puts the grid to the right of the left bound by its full width plus padding; every type
		// except STORE_ITEMS uses the talisman padding.
		pos.x 			= (leftBoundObj.transform.localPosition.x + _gridWidth) + padding;
		this.gameObject.transform.position = pos;
	}
	
	public enum TYPE
	{
		TALISMANS, STORE_ITEMS, LEVEL
	}

	public enum STORE_PAGE
	{
		NONE, TALISMAN, BOO_BUCKS, CREATURES, HOTELS
	}
}
