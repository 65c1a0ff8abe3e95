using System;
using System.Collections.Generic;
using Rotorz.Tile;
using UnityEngine;

public class LevelTileSystemManager
{
    public Camera mainCamera;
	
	// Tilesystems for our rows. Each row has multiple tilesystems.
	private List<Dictionary<string, TileSystem>> _gameRows;
	// Chunks of tileSystems.
	private List<Dictionary<string, TileSystem>> _gameChunks;
	
	// Config values for the Tileset (including what the Chunk tileset looks like)
	private TileSystemConfigVO _tileSystemConfig;
	// Container that holds the TileSystems
	private GameObject _tileSystemContainer;
	// Brush for the row score counter dots
	private Brush rowScoreCounterDots;

	// Variables to keep track in our game, what row is at the bottom, etc.
	private int _bottomRow;
	private int _topRow;
    private int totalNumberOfRows = 21;
    private int _rowToRemoveInd;
    private int _targetScore = 4;
    private int _visitorsToRemove;
    private ChunkManager _chunkManager;
    private int _numFreeTiles;
    private int totalVisitorsToErase;
    private Visitor swapVisitor;
    private TileVO swapTile;
    private int finishRemove;
    private Vector3 floorRowDotsPosition;
	private GameObject topFloorIndicator;
	
	private static LevelTileSystemManager instance;
	private LevelTileSystemManager() {}
	
    private object checkRemainingLevelsLock = new object();

    // Bottom to top
    private static Color[] backgroundRGBs = new Color[] 
    { 
        new Color(153, 255, 51, 1), // Green
        new Color(255, 204, 0, 1),  // Yellow
        new Color(255, 102, 51, 1), // Orange
        new Color(255, 0, 0, 1)     // Red
    };

    public void Init(GameObject tileSystemContainer) {
        // -1 marks the top floor as not yet placed. PaintChunk tests for it on single-chunk
        // levels.
        if (PlayerProfileModel.Instance.currentLevel.totalFloors == 7)
        {
            _topRow = -1;
        }
        Messenger<int, int>.AddListener("REMOVE_VISITOR", OnRemoveVisitor);
        Messenger<int, int>.AddListener("SHOCK_ANIMATION_COMPLETE", FinishRemove);
        Messenger.AddListener("FLOOR_CLEAR_END", onFloorClearEnd);
        Messenger.AddListener("UPDATE_SCORE", StartTileAnimation);
        Messenger.AddListener("UNBLOCK_UI", OnUnblockUI);
        floorRowDotsPosition = new Vector3(0,0,0);
		rowScoreCounterDots = AssetLoaderUtil.LoadTileBrush("TileBrushes/RowScoreCounterDots");
		
        _chunkManager = new ChunkManager();

        _tileSystemContainer = tileSystemContainer;
	
		// This must run before the tile systems are created, because PaintChunk swaps hotel art
		// for each room it paints.
		HotelArtSwapManager.Instance.Init(PlayerProfileModel.Instance.currentLevel.levelNumber);
        CreateInitialTilesystems();

		Messenger.AddListener("HANDLE_RESET", handleReset);
        HotelArtSwapManager.Instance.SwapBackgroundArt(PlayerProfileModel.Instance.currentLevel.levelNumber);
	}

    private void onFloorClearEnd()
    {
        lock (checkRemainingLevelsLock)
        {
            recountTiles();
            // Game over needs both no free rooms left and ScoreManager reporting a failing floor
            // state.
            if (GameModel.Instance.numFreeTiles <= 0 &&
                ScoreManager.checkRemainingFloorsForFail())
            {
                Messenger.Broadcast("GAME_OVER", MessengerMode.DONT_REQUIRE_LISTENER);
                SoundEffectManager.Instance.stopSoundByName("MinimalTilesSound");
            }
        }
    }
	
	/// <summary>
	/// Vacates the row just below the play area and lightens the top row of the play area.
	/// </summary>
	public void DarkenRow() {
		// Vacate the row just below the play area (if exists)
        if (_bottomRow - 1 > -1 && _gameRows[_bottomRow - 1] != null)
        {
            TileSystem roomLayer = _gameRows[_bottomRow - 1]["RoomLayer"];
            for (int i = 0; i < roomLayer.columns; i++)
            {
                if (LevelTileSystemManager.RoomBehaviourExists(roomLayer, i))
                {
                    roomLayer.GetTile(0, i).gameObject.GetComponent<RoomBehaviour>().Vacate();
                }
            }
        }

		// Lighten the top-most row of the play area (if exists)
		if (_bottomRow + (_tileSystemConfig.onScreenRows -1)  < _gameRows.Count && _gameRows[_bottomRow + (_tileSystemConfig.onScreenRows -1)] != null) {
			TileSystem roomLayer = _gameRows[_bottomRow + 4]["RoomLayer"];
	        for (int i = 0; i < roomLayer.columns; i++) {
	            if (LevelTileSystemManager.RoomBehaviourExists(roomLayer, i)) {
					roomLayer.GetTile(0, i).gameObject.GetComponent<RoomBehaviour>().Lighten();
	            }
	        }
		}
	}
	
