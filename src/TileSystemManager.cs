/*
 * Builds and recycles a vertical stack of game rows, where each row maps a layer name to a one-row
 * TileSystem, and keeps one GameModel RowVO with its score meter for each painted row. Init
 * registers message listeners, loads the score-dot brush, creates the ChunkManager and lays out
 * the rows, so tileSystemConfig and mainCamera must be assigned before Init runs. MoveRowUp moves
 * rows that fell below the play area to the top of the stack, and paints a new chunk whenever the
 * bottom row lands on a chunk boundary. Visitor removal takes two steps: removeVisitor counts a
 * pending erase and starts the tile's removal, and FinishRemove later erases the tiles, resets the
 * room and places any pending swap visitor. handleReset unregisters the listeners and drops the
 * singleton.
 */
using System;
using System.Collections.Generic;
using Rotorz.Tile;
using UnityEngine;

/// Manages the mapping of game elements, configuration and asset files.
public class TileSystemManager
{
	public Camera mainCamera;
	/// <summary>
	/// Indexed by absolute row number; recycled rows leave a null at their old index and are
	/// appended at the end, so the list only grows.
	/// </summary>
	private List<Dictionary<string, TileSystem>> _gameRows;
	private List<Dictionary<string, TileSystem>> _gameChunks;
	private TileSystemConfigVO _tileSystemConfig;
	private GameObject _tileSystemContainer;
	/// <summary>
	/// Number of rows built at start, and also how far, in rows, a recycled row is raised.
	/// </summary>
	private int totalNumberOfRows = 21;
	
	//scorecounter brushes
	Brush rowScoreCounterDots;
	
	// represents the bottom of the visible tilesystem on the screen. To get topRow, add tileSystemConfig.onScreenRows
	private int _bottomRow;
	/// <summary>
	/// Set from outside through visitorsToRemove; each REMOVE_VISITOR message lowers it, and
	/// reaching zero ends the removal round.
	/// </summary>
	private int _visitorsToRemove;
	private ChunkManager _chunkManager;
	private int _numFreeTiles;
	
	/// <summary>
	/// Copied into every RowVO created by AddRowScoringData.
	/// </summary>
	private int _targetScore = 4;
	
	private static TileSystemManager instance;
	
	private TileSystemManager ()
	{
	}
	
	/// <summary>
	/// The "HANDLE_RESET" listener is added only after the rows are built.
	/// </summary>
	public void Init (GameObject tileSystemContainer)
	{
		Messenger<int, int>.AddListener("REMOVE_VISITOR", OnRemoveVisitor);
		Messenger<int, int>.AddListener("SHOCK_ANIMATION_COMPLETE", FinishRemove);
		rowScoreCounterDots = AssetLoaderUtil.LoadTileBrush("TileBrushes/RowScoreCounterDots");
		_chunkManager = new ChunkManager();
		_tileSystemContainer = tileSystemContainer;
		CreateInitialTilesystems();
		Messenger.AddListener("HANDLE_RESET", handleReset);
	}
	
