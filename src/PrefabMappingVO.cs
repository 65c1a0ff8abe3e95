using System.Collections.Generic;

/// <summary>
/// JSONAssets/prefabMaps/chunks/hotel{H}/roomPrefabs: room id → tile brush name.
/// </summary>
public class PrefabMappingVO
{
	public Dictionary<string, string> prefabMap;
}
