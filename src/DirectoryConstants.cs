/*
 * Folder names used for JSON assets, prefab maps, chunks, localization and levels. The hotel and
 * level entries are name prefixes rather than complete folder names.
 */
using UnityEngine;

public class DirectoryConstants 
{
	
	public const string ASSETS_DIRECTORY = "JSONAssets";
	public const string PREFAB_MAPS_DIRECTORY = "prefabMaps";
	public const string CHUNKS_DIRECTORY = "chunks";
	public const string LOCALIZATION_DIRECTORY = "Localization";
	public const string LEVELS_DIRECTORY = "levels";
	public const string HOTEL_DIRECTORY_PREFIX = "hotel";
	public const string LEVEL_PREFIX = "level";
}