	public void DarkenRow ()
	{
		// Vacates each room in the row just below the play area; skipped when that row is missing
		// or already recycled.
		if (_bottomRow - 1 > -1 && _gameRows[_bottomRow - 1] != null) 
		{
			TileSystem roomLayer = _gameRows [_bottomRow - 1] [TileLayerConstants.ROOM_LAYER];
			for (int i = 0; i < roomLayer.columns; ++i) 
			{
				if (RoomBehaviourExists (roomLayer, i)) 
				{
					roomLayer.GetTile (0, i).gameObject.GetComponent<RoomBehaviour> ().Vacate ();
				}
			}
		}
		// Lightens the rooms of the row four above the bottom, which has just entered view.
		if (_bottomRow + (_tileSystemConfig.onScreenRows - 1) < _gameRows.Count && _gameRows[_bottomRow + (_tileSystemConfig.onScreenRows - 1)] != null) 
		{
			TileSystem roomLayer = _gameRows [_bottomRow+4] [TileLayerConstants.ROOM_LAYER];
			for (int i = 0; i < roomLayer.columns; ++i) 
			{
				if (RoomBehaviourExists (roomLayer, i)) 
				{
					roomLayer.GetTile (0, i).gameObject.GetComponent<RoomBehaviour> ().Lighten ();
				}
			}
		}
	}
	public void MoveRowUp ()
	{
		// Every non-null row below _bottomRow - 1 is recycled; with _bottomRow 3, rows 0 and 1 are
		// moved and row 2 stays.
		for (int i = 0; i < _bottomRow - 1; ++i) 
		{
			if (_gameRows [i] != null) 
			{
				Dictionary<string, TileSystem> row = _gameRows [i];
				_gameRows [i] = null;
				
				// destroy row score meters recycled by layer system
				if(GameModel.Instance.rows[i] != null){
					GameObject.Destroy(GameModel.Instance.rows[i].rowScoreMeter.gameObject);
					GameModel.Instance.rows[i] = null;
				}
				
				foreach (KeyValuePair<string, TileSystem> t  in row) {
					TileSystem ts = t.Value;
					Vector3 pos = ts.transform.position;
					ts.EraseAllTiles ();
					// Raises the emptied row above the whole stack; with 21 rows and a tileHeight
					// of 64 it moves up 1344 units.
					pos.y += totalNumberOfRows * _tileSystemConfig.tileHeight;
					ts.transform.position = pos;
				}
				// The same dictionary is reused at a new index, so its TileSystems are kept, not
				// rebuilt.
				_gameRows.Add(row);
			}
		}
		// Paints the next chunk one chunk above the bottom once the bottom row is a multiple of
		// chunkHeight; with chunkHeight 5 and _bottomRow 10, rows 15 to 19 are painted.
		if ((float)_bottomRow % (float)_tileSystemConfig.chunkHeight == 0) 
		{
			PaintChunk (_bottomRow + _tileSystemConfig.chunkHeight);
		}
		recountTiles ();
	}
	
	/// <summary>
	/// recounts the tiles.
	/// </summary>
	/// 
	public void recountTiles () 
	{
		GameModel.Instance.numFreeTiles = 0;
		// Counts empty rooms (occupied == -1) in the five rows from _bottomRow; those rows must
		// exist and not be recycled.
		for (int i = _bottomRow; i < _bottomRow + 5; ++i) 
		{
			TileSystem roomLayer = _gameRows [i] [TileLayerConstants.ROOM_LAYER];
			for (int j = 0; j < roomLayer.columns; ++j) 
			{
				if (RoomBehaviourExists (roomLayer, j)) 
				{
					if(roomLayer.GetTile (0, j).gameObject.GetComponent<RoomBehaviour>().tileVO.occupied == -1){
						GameModel.Instance.numFreeTiles++;
					}
				}
			}
		}
		SoundEffectManager.Instance.checkTilesLeftSound();
	}
	
	public TileSystem GetTileSystem (int rowIndex, string tileSystemName)
	{
		if (_gameRows[rowIndex] != null)
		{
			return _gameRows[rowIndex][tileSystemName];
		}
		else
		{
			return null;
		}
	}
	
	public TileSystem GetTileSystem(string tileSystemName)
	{
		return GetTileSystem(_bottomRow, tileSystemName);
	}
	
	public bool isRowInPlayArea (int rowIndex)
	{
		// With _bottomRow 3, rows 3 through 7 count as in play.
		int rowRelativeToBottom = rowIndex - _bottomRow;
		if (rowRelativeToBottom < 5 && rowRelativeToBottom > -1)
		{
			return true;
		}
		else
		{
			return false;
		}
	}
	
	public static bool RoomBehaviourExists (TileSystem tileSystem, int column)
	{
		// Each TileSystem has a single row, so every tile lookup uses row 0.
		return tileSystem.GetTile (0, column) != null && tileSystem.GetTile (0, column).gameObject != null && tileSystem.GetTile (0, column).gameObject.GetComponent<RoomBehaviour> () != null;
	}