	public void MoveRowUp() 
	{
		// Recycling stops before _bottomRow - 1, so the row just below the play area stays in
		// place for DarkenRow to vacate. Each older row is erased, moved up and appended, and its
		// old slot is set to null. This keeps the list indices equal to absolute row numbers.
		for (int i = 0; i < _bottomRow - 1; i++) {
            if (_gameRows[i] != null)
            {
                Vector3 pos;
                Dictionary<string, TileSystem> rowToMove = _gameRows[i];
                _gameRows[i] = null;
                // The score meter list is indexed by the same row number as _gameRows here, so its
                // entry is destroyed together with the row.
                if (GameModel.Instance.rows[i] != null)
                {
                    UnityEngine.Object.Destroy(GameModel.Instance.rows[i].rowScoreMeter.gameObject);
                    GameModel.Instance.rows[i] = null;
                }

                foreach (KeyValuePair<string, TileSystem> tileSystem in rowToMove)
                {
                    pos = tileSystem.Value.transform.position;
                    tileSystem.Value.EraseAllTiles();

                    // Move the row to the end of the list.
                    pos.y += totalNumberOfRows * _tileSystemConfig.tileHeight;
                    tileSystem.Value.transform.position = pos;
                }


                _gameRows.Add(rowToMove);
            }

		}
		
		// if the bottom row is on a Chunk Boundary, paint a new chunk. 
		if (_bottomRow % _tileSystemConfig.chunkHeight == 0) {
			PaintChunk(_bottomRow + _tileSystemConfig.chunkHeight);
		}
        recountTiles();    
	}
	
	public void recountTiles(){
		int total = 0;
		// Free rooms are counted over the five play-area rows from _bottomRow. The result goes to
		// GameModel, not the local numFreeTiles.
		for (int i = _bottomRow; i < _bottomRow + 5; i++) {
			TileSystem roomLayer = _gameRows[i]["RoomLayer"];

			for (int j = 0; j < roomLayer.columns; j++) {
	            if (RoomBehaviourExists(roomLayer, j)) {
                    TileVO tileVO = roomLayer.GetTile(0, j).gameObject.GetComponent<RoomBehaviour>().tileVO;
                    
                    if (tileVO.occupied == -1)
                    {
						total++;

					}
				}
			}
		}
        GameModel.Instance.numFreeTiles = total;
        SoundEffectManager.Instance.checkTilesLeftSound();
    }
	
	/// Get a tileSystem from the currently active rows, based on a name.
	public TileSystem GetTileSystem(int rowIndex, string tileSystemName) {
		
		// A recycled row slot is null, so this returns null for rows below the kept window. An
		// unknown layer name throws from the dictionary.
		if (_gameRows[rowIndex] != null) {
			return _gameRows[rowIndex][tileSystemName];
		}
		
		return null;
	}
	
	/// Gets a tileSystem from the currently active rows, based on a name.
	public TileSystem GetTileSystem(string tileSystemName) {
        return GetTileSystem(_bottomRow, tileSystemName);
    }

