/// <summary>
/// JSONAssets/levelSkinInfo: skin N is levelSkinInfo[N].
/// </summary>
public class LevelSkinInfoVO
{
	public LevelSkinInfo[] levelSkinInfo;
}