	public static bool PlaceableTileBehaviourExists(TileSystem tileSystem, int column){
		return tileSystem.GetTile (0, column) != null 
			&& tileSystem.GetTile (0, column).gameObject != null 
			&& tileSystem.GetTile (0, column).gameObject.GetComponent<PlaceableTileBehaviour> () != null;
	}
	
	//Create our starting level.
	private void CreateInitialTilesystems ()
	{
		_bottomRow = 0;
		_gameRows = new List<Dictionary<string, TileSystem>>();
		
		// Each row gets one TileSystem per layer name, stacked upward by tileHeight.
		for (int i = 0; i < totalNumberOfRows; ++i) 
		{
			//Creating a new level
			Dictionary<string, TileSystem> row = new Dictionary<string, TileSystem>();
			for (int j = 0; j < TileLayerConstants.LAYER_NAMES.Length; ++j) 
			{
				//Create new tilesystems (layers)
				float yPosition = _tileSystemConfig.tileHeight * i;
				// Earlier layer names get a larger z; with three layers and tileDepth 10, layer 0
				// sits at 280 and layer 2 at 260.
				float zPosition = (TileLayerConstants.LAYER_NAMES.Length - j) * _tileSystemConfig.tileDepth + 250;
				CreateTileSystem (row, TileLayerConstants.LAYER_NAMES [j], _tileSystemContainer.transform, 0, yPosition, zPosition);
			}
			_gameRows.Add (row);
		}
		
		
		
		//Create the chunk by painting the Tilemaps with brushes

		PaintChunk (_bottomRow);
		// Two chunks are painted at start: rows 0 to chunkHeight-1, then the next chunkHeight
		// rows.
		PaintChunk (_tileSystemConfig.chunkHeight);

		
		//Set where the proscenium starts. So position the ts.
		_tileSystemContainer.transform.position = new Vector3(0, 0, 650);

		// Works out to half the camera resolution plus half the grid width; with resolution 1024
		// and 6 columns of width 100 this gives 512 + 300 = 812.
		float containerXPosition = mainCamera.gameObject.GetComponent<ScaledTk2dCamera>().resolution.x/2 
			+ tileSystemConfig.columns * tileSystemConfig.tileWidth 
			- (tileSystemConfig.columns * tileSystemConfig.tileWidth)/2;
		
		_tileSystemContainer.transform.position = new Vector3 (containerXPosition, _tileSystemContainer.transform.position.y, _tileSystemContainer.transform.position.z);

		DarkenRow ();
		recountTiles ();
		
		Messenger.Broadcast("SCROLL_TO_BOTTOM", MessengerMode.DONT_REQUIRE_LISTENER);
		Messenger.Broadcast("TILE_SYSTEMS_CREATED", MessengerMode.DONT_REQUIRE_LISTENER);
	}
	
	private void CreateTileSystem (Dictionary<string, TileSystem> dictionary, string layerName, Transform parentTransform, float xPosition, float yPosition, float zPosition)
	{
		GameObject go = new GameObject (layerName);
		go.transform.parent = parentTransform;
		Vector3 position = go.transform.position;
		position.x = xPosition;
		position.y = yPosition;
		position.z = zPosition;
		go.transform.position = position;
		go.transform.rotation = Quaternion.Euler(new Vector3(0,180,0));
		TileSystem ts = go.AddComponent<TileSystem> ();
		// Builds one row of config columns; Dictionary.Add throws if a layer name repeats in the
		// same row.
		ts.CreateSystem (_tileSystemConfig.tileWidth, _tileSystemConfig.tileHeight, _tileSystemConfig.tileDepth, 1, _tileSystemConfig.columns, 30, 30);
		dictionary.Add (layerName, ts);
	}
	