    public bool isRowInPlayArea(int rowIndex)
    {
        int differenceFromBottomRow = rowIndex - _bottomRow;
        // The play area is five rows. With a bottom row of 3, rows 3 to 7 qualify.
        if (differenceFromBottomRow < 5 && differenceFromBottomRow > -1)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
	
	/// Tests whether a RoomBehaviour (game tile) exists at a given column.
	public static bool RoomBehaviourExists(TileSystem tileSystem, int column) {
        // Each tile system holds one row, so tiles are always read at row 0.
        return tileSystem.GetTile(0, column) != null 
			&& tileSystem.GetTile(0, column).gameObject != null 
			&& tileSystem.GetTile(0, column).gameObject.GetComponent<RoomBehaviour>() != null;
    }
	
	/// Tests whether a Placeable Tile Behaviour exists for a specific chunk.
	public static bool PlaceableTileBehaviourExists(TileSystem tileSystem, int column) {
		return tileSystem.GetTile(0, column) != null 
			&& tileSystem.GetTile(0, column).gameObject != null 
			&& tileSystem.GetTile(0, column).gameObject.GetComponent<PlaceableTileBehaviour>() != null;
	}

    /// Creates TileSystems for the first set of Rows to fill the screen.
	private void CreateInitialTilesystems() {
		_bottomRow = 0;

        Dictionary<string, TileSystem> tileSystemDict;
        float yPosition;
        float zPosition;
        float xPosition = -10.0f;

        // Create the rows
        _gameRows = new List<Dictionary<string, TileSystem>>();
		for (int i = 0; i < totalNumberOfRows; i++) {
			tileSystemDict = new Dictionary<string, TileSystem>();

			// Create the layers of tilesystems per row
			for (int j = 0; j < TileLayerConstants.LAYER_NAMES.Length; j++) {
                yPosition = tileSystemConfig.tileHeight * i;
                // Layers earlier in LAYER_NAMES get a larger z. With three layers and depth d, the
                // first sits at 3d + 250 and the last at d + 250.
                zPosition = (TileLayerConstants.LAYER_NAMES.Length - j) * tileSystemConfig.tileDepth + 250f;
				CreateTileSystem(tileSystemDict, TileLayerConstants.LAYER_NAMES[j], _tileSystemContainer.transform, xPosition, yPosition, zPosition);
			}
			
			 _gameRows.Add(tileSystemDict);
		}
		
		// The first two chunks are painted before the darken pass and the count, because both read
		// the painted rooms.
		PaintChunk(_bottomRow);
        PaintChunk(_tileSystemConfig.chunkHeight);
        
		
		// Set the position of the tilesystems so that it's in-frame
		_tileSystemContainer.transform.position = new Vector3(0, 0, 650.0f);
		// This reduces to half the resolution width plus half the board width. A width of 640 with
		// 6 columns of 100 gives 320 + 300 = 620.
		xPosition = ((mainCamera.gameObject.GetComponent<ScaledTk2dCamera>().resolution.x) / 2) + (tileSystemConfig.columns * tileSystemConfig.tileWidth) - ((tileSystemConfig.columns * tileSystemConfig.tileWidth) / 2);
		_tileSystemContainer.transform.position = new Vector3(xPosition, _tileSystemContainer.transform.position.y, _tileSystemContainer.transform.position.z);
		
		// Darken the last row (first draw of game)
		DarkenRow();
		
        recountTiles();

		Messenger.Broadcast("SCROLL_TO_BOTTOM", MessengerMode.DONT_REQUIRE_LISTENER);
	    Messenger.Broadcast("TILE_SYSTEMS_CREATED", MessengerMode.DONT_REQUIRE_LISTENER);
        Resources.UnloadUnusedAssets();
    }
	
	private void CreateTileSystem(Dictionary<string, TileSystem> dictionary, string layerName, Transform parentTransform, float xPosition, float yPosition, float zPosition) {
		TileSystem tileSystem; 

		// Create the game object
		var newGameObject = new GameObject(layerName);
		// Parent it to the container we were passed in.
		newGameObject.transform.parent = parentTransform;
		// Position it to the correct values
		var pos = newGameObject.transform.position;
		pos.x = xPosition;
		pos.y = yPosition;
		pos.z = zPosition;
		newGameObject.transform.position = pos;
		// We have to rotate our tilesystem container, or else
		// the hit test fails and our tiles end up reversed from how we'd want it. 
		// This affectively mirrors us from how we're able to view it.
		newGameObject.transform.rotation = Quaternion.Euler(new Vector3(0, 180, 0));
		// Attach our tilesystem
		tileSystem = newGameObject.AddComponent<TileSystem>();
		// Create our actual tilesystem. This uses a 1 row scrolling window,
		// and up to X columns.
		tileSystem.CreateSystem(tileSystemConfig.tileWidth, tileSystemConfig.tileHeight, tileSystemConfig.tileDepth, 1, tileSystemConfig.columns, 30, 30);
        dictionary.Add(layerName, tileSystem);
	}
	
	/// Paints a chunk of the size specified in the config file.
	private void PaintChunk(int startingRow) {
		var chunkIndex = PlayerProfileModel.Instance.currentLevel.currentChunkIndex;

		// Case: Beyond the final chunk, do nothing and break out of this method.
		if (chunkIndex > PlayerProfileModel.Instance.currentLevel.chunks.Length -1) {
			Debug.Log("Beyond final chunk, no more painting!");
			return;
		}
		
		bool finalChunk = false;
		
		// Case: On the final chunk, set a flag so the top floor indicator gets added.
		if (chunkIndex == PlayerProfileModel.Instance.currentLevel.chunks.Length - 1) {
			finalChunk = true;
		}
		
		// Update the chunk index in our loaded level.
		PlayerProfileModel.Instance.currentLevel.currentChunkIndex++;
		
		// Get the ID for the next chunk.
		int chunkId = PlayerProfileModel.Instance.currentLevel.chunks[chunkIndex];
		
		// Get the next chunk from our chunk manager.
        ChunkVO chunk = _chunkManager.getNextChunkByID(chunkId);
        
		// Get our chunks
		// From testing we have to reverse the chunks so that the last row is the first row
		// that gets painted
		var auxChunkArray = chunk.chunk;
		
		// Get the visitor array
		var auxVisitorArray = chunk.visitors;
		
		int[] roomRowArray;
		int[] guestRowArray = null;

	    TileSystem roomTileSystem;
		
		for (int i = startingRow; i < startingRow + _tileSystemConfig.chunkHeight; i++) {
			int j = i - startingRow;
			
			roomTileSystem = _gameRows[i]["RoomLayer"];
			// Chunk rows are stored top-first, so entry chunkHeight-1-j fills row j. The last
			// entry becomes the bottom row of the chunk.
			roomRowArray = (int[])auxChunkArray.GetValue(_tileSystemConfig.chunkHeight-1-j);

            if (auxVisitorArray != null) {
                guestRowArray = (int[])auxVisitorArray.GetValue(_tileSystemConfig.chunkHeight - 1 - j);
            }

			var totalOccupiedTiles = 0;
			// Paint room brushes.
			for (int k = 0; k < roomRowArray.Length; k++) {
				// Need to paint from right to left, since the last item of listed chunks are on the right
				int col = roomRowArray.Length-1-k;
				int roomValue = roomRowArray[k];
				if (roomValue != -1) {
                    MappingModel.Instance.roomBrushes[roomValue].Paint(roomTileSystem, 0, col);

					TileData tile = roomTileSystem.GetTile(0, col);
					
					GameObject go = tile.gameObject;

					if (LevelTileSystemManager.RoomBehaviourExists(roomTileSystem, col)) {
						totalOccupiedTiles++;
						TileVO tileVO = new TileVO();
						tileVO.row = i;
						tileVO.column = col;
                        go.GetComponent<RoomBehaviour>().tileVO = tileVO;

                        // Darken rows that start above the play area
                        if (i > _tileSystemConfig.onScreenRows - 1)
                        {
							roomTileSystem.GetTile(0, col).gameObject.GetComponent<RoomBehaviour>().Darken();
                        }
					}
                    
					HotelArtSwapManager.Instance.SwapHotelArt(PlayerProfileModel.Instance.currentLevel.levelNumber, go);
				}

                // Special case where a null chunk is specifically for visitors, paint those tiles as well.
                if (guestRowArray != null) {
					int visitorValue = guestRowArray[k];
					if (visitorValue != -1 && LevelTileSystemManager.RoomBehaviourExists(roomTileSystem, col)) {
						Visitor visitor = MappingModel.Instance.visitorsVO.GetNewVisitorById(visitorValue);
						visitor.partOfChunk = true;
						TileVO tileVO = roomTileSystem.GetTile(0, col).gameObject.GetComponent<RoomBehaviour>().tileVO;
						
						addVisitor(tileVO, visitor, false);
					}
				}
			}
			
			// Update the UI if the row has valid tiles
			if (totalOccupiedTiles > 0) {
				AddRowScoringData(roomTileSystem.transform.position.y, i);
			}
		}

        // When the level is exactly one chunk high, the marker goes on the last configured row.
        // The -1 check places it only once.
        if (PlayerProfileModel.Instance.currentLevel.totalFloors == tileSystemConfig.chunkHeight)
        {
            if (_topRow == -1)
            {
                roomTileSystem = _gameRows[tileSystemConfig.rows - 1]["RoomLayer"];
                CreateFinalRowUI(roomTileSystem.transform.position.y);
                _topRow = tileSystemConfig.rows - 1;
            }
        }
        else if (finalChunk)
        {
            // Case: Need to retroactively add top row finish line and scoring to a prior level.
			for (int i = startingRow; i < startingRow + _tileSystemConfig.chunkHeight; i++) {
                roomTileSystem = _gameRows[i]["RoomLayer"];

				// The top floor is the first row that has rooms while the row above it has none.
				// RowHasRooms(i + 1) needs that row to exist in _gameRows.
				if (!RowHasRooms(i + 1) && RowHasRooms(i)) {
                    CreateFinalRowUI(roomTileSystem.transform.position.y);

                    // This is reached only when _topRow is not the -1 marker, so the top row
                    // becomes its current value plus i.
                    _topRow += i;
                    break;
				}
			}
		}
	}
	
	private void OnUnblockUI() {
		for (int i = _bottomRow; i < _bottomRow + _tileSystemConfig.chunkHeight; i++) {
			TileSystem tileSystem = GetTileSystem(i, "GuestLayer");
			
            for (int j = 0; j < tileSystem.columns; j++) {
                var tile = tileSystem.GetTile(0, j); 
				
				if (tile != null && tile.gameObject != null && tile.gameObject.GetComponent<PlaceableTileBehaviour>() != null) {
           			tile.gameObject.GetComponent<PlaceableTileBehaviour>().LevelIntroComplete();                	
				}
			}
		}
	}

    private void AddRowScoringData(float yPosition, int boardRow, RowScoreMeter rowScoreMeter)
    {

        GameModel.Instance.rows.Add(new RowVO());
        int rowIndex = GameModel.Instance.rows.Count - 1;
        // The meter, the RowVO and the dots take the board row the floor was painted on, which is
        // also the new RowVO's position unless a row without rooms came before it.
        rowScoreMeter.SetLevelIndex(boardRow);
        GameModel.Instance.rows[rowIndex].index = boardRow;

        CreateRowValueMeterDots(yPosition, boardRow);

        GameModel.Instance.rows[rowIndex].targetScore = PlayerProfileModel.Instance.currentLevel.baseFloorValue;
        GameModel.Instance.rows[rowIndex].rowScoreMeter = rowScoreMeter;
        // The target and meter are set before CheckScore, which reads the row.
        ScoreManager.CheckScore(GameModel.Instance.rows[rowIndex]);
    }

    private void AddRowScoringData(float yPosition, int boardRow)
    {
        AddRowScoringData(yPosition, boardRow, CreateRowValueUI(yPosition).GetComponent<RowScoreMeter>());
    }

    /// Creates a UI element that shows the current row target value and meter for score.
    /// Note: Because it's attached to the TileSystemContainer parent, it uses Z of -25 as it's
    /// default starting value.
    private GameObject CreateRowValueUI(float yPosition = 0.0f)
    {
        GameObject rowScoreUI = AssetLoaderUtil.LoadGameObject("UI/RowScoreCounter");

		rowScoreUI.transform.parent = _tileSystemContainer.transform;
		
        Vector3 pos = new Vector3(0, 0, -25);
		// The position is local to the container. A tileHeight of 100 at y 300 puts the meter at
		// 235.
		pos.y = yPosition - (_tileSystemConfig.tileHeight - 35);
		pos.x = -210;

        rowScoreUI.transform.localPosition = pos;

        pos.x = 0;
        pos.y = -10000;
        pos.z = 0;
		
        // Move the background out of view
        rowScoreUI.transform.FindChild("BG").transform.localPosition = pos;
        
        return rowScoreUI;
    }
    private void CreateFinalRowUI(float yPosition = 0.0f)
    {
        topFloorIndicator = AssetLoaderUtil.LoadGameObject("UI/TopFloorIndicator");
        Vector3 pos = new Vector3(0, 0, -25);
        topFloorIndicator.transform.parent = _tileSystemContainer.transform;
        // A tileHeight of 100 at y 400 gives 535. Only the latest indicator is kept for
        // StartTileAnimation.
        pos.y = yPosition - (_tileSystemConfig.tileHeight - 235);
        pos.x = -235;
        topFloorIndicator.transform.localPosition = pos;
    }

    /// Draws the tiny dots that represent a score tracking meter.
    private void CreateRowValueMeterDots(float yPosition, int rowIndex) {
		TileSystem roomTileSystem = _gameRows[rowIndex]["RoomLayer"];
		TileSystem guestTileSystem = _gameRows[rowIndex]["GuestLayer"];
		
		// Dots fill the empty columns from column 1 until the first room, then drawing stops.
		for (int j = 1; j < roomTileSystem.columns; j++) {
			if (!LevelTileSystemManager.RoomBehaviourExists(roomTileSystem, j)) {
				rowScoreCounterDots.Paint(guestTileSystem, 0, j);
				
				// Position them slightly below the tile so that they're mostly centered on the bottom of the row
                GameObject dot = guestTileSystem.GetTile(0, j).gameObject;
				var pos = dot.transform.localPosition.y;
				// The dot is shifted down by half a tile, 50 for a tileHeight of 100.
				pos -= (_tileSystemConfig.tileHeight / 2);
                floorRowDotsPosition.Set(dot.transform.localPosition.x, pos, dot.transform.localPosition.z);
                dot.transform.localPosition = floorRowDotsPosition;
			} else if (LevelTileSystemManager.RoomBehaviourExists(roomTileSystem, j)) {
				// break out of the loop since we found a real tile defined for this row.
				return;
			}
		}
	}
	
	/// Remove the GuestObject for a specified row/column.
	/// Currently updates the number of visitors to remove, and if set, 
	/// triggers the next row clear.
	private void OnRemoveVisitor(int row, int column) {
		TileSystem guestTileSystem = GetTileSystem(row, "GuestLayer");
        TileSystem ghostTileSystem = GetTileSystem(row, "GhostLayer");
		
		if (guestTileSystem.GetTile(0, column) != null) {
			guestTileSystem.EraseTile(0, column);
		}
        if (ghostTileSystem.GetTile(0, column) != null)
        {
            ghostTileSystem.EraseTile(0, column);
        }
		
		// visitorsToRemove must already hold the number of REMOVE_VISITOR messages expected. Row
		// progression happens only when it reaches exactly 0.
		_visitorsToRemove += -1;

		if (_visitorsToRemove == 0) {
			SoundEffectManager.Instance.stopSoundByName("Running");

			// Case: It's the end of visitors to remove, and we're moving to next row.
			if (GameModel.Instance.moveToNextRow) {
	            GameModel.Instance.floorsCleared += 1;
				if (NextRowHasRooms() && ! ObjectivesManager.Instance.IsLevelComplete()) {
					Messenger.Broadcast("NEXT_ROW", MessengerMode.DONT_REQUIRE_LISTENER);
					// moveToNextRow is cleared only when advancing. After ALL_ROWS_CLEAR it stays
					// set.
					GameModel.Instance.moveToNextRow = false;
				} else {
					Messenger.Broadcast("ALL_ROWS_CLEAR", MessengerMode.DONT_REQUIRE_LISTENER);
				}
			}
		}
	}

    public bool PreviousRowHasRooms(int currentRow){
		bool value = false;

        int prevRow = currentRow - 1;
        if (prevRow == -1)
            return value;

        TileSystem roomLayer = GetTileSystem(prevRow, "RoomLayer");
		
        for (int i = 0; i < roomLayer.columns; i++) {
			if (LevelTileSystemManager.RoomBehaviourExists(roomLayer, i)) {
				value = true;
			}
		}
		return value;
	}
	public bool RowHasRooms(int currentRow)
	{
		TileSystem roomLayer = GetTileSystem(currentRow, "RoomLayer");

		for (int i = 0; i < roomLayer.columns; i++)
		{
			if (LevelTileSystemManager.RoomBehaviourExists(roomLayer, i))
			{
				return true;
			}
		}
		return false;
	}

    public bool NextRowHasRooms(int row = -1)
    {
        bool value = false;

        int nextRow = 0;
        // A row of 0 or any negative value falls back to the row above the bottom row.
        if (row > 0)
        {
            nextRow = row;
        }
        else
        {
            nextRow = _bottomRow + 1;
        }

        TileSystem roomLayer = GetTileSystem(nextRow, "RoomLayer");

        for (int i = 0; i < roomLayer.columns; i++)
        {
            if (LevelTileSystemManager.RoomBehaviourExists(roomLayer, i))
            {
                value = true;
            }
        }
        return value;
    }
	
	/// <summary>
	/// Despite the name, this sums the effects of the bottom row. It is true once the sum reaches
	/// the level's baseFloorValue.
	/// </summary>
	public bool NextRowIsClear() {
		bool value = false;
		
		TileSystem roomLayer = GetTileSystem(_bottomRow, "RoomLayer");
        int totalValue = 0;
		for (int i = 0; i < roomLayer.columns; i++) {
			if (LevelTileSystemManager.RoomBehaviourExists(roomLayer, i)) {
                TileData tile = roomLayer.GetTile(0, i);
                RoomBehaviour room = tile.gameObject.GetComponent<RoomBehaviour>();

                // Hack: ghost rooms technically don't count
                if (room.tileVO.occupantType == "GUEST")
                {
                    totalValue += room.tileVO.totalEffect;
                }
			}
		}
		
		if (totalValue >=  PlayerProfileModel.Instance.currentLevel.baseFloorValue) {
			value = true;
		}
		
		
		return value;
	}

    private void handleReset()
    {
        // These removals mirror the listeners added in Init. Clearing instance makes the next
        // Instance call build a fresh manager.
        Messenger.RemoveListener("HANDLE_RESET", handleReset);
        Messenger.RemoveListener("UNBLOCK_UI", OnUnblockUI);
        Messenger.RemoveListener("UPDATE_SCORE", StartTileAnimation);
        Messenger<int, int>.RemoveListener("REMOVE_VISITOR", OnRemoveVisitor);
        Messenger<int, int>.RemoveListener("SHOCK_ANIMATION_COMPLETE", FinishRemove);
        Messenger.RemoveListener("FLOOR_CLEAR_END", onFloorClearEnd);
        instance = null;
    }

    public void ApplyVisitorTalismanEffect(TileVO center, TalismanVisitorEffect effect)
    {
        if (effect.singletile)
        {
            if (effect.action == "remove")
            {
                removeVisitor(center, true);
                clearEffectOnTile(center.row, center.column);
            }
            else if (effect.action == "swap")
            {
                swapTileVisitor(center, effect.swapVisitorId);
            }
        }
    }

    public void ApplyTileTalismanEffect(TileVO center, TalismanTileEffect effect)
    {
        if (effect.singletile)
        {
            if (effect.action == "multiply")
            {

            }
            else if (effect.action == "remove")
            {
                clearEffectOnTile(center.row, center.column);
            }
        }
    }


    public void ApplyTalismanEffect(TalismanTileEffect te)
    {
        int i = 0;

        for (int currentRow = _bottomRow + 4; currentRow >= _bottomRow; currentRow--)
        {
            TileSystem roomTileSystem = _gameRows[currentRow]["RoomLayer"];

            for (int j = roomTileSystem.columns - 1; j >= 0; j--)
            {
                if (LevelTileSystemManager.RoomBehaviourExists(roomTileSystem, j))
                {
                    TileVO tileVO = roomTileSystem.GetTile(0, j).gameObject.GetComponent<RoomBehaviour>().tileVO;

                    // effectedtiles is read top row first and right to left. Its index advances
                    // only on interior columns, so 7 columns give 5 entries per row and 25 entries
                    // across the 5 play-area rows.
                    if (te.effectedtiles[i] == 1)
                    {
                        if (te.action == "multiply")
                        {
                            applyEffectOnTile(tileVO.row, tileVO.column, te.multiplier);
                        }
                        if (te.action == "remove")
                        {
                            removeVisitor(tileVO, false);
                            clearEffectOnTile(tileVO.row, tileVO.column);
                        }
                    }
                }

                // Only tiles between the left and right edge are tracked
                if (j != 0 && j != roomTileSystem.columns - 1)
                {
                    i++;
                }
            }
        }
    }

    public void swapTileVisitor(TileVO tileVO, int newVisitorId) 
    {
        Visitor newVisitor = MappingModel.Instance.visitorsVO.GetNewVisitorById(newVisitorId);
        // An empty room takes the new visitor at once.
        if (tileVO.occupied == -1)
        {
            addVisitor(tileVO, newVisitor);
            recountTiles();
            return;
        }
        removeVisitor(tileVO);

        // The new visitor is not painted yet. FinishRemove paints it once the removal animation
        // completes. Only one swap can be pending, so a second swap before that replaces the
        // first.
        swapVisitor = newVisitor;
        swapTile = tileVO;
    }
	
	public void removeVisitor(TileVO tileVO, bool walkOut = false)
    {
        if (tileVO.occupied != -1)
        {
            // This counter gates FinishRemove. It rises only for occupied tiles, so a removal on
            // an empty room expects no animation message.
            totalVisitorsToErase++;

            TileSystem placeableTileSystem;
            if (tileVO.occupantType != "GHOST") {
                placeableTileSystem = GetTileSystem(tileVO.row, "GuestLayer");
            }
            else {
                placeableTileSystem = GetTileSystem(tileVO.row, "GhostLayer");
            }
            placeableTileSystem.GetTile(0, tileVO.column).gameObject.GetComponent<PlaceableTileBehaviour>().RemoveVisitor(walkOut);
        }
	}

    // Finishes removing a visitor once its removal animation is complete.
    // Triggered by the SHOCK_ANIMATION_COMPLETE message.
    private void FinishRemove(int row, int column)
    {
        // SHOCK_ANIMATION_COMPLETE messages beyond the pending removal count are ignored.
        if (totalVisitorsToErase > 0){
            totalVisitorsToErase--;
            TileSystem guestTileSystem = GetTileSystem(row, "GuestLayer");
            TileSystem ghostTileSystem = GetTileSystem(row, "GhostLayer");
            TileSystem roomTileSystem = GetTileSystem(row, "RoomLayer");

            if (guestTileSystem.GetTile(0, column) != null)
            {
                guestTileSystem.EraseTile(0, column);
            }
            if (ghostTileSystem.GetTile(0, column) != null) {
                ghostTileSystem.EraseTile(0, column);
            }

            RoomBehaviour b = roomTileSystem.GetTile(0, column).gameObject.GetComponent<RoomBehaviour>();

            b.ResetRoom();

            // The swap is applied after ResetRoom, so the new visitor is written onto a room that
            // has just been reset.
            if (swapVisitor != null) {
                    addVisitor(swapTile, swapVisitor);
                    swapTile = null;
                    swapVisitor = null;
            }

            recountTiles();
        }
    }
	
	public void addVisitor(TileVO tileVO, Visitor visitor, bool animateIn = true)
    {
        TileSystem placeableTileSystem;
		TileSystem roomTileSystem = GetTileSystem(tileVO.row, "RoomLayer");

		if (visitor.type != "GHOST" && visitor.type != "SPECIAL") {
			placeableTileSystem = GetTileSystem(tileVO.row, "GuestLayer");
		}else{
			placeableTileSystem = GetTileSystem(tileVO.row, "GhostLayer");
		}

		// Paint the mover
		MappingModel.Instance.placeableBrushes[visitor.id].Paint(placeableTileSystem, 0, tileVO.column);
		
		// Update the Tile VOs that keep track of 
		// where the guests are
		tileVO.occupantType = visitor.type;
		// The visitor id marks the room as taken. -1 means free, both here and in recountTiles.
		tileVO.occupied = visitor.id;

        // Get our PlaceableTileBehavior and update it with our values
		placeableTileSystem.GetTile(0, tileVO.column).gameObject.GetComponent<PlaceableTileBehaviour>().visitor = visitor;
		placeableTileSystem.GetTile(0, tileVO.column).gameObject.GetComponent<PlaceableTileBehaviour>().animateIn = animateIn;
		placeableTileSystem.GetTile(0, tileVO.column).gameObject.GetComponent<PlaceableTileBehaviour>().row = tileVO.row;
		placeableTileSystem.GetTile(0, tileVO.column).gameObject.GetComponent<PlaceableTileBehaviour>().column = tileVO.column;
		
		// This sets the label after Awake, meaning we don't have to rely on Awake values.
		roomTileSystem.GetTile(0, tileVO.column).gameObject.GetComponent<RoomBehaviour>().ShowHideLabel(visitor.type);

        // Fix for Ghosts, they have an offset relative to their flip position which changes
        // their max position. Original max position only worked for Right->Left.
        if (visitor.type == "GHOST" || visitor.type == "SPECIAL")
        {
			placeableTileSystem.GetTile(0, tileVO.column).gameObject.GetComponent<PlaceableTileBehaviour>().animatedSprite.GetComponent<GhostBehaviour>().GetMinMaxX();
        }
    }
	
	public void applyEffectOnTile(int row, int column, int effectMultiplier)
    {
        if (row < 0 || column < 0)
            return;

		// Get the Room TileSystem for our row
		TileSystem roomTileSystem = GetTileSystem(row, "RoomLayer");

		// Make sure there's a RoomBehaviour for the row/col specified. If not, don't do anything.
		if (roomTileSystem != null && LevelTileSystemManager.RoomBehaviourExists(roomTileSystem, column)
			&& roomTileSystem.GetTile(0, column).gameObject.GetComponent<RoomBehaviour>().visible
            && roomTileSystem.GetTile(0, column).gameObject.GetComponent<RoomBehaviour>().roomActive
			&& roomTileSystem.GetTile(0, column).gameObject.GetComponent<RoomBehaviour>().tileVO.occupantType != "GHOST") 
		{
			roomTileSystem.GetTile(0, column).gameObject.GetComponent<RoomBehaviour>().tileVO.totalEffect += effectMultiplier;
			roomTileSystem.GetTile(0, column).gameObject.GetComponent<RoomBehaviour>().SetRoomScore();
		}
	}
	
	/// Clears the effect on a tile.
	public void clearEffectOnTile(int row, int column)
    {
        if (row < 0 || column < 0)
            return;

        TileSystem roomTileSystem = GetTileSystem(row, "RoomLayer");

	    if(roomTileSystem != null && LevelTileSystemManager.RoomBehaviourExists(roomTileSystem, column)
			&& roomTileSystem.GetTile(0, column).gameObject.GetComponent<RoomBehaviour>().visible 
            && roomTileSystem.GetTile(0, column).gameObject.GetComponent<RoomBehaviour>().roomActive)
        {
			// Unlike applyEffectOnTile, this also resets ghost rooms.
			roomTileSystem.GetTile(0, column).gameObject.GetComponent<RoomBehaviour>().tileVO.totalEffect = 0;
			roomTileSystem.GetTile(0, column).gameObject.GetComponent<RoomBehaviour>().SetRoomScore();
		}
	}
	
	#region Getters
	public List<Dictionary<string, TileSystem>> GameChunks {
		get {
			return _gameChunks;
		}
		set {
			_gameChunks = value;
		}
	}
	
	public List<Dictionary<string, TileSystem>> GameRows {
		get {
			return _gameRows;
		}
		set {
			_gameRows = value;
		}
	}
	
	public int BottomRow
    {
        get
        {
            return _bottomRow;
        }
        set
        {
            _bottomRow = value;
        }
    }
    public int TopRow
    {
        get
        {
            return _topRow;
        }
        set
        {
            _topRow = value;
        }
	}
	
	public int visitorsToRemove {
		get {
			return _visitorsToRemove;
		}
		set {
			_visitorsToRemove = value;
		}
	}
	
	public int numFreeTiles {
		get {
			return _numFreeTiles;
		}
		set { 
			_numFreeTiles = value;
		}
	}
	
	public float TileWidth {
		get {
			return tileSystemConfig.tileWidth;
		}
	}
	
	public float TileHeight {
		get {
			return tileSystemConfig.tileHeight;
		}
	}
	
	public float TileDepth {
		get {
			return tileSystemConfig.tileDepth;
		}
	}
	
	public TileSystemConfigVO tileSystemConfig {
		get {
			return _tileSystemConfig;
		}
		set {
			_tileSystemConfig = value;
		}
	}
	
	public ChunkManager chunkManager {
		get {
			return _chunkManager;
		}
		set { 
			_chunkManager = value;
		}
	}
	
	public static LevelTileSystemManager Instance
    {
		get
        {
			// The manager is created on first access and lives until handleReset clears it.
			if (instance == null)
            {
				instance = new LevelTileSystemManager();
			}
			return instance;
		}
	}

    #endregion

    public HashSet<int> GetBottomRowRooms()
    {
        HashSet<int> bottomRoomRooms = new HashSet<int>();
    
        TileSystem roomTileSystem = GetTileSystem(_bottomRow, "RoomLayer");
        for (int i = 0; i < roomTileSystem.columns; i++)
        {
            if (LevelTileSystemManager.RoomBehaviourExists(roomTileSystem, i))
            {
                bottomRoomRooms.Add(i);

            }
        }
        return bottomRoomRooms;
    }

    // Called when the score updates: plays the top floor indicator animation
    // when the top floor is reached, and moves the top row down.
    public void StartTileAnimation()
    {
        // Each score update lowers _topRow by one. The indicator plays on the update that finds it
        // at 2.
        if (_topRow == 2 && topFloorIndicator != null)
        {
            topFloorIndicator.GetComponent<Animation>().Play();
        }
        _topRow += -1;
    }

}
