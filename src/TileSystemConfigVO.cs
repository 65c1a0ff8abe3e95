/*
 * Tile grid and tile size settings, filled by deserializing the TileSystemConfig JSON asset in
 * LevelDataReader.
 */
using UnityEngine;
public class TileSystemConfigVO
{
    public int rows = 7;
    public int columns = 7;
    public int onScreenRows = 5;
    public int chunkHeight = 7;
    public float tileWidth = 256f;
    public float tileHeight = 256f;
    public float tileDepth = 128f;
}
