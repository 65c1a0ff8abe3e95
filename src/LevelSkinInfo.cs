/// <summary>
/// One hotel skin: background is a Resources prefab path, collection a hotel sprite collection name,
/// animation a Resources path of a tk2dSpriteAnimation; the colours are r, g, b from 0 to 1.
/// </summary>
public class LevelSkinInfo
{
	public int skinId;
	public string background;
	public string collection;
	public string animation;
	public float[] cloudBotBackColors;
	public float[] cloudBotFrontColors;
	public float[] cloudTopColors;
	public float[] skyColors;
	public float[] backDropColors;
	public float[] backGroundPosition;
}
