/*
 * Loads a level from the hotel0 folder whatever the hotel id is. It then loads the global
 * objectives, talisman, level info, achievement and store configurations, each deserialized from
 * JSON into PlayerProfileModel. Unlike LevelDataReader, it builds no character packs and sends no
 * broadcast.
 */
using System;
using UnityEngine;
using JsonFx.Json;

public class LevelDataReaderTemp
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

        TextAsset textAsset = AssetLoaderUtil.LoadTextAsset(ASSETS_DIRECTORY + "/"
            + "levels" + "/hotel0/" + "level" + PlayerProfileModel.Instance.selectedLevel);
        // For example, selectedLevel 3 loads JSONAssets/levels/hotel0/level3.
        jsonReader = new JsonReader(textAsset.text);
        PlayerProfileModel.Instance.currentLevel = (LevelVO)jsonReader.Deserialize(typeof(LevelVO));

        // Enum.Parse throws when the objective string matches no TYPES name.
        ObjectivesManager.Instance.currentType = (ObjectivesManager.TYPES)Enum.Parse(typeof(ObjectivesManager.TYPES), PlayerProfileModel.Instance.currentLevel.objective);

        // Each assignment replaces the previous value on PlayerProfileModel, so calling ReadData
        // again reloads all of them.
        textAsset = AssetLoaderUtil.LoadTextAsset(ASSETS_DIRECTORY + "/" + "Objectives");
        jsonReader = new JsonReader(textAsset.text);
        PlayerProfileModel.Instance.objectives = (ObjectivesVO)jsonReader.Deserialize(typeof(ObjectivesVO));

        textAsset = AssetLoaderUtil.LoadTextAsset(ASSETS_DIRECTORY + "/TalismanConfig");
        jsonReader = new JsonReader(textAsset.text);
        PlayerProfileModel.Instance.talismans = (TalismanVO)jsonReader.Deserialize(typeof(TalismanVO));

        textAsset = AssetLoaderUtil.LoadTextAsset(ASSETS_DIRECTORY + "/LevelInfo");
        jsonReader = new JsonReader(textAsset.text);
        PlayerProfileModel.Instance.levels = (LevelInfoVO)jsonReader.Deserialize(typeof(LevelInfoVO));

        textAsset = AssetLoaderUtil.LoadTextAsset(ASSETS_DIRECTORY + "/Achievements");
        jsonReader = new JsonReader(textAsset.text);
        PlayerProfileModel.Instance.achievements = (AchievementsVO)jsonReader.Deserialize(typeof(AchievementsVO));

        textAsset = AssetLoaderUtil.LoadTextAsset(ASSETS_DIRECTORY + "/StoreItems");
        jsonReader = new JsonReader(textAsset.text);
        PlayerProfileModel.Instance.storeItems = (StoreVO)jsonReader.Deserialize(typeof(StoreVO));
        // ChangeIds runs on the freshly deserialized store object. Each ReadData call makes a new
        // one, so it never runs twice on the same object.
        PlayerProfileModel.Instance.storeItems.ChangeIds();
    }

    #region READER EVENTS
    private static void OnLoadedVisitors()
    {

        MappingModel.Instance.LoadBrushes();
    }
    #endregion
}