	/// <summary>
	/// Paints a chunk.
	/// </summary>
	/// <param name="startingRow">Starting row.</param>
	private void PaintChunk (int startingRow)
	{
		// Takes a fresh chunk from ChunkManager on every call, so each paint consumes one chunk.
		Array chunkSet = _chunkManager.getNextChunk().chunk;
		for (int i = startingRow; i < startingRow+_tileSystemConfig.chunkHeight; ++i) 
		{
			int rowIndex = i - startingRow;
			TileSystem roomTileSystem = _gameRows [i] [TileLayerConstants.ROOM_LAYER];
			// Chunk rows are read bottom-up: the starting row takes the chunk's last row, so the
			// chunk array lists its top row first.
			int[] chunkRow = (int[])chunkSet.GetValue(_tileSystemConfig.chunkHeight-1 - rowIndex);
			for (int j = 0; j < chunkRow.Length; ++j) 
			{
				// Columns are mirrored too, so chunk entry 0 lands in the rightmost column.
				int columnIndex = chunkRow.Length-1-j;
				int roomType = chunkRow [j];
				if (roomType != -1) {//If there is a room, paint it.
					
					 MappingModel.Instance.roomBrushes[roomType].Paint(roomTileSystem, 0, columnIndex);
					
					if (RoomBehaviourExists (roomTileSystem, columnIndex)) 
					{
						TileVO tileVO = new TileVO();
						tileVO.row = i;
						tileVO.column = columnIndex;
						roomTileSystem.GetTile (0, columnIndex).gameObject.GetComponent<RoomBehaviour> ().tileVO = tileVO;
						
						// Rooms whose absolute row index is past the on-screen rows start
						// darkened; DarkenRow lightens them later.
						if(i > _tileSystemConfig.onScreenRows-1 ){
							roomTileSystem.GetTile(0, columnIndex).gameObject.GetComponent<RoomBehaviour>().Darken();
						}
						
					}
				}
				
					
			}
			
			// Adds one scoring record per painted row, in painting order.
			AddRowScoringData(roomTileSystem.transform.position.y);
			
		}
	}
	
	private void AddRowScoringData(float yPosition, RowScoreMeter rowScoreMeter)
	{
		GameModel.Instance.rows.Add(new RowVO());
		// The new RowVO's index is also used as the _gameRows index when painting the dots, so it
		// relies on RowVOs being added in the same order as rows are painted.
		int currentRowIndex = GameModel.Instance.rows.Count-1;
		GameModel.Instance.rows[currentRowIndex].index = currentRowIndex;
		CreateRowValueMeterDots(yPosition, currentRowIndex);
		GameModel.Instance.rows[currentRowIndex].targetScore = _targetScore;
		GameModel.Instance.rows[currentRowIndex].rowScoreMeter = rowScoreMeter;
		ScoreManager.CheckScore (GameModel.Instance.rows[currentRowIndex]);
	}
	
	private void AddRowScoringData(float yPosition)
	{
		// Creates the score counter object first so its RowScoreMeter can be stored on the new
		// RowVO.
		AddRowScoringData(yPosition, CreateRowValueUI(yPosition).GetComponent<RowScoreMeter>());
	}
	
	private GameObject CreateRowValueUI (float yPosition = 0)
	{
		GameObject rowScoreCounter = AssetLoaderUtil.LoadGameObject ("UI/RowScoreCounter");
		rowScoreCounter.transform.parent = _tileSystemContainer.transform;
		Vector3 tsPosition = new Vector3 (0, 0, 0);
		// Puts the counter below the row's centre by tileHeight / 2.5, so with tileHeight 100 it
		// sits 40 units lower, at a fixed x of -163.
		tsPosition.y = yPosition - tileSystemConfig.tileHeight / 2.5f;
		tsPosition.x = -163;
		rowScoreCounter.transform.position = tsPosition;
		return rowScoreCounter;
	}
	
