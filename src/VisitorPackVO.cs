/// <summary>
/// JSONAssets/visitors/visitorPackConfig.
/// </summary>
public class VisitorPackVO
{
	public VisitorPack[] packs;
}
