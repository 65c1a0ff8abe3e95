/*
 * Keeps the parsed mapping data as a lazily created singleton, which HANDLE_RESET clears so the
 * next access starts empty. Callers must assign roomPrefabMap and visitorsVO before calling
 * LoadBrushes, which turns them into brush lookups by room id and visitor id and then broadcasts
 * DATA_PARSED.
 */
using UnityEngine;
using System.Collections.Generic;
using Rotorz.Tile;

public class MappingModel {

    private Dictionary<string, string> _roomPrefabMap;

    private Dictionary<int, Brush> _roomBrushes;
    private Dictionary<int, Brush> _placeableBrushes;
	private ChunkVO[] _chunks;
    private VisitorsVO _visitorsVO;

    private BrushRecordScriptable _brushRecords;

    private HotelSpriteCollectionManagerScriptable _hotelSpriteCollectionRecords;

    private static MappingModel instance;

    private MappingModel() {
		Messenger.AddListener("HANDLE_RESET", handleReset);
    }

    /// <summary>
    /// Replaces both brush dictionaries on each call. Every room map key must parse as an int, and
    /// a repeated room key or visitor id makes Dictionary.Add throw partway through.
    /// </summary>
    public void LoadBrushes() {
        _roomBrushes = new Dictionary<int, Brush>();
        _placeableBrushes = new Dictionary<int, Brush>();

        Brush brush;

        foreach(KeyValuePair<string, string> pair in _roomPrefabMap) {
            brush = AssetLoaderUtil.GetTileBrush(pair.Value);
            _roomBrushes.Add(int.Parse(pair.Key), brush);
        }

        foreach(Visitor visitor in _visitorsVO.visitors) {
            brush = AssetLoaderUtil.GetTileBrush(visitor.prefab);
            _placeableBrushes.Add(visitor.id, brush);
        }
        // Sent only after both dictionaries are filled, so listeners can read them at once.
        Messenger.Broadcast("DATA_PARSED", MessengerMode.DONT_REQUIRE_LISTENER);
    }

    public VisitorsVO visitorsVO { get { return _visitorsVO; } set { _visitorsVO = value; } }
    public Dictionary<int, Brush> roomBrushes { get { return _roomBrushes; } set { _roomBrushes = value; } }
    public Dictionary<int, Brush> placeableBrushes { get { return _placeableBrushes; } set { _placeableBrushes = value; } }
	public ChunkVO[] Chunks { get { return _chunks; } set { _chunks = value; }}
    public Dictionary<string, string> roomPrefabMap { get { return _roomPrefabMap; } set { _roomPrefabMap = value; } }
    public BrushRecordScriptable brushRecords { get { return _brushRecords; } set { _brushRecords = value; } }
    public HotelSpriteCollectionManagerScriptable hotelSpriteCollectionRecords { get { return _hotelSpriteCollectionRecords; } set { _hotelSpriteCollectionRecords = value; } }

	private void handleReset(){
		// The listener is removed before the instance is dropped, so the old object no longer
		// handles resets.
		Messenger.RemoveListener("HANDLE_RESET", handleReset);
		instance = null;
	}

    public static MappingModel Instance {
        get {
            if(instance == null) {
                instance = new MappingModel();
            }
            return instance;
        }
    }
}
