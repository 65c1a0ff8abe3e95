/// <summary>
/// A block of floors from JSONAssets/prefabMaps/chunks/hotel{H}: chunk rows top first, each a row of
/// room ids (keys of the room prefab map) or -1; visitors has the same shape with visitor ids or -1,
/// or is null.
/// </summary>
public class ChunkVO
{
	public int id;
	public int difficulty;
	public int[][] chunk;
	public int[][] visitors;
}
