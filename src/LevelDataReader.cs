/*
 * Loads the JSON data for the selected hotel and level into the shared models, then builds the
 * character packs and broadcasts READER_COMPLETE. ReadData runs its steps in a fixed order: room
 * prefab map, tile system config, chunk files, level, objective type, then CharacterPackManager.
 * Later steps read values that earlier ones set.
 */
using System;
using System.Collections.Generic;

using UnityEngine;



using JsonFx.Json;



public class LevelDataReader
{
    public const string ASSETS_DIRECTORY = "JSONAssets";
    public const string PREFAB_MAPS_DIRECTORY = "prefabMaps";
    public const string CHUNKS_DIRECTORY = "chunks";

    private static CharacterPackManager characterPackManager = null;


    public static void ReadData()
    {
        // create a reader with our JSON data

        JsonReader jsonReader;

        // readd json from text asset

        TextAsset textAsset = AssetLoaderUtil.LoadTextAsset(ASSETS_DIRECTORY + "/" + PREFAB_MAPS_DIRECTORY + "/"
            + CHUNKS_DIRECTORY + "/hotel" + GameModel.Instance.HotelID + "/" +
            "roomPrefabs");

        // Paths embed the hotel id. With HotelID 2, the map comes from
        // JSONAssets/prefabMaps/chunks/hotel2/roomPrefabs.
        jsonReader = new JsonReader(textAsset.text);
        PrefabMappingVO rawPrefabMapping = (PrefabMappingVO)jsonReader.Deserialize(typeof(PrefabMappingVO));
        MappingModel.Instance.roomPrefabMap = rawPrefabMapping.prefabMap;

        textAsset = AssetLoaderUtil.LoadTextAsset(ASSETS_DIRECTORY + "/TileSystemConfig");
        jsonReader = new JsonReader(textAsset.text);
        LevelTileSystemManager.Instance.tileSystemConfig = (TileSystemConfigVO)jsonReader.Deserialize(typeof(TileSystemConfigVO));

        // Every text asset in this folder but the roomPrefabs map read above is deserialized as a
        // ChunkVO. The list keeps the order the loader returns.
        object[] chunkFiles = AssetLoaderUtil.LoadTextAssetFolder(ASSETS_DIRECTORY + "/" + PREFAB_MAPS_DIRECTORY + "/"
            + CHUNKS_DIRECTORY + "/hotel" + GameModel.Instance.HotelID);
        List<ChunkVO> chunkVOs = new List<ChunkVO>();

        for (int i = 0; i < chunkFiles.Length; i++)
        {
            textAsset = (TextAsset)chunkFiles[i];
            if (textAsset.name == "roomPrefabs")
                continue;
            jsonReader = new JsonReader(textAsset.text);
            ChunkVO chunk = (ChunkVO)jsonReader.Deserialize(typeof(ChunkVO));
            chunkVOs.Add(chunk);
        }

        MappingModel.Instance.Chunks = chunkVOs.ToArray();

        // With HotelID 2 and selectedLevel 5, this loads JSONAssets/levels/hotel2/level5.
        textAsset = AssetLoaderUtil.LoadTextAsset(ASSETS_DIRECTORY + "/" + "levels" + "/hotel" 
            + GameModel.Instance.HotelID + "/"
            + "level" + PlayerProfileModel.Instance.selectedLevel);
        jsonReader = new JsonReader(textAsset.text);
        PlayerProfileModel.Instance.currentLevel = (LevelVO)jsonReader.Deserialize(typeof(LevelVO));

        // add the character pack from the level config
        GameModel.Instance.selectedCharacterPack = PlayerProfileModel.Instance.currentLevel.characterPack;

        // Enum.Parse throws if the level's objective text does not name a TYPES member, and the
        // match is case-sensitive.
        ObjectivesManager.Instance.currentType = (ObjectivesManager.TYPES) Enum.Parse(typeof(ObjectivesManager.TYPES), PlayerProfileModel.Instance.currentLevel.objective);

        // The constructor reads selectedCharacterPack and currentLevel, so it must come after the
        // assignments above. The static field keeps the instance referenced.
        characterPackManager = new CharacterPackManager();

		// Broadcast after all loading, including the character packs, has returned.
		Messenger.Broadcast("READER_COMPLETE", MessengerMode.DONT_REQUIRE_LISTENER);
    }

	#region READER EVENTS
	private static void OnLoadedVisitors()
	{
		MappingModel.Instance.LoadBrushes();
	}
	#endregion
}