	private void CreateRowValueMeterDots (float yPosition, int rowIndex)
	{
		// Starting at column 1, paints a dot on the guest layer for each leading column with no
		// room and stops at the first room; with the first room in column 3, columns 1 and 2 get
		// dots.
		TileSystem roomTileSystem = _gameRows [rowIndex] [TileLayerConstants.ROOM_LAYER];
		TileSystem guestTileSystem = _gameRows [rowIndex] [TileLayerConstants.GUEST_LAYER];

		//Get top row score, paint over those tiles as many times as there are number of rooms
		for (int i = 1; i < roomTileSystem.columns; ++i) 
		{//Assuming first spot is skip
			if (!RoomBehaviourExists (roomTileSystem, i)) 
			{
				rowScoreCounterDots.Paint (guestTileSystem, 0, i);
			}
			else if (RoomBehaviourExists (roomTileSystem, i))
			{
				return;
			}
			
		}

	}
	
	/// <summary>
	/// Handles "REMOVE_VISITOR": erases the visitor tiles at the given cell on both the guest and
	/// ghost layers, whichever are present.
	/// </summary>
	private void OnRemoveVisitor (int row, int column)
	{
		TileSystem guestTS = GetTileSystem(row, TileLayerConstants.GUEST_LAYER);
		TileSystem ghostTS = GetTileSystem(row, TileLayerConstants.GHOST_LAYER);
		if (guestTS.GetTile(0,column) != null) {
			guestTS.EraseTile (0, column);
		}
		if (ghostTS.GetTile(0,column) != null) {
			ghostTS.EraseTile (0, column);
		}
		// Once the last expected removal arrives, ends the round: stops the running sound, moves
		// to the next row if flagged, and ends the game when no free tiles are left.
		_visitorsToRemove -= 1;
		if (_visitorsToRemove == 0) {
			SoundEffectManager.Instance.stopSoundByName("Running");
			if(GameModel.Instance.moveToNextRow){
				Messenger.Broadcast("NEXT_ROW", MessengerMode.DONT_REQUIRE_LISTENER);
				GameModel.Instance.moveToNextRow = false;
			}
			if(GameModel.Instance.numFreeTiles == 0){
				Messenger.Broadcast("GAME_OVER", MessengerMode.DONT_REQUIRE_LISTENER);
				SoundEffectManager.Instance.stopSoundByName("MinimalTilesSound");
			}
		}
	}
	
	
	/// <summary>
	/// Unregisters all three listeners and clears the singleton, so the next Instance call builds a
	/// new manager that needs Init again.
	/// </summary>
	void handleReset(){
		Messenger.RemoveListener("HANDLE_RESET", handleReset);
		Messenger<int, int>.RemoveListener("REMOVE_VISITOR", OnRemoveVisitor);
		Messenger<int, int>.RemoveListener("SHOCK_ANIMATION_COMPLETE", FinishRemove);
		instance = null;
	}
	
	/// <summary>
	/// Only single-tile effects act: "remove" makes the visitor walk out and "swap" replaces it;
	/// any other action does nothing.
	/// </summary>
	public void ApplyVisitorTalismanEffect(TileVO center, TalismanVisitorEffect effect){
		if(effect.singletile){
			if(effect.action == "remove"){
				removeVisitor(center, true);
			}else if (effect.action == "swap"){
				swapTileVisitor(center, effect.swapVisitorId);
			}
		}else{

		}
	}
	
	public void ApplyTileTalismanEffect(TileVO center, TalismanTileEffect effect){
		if(effect.singletile){
			if(effect.action == "multiply"){
			}else if (effect.action == "remove"){
			}
		}else{
			
		}
	}
	
