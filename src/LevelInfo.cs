/// <summary>
/// The level-select entry of one level (JSONAssets/LevelInfo). hotel and ground are Resources
/// prefab paths; newIcon is a sprite name or "-1" for none.
/// </summary>
public class LevelInfo
{
	public int levelID;
	public int chapter;
	public int skinId;
	public string objective;
	public int objectiveValue;
	public int totalFloors;
	public int monsterPack;
	public bool enableScareMeter;
	public string newIcon;
	public string hotel;
	public string ground;
}