	/// <summary>
	/// Walks the play area from the top row down and each row right to left; pIndex counts only
	/// cells with rooms, so effectedtiles holds one flag per room in that order.
	/// </summary>
	public void ApplyTalismanEffect(TalismanTileEffect te){
		int visTileCount = 0;
		int pIndex = 0;
		for(int row = _bottomRow + 4; row >= _bottomRow; --row){
			TileSystem roomLayer = _gameRows [row] [TileLayerConstants.ROOM_LAYER];
			for (int i = roomLayer.columns -1; i >= 0; --i) 
			{
				if (RoomBehaviourExists (roomLayer, i)) 
				{
					TileVO tileVO = roomLayer.GetTile (0, i).gameObject.GetComponent<RoomBehaviour> ().tileVO;
					if(te.effectedtiles[pIndex] == 1){
						if(te.action == "multiply"){
							applyEffectOnTile(tileVO.row, tileVO.column, te.multiplier);
						}
						if(te.action == "remove"){
							removeVisitor(tileVO);
						}
						visTileCount++;
					}
					pIndex++;
				}
			}
		}
	}

	private int totalVisitorsToErase = 0;
	
	/// <summary>
	/// Holds at most one pending swap; a second swap before FinishRemove runs replaces it.
	/// </summary>
	private Visitor swapVisitor;
	private TileVO swapTile;
	
	/// <summary>
	/// Swaps the tile visitor.
	/// </summary>
	/// <param name="tileVO">Tile VO.</param>
	/// <param name="newVisitorId">New visitor identifier.</param>
	public void swapTileVisitor(TileVO tileVO, int newVisitorId){
		
		Visitor newVisitor = MappingModel.Instance.visitorsVO.GetNewVisitorById(newVisitorId);
		
		// An empty room takes the new visitor at once.
		if(tileVO.occupied == -1){
			addVisitor(tileVO, newVisitor);
			recountTiles ();
			return;
		}
		// An occupied room is emptied first, and FinishRemove places the stored visitor once the
		// removal animation completes.
		removeVisitor(tileVO);
		
		swapVisitor = newVisitor;
		swapTile = tileVO;
	}
	
	private int finishRemove = 0;
	/// <summary>
	/// Handles "SHOCK_ANIMATION_COMPLETE"; calls arriving while no erase is pending are ignored.
	/// </summary>
	private void FinishRemove (int row, int column)
	{
		if(totalVisitorsToErase > 0){
			totalVisitorsToErase--;
			TileSystem guestTS = GetTileSystem(row, TileLayerConstants.GUEST_LAYER);
			TileSystem ghostTS = GetTileSystem(row, TileLayerConstants.GHOST_LAYER);
			TileSystem roomTS = GetTileSystem(row, TileLayerConstants.ROOM_LAYER);
			
			if (guestTS.GetTile(0,column) != null) {
				guestTS.EraseTile (0, column);
			}
			if (ghostTS.GetTile(0,column) != null) {
				ghostTS.EraseTile (0, column);
			}
			
			
			// Resets the room after its visitor tiles are erased, before any swap visitor is
			// added.
			roomTS.GetTile(0, column).gameObject.GetComponent<RoomBehaviour>().ResetRoom();
			if(swapVisitor != null){
				addVisitor(swapTile, swapVisitor);
				swapTile = null;
				swapVisitor = null;
			}
			recountTiles ();
		}
	}
	
	/// <summary>
	/// Does nothing for an empty room; otherwise counts one pending erase that FinishRemove will
	/// consume.
	/// </summary>
	public void removeVisitor(TileVO tileVO, bool walkOut = false){
		if(tileVO.occupied != -1){
			totalVisitorsToErase++;
			TileSystem visTS;
			// Ghosts sit on the ghost layer and every other occupant type on the guest layer.
			if(tileVO.occupantType != VisitorManager.GHOST){
				visTS = GetTileSystem (tileVO.row, TileLayerConstants.GUEST_LAYER);
			}else{
				visTS = GetTileSystem (tileVO.row, TileLayerConstants.GHOST_LAYER);
			}
			
			
			visTS.GetTile(0, tileVO.column).gameObject.GetComponent<PlaceableTileBehaviour>().RemoveVisitor(walkOut);
		}
	}
	
	/// <summary>
	/// Ghosts and special visitors are painted on the ghost layer, all others on the guest layer;
	/// the room's tileVO then records the visitor's id and type.
	/// </summary>
	public void addVisitor(TileVO tileVO, Visitor visitor){
		
		TileSystem visTS;
		TileSystem roomTS = GetTileSystem (tileVO.row, TileLayerConstants.ROOM_LAYER);
		if(visitor.type != VisitorManager.GHOST && visitor.type != VisitorManager.SPECIAL){
			visTS = GetTileSystem (tileVO.row, TileLayerConstants.GUEST_LAYER);
		}else{
			visTS = GetTileSystem (tileVO.row, TileLayerConstants.GHOST_LAYER);
		}
		
		// The brush is chosen by visitor id, so placeableBrushes must hold an entry at that index.
		MappingModel.Instance.placeableBrushes[visitor.id].Paint(visTS, 0, tileVO.column);
		
		tileVO.occupantType = visitor.type;
		tileVO.occupied = visitor.id;
		
		visTS.GetTile(0, tileVO.column).gameObject.GetComponent<PlaceableTileBehaviour>().visitor = visitor;
		visTS.GetTile(0, tileVO.column).gameObject.GetComponent<PlaceableTileBehaviour>().row = tileVO.row; // this is used for scoring.
		visTS.GetTile(0, tileVO.column).gameObject.GetComponent<PlaceableTileBehaviour>().column = tileVO.column; // this is used for scoring. 
		
		roomTS.GetTile(0, tileVO.column).gameObject.GetComponent<RoomBehaviour>().ShowHideLabel(visitor.type);
	}
	
	/// <summary>
	/// Negative coordinates and recycled rows are ignored.
	/// </summary>
	public void applyEffectOnTile(int row, int column, int effectMultiplier){
		if(row < 0 || column < 0){return;}
		TileSystem roomTS = GetTileSystem(row, TileLayerConstants.ROOM_LAYER);
		// Applies only to a visible, active room whose occupant is not a ghost; the multiplier is
		// added to the running totalEffect and the room score is refreshed.
		if(roomTS != null && RoomBehaviourExists(roomTS, column) && roomTS.GetTile(0, column).gameObject.GetComponent<RoomBehaviour>().visible && roomTS.GetTile(0, column).gameObject.GetComponent<RoomBehaviour>().roomActive && roomTS.GetTile(0, column).gameObject.GetComponent<RoomBehaviour>().tileVO.occupantType != VisitorManager.GHOST){
			roomTS.GetTile(0, column).gameObject.GetComponent<RoomBehaviour>().tileVO.totalEffect += effectMultiplier;
			roomTS.GetTile(0, column).gameObject.GetComponent<RoomBehaviour>().SetRoomScore();
		}
	}
	
	#region Getters
	public List<Dictionary<string, TileSystem>> GameChunks {
		get {return _gameChunks;} set {_gameChunks = value;}
	}
	
	public List<Dictionary<string, TileSystem>> GameRows {
		get {return _gameRows;} set {_gameRows = value;}
	}
	
	public int BottomRow {
		get {return _bottomRow;} set {_bottomRow = value;}
	}
	
	public int visitorsToRemove {
		get {return _visitorsToRemove;} set {_visitorsToRemove = value;}
	}
	
	public int numFreeTiles{
		get{return _numFreeTiles;}
		set{ _numFreeTiles = value;}
	}
	
	public float TileWidth
	{
		get{return tileSystemConfig.tileWidth;}
	}
	
	public float TileHeight
	{
		get{return tileSystemConfig.tileHeight;}
	}
	
	public float TileDepth
	{
		get{return tileSystemConfig.tileDepth;}
	}

	public TileSystemConfigVO tileSystemConfig {
		get { return _tileSystemConfig; } set { _tileSystemConfig = value; }
	}

	public ChunkManager chunkManager {
		get { return _chunkManager; } set { _chunkManager = value; }
	}
	
	/// <summary>
	/// Built lazily on first access through the private constructor.
	/// </summary>
	public static TileSystemManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new TileSystemManager();
			}
			return instance;
		}
	}
	
	
	#endregion
}
