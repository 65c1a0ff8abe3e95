/// <summary>
/// One talisman. displayName and description are string keys (a tier's texts add "_TIER1".."_TIER3").
/// type "twoclick" waits for a tapped room to take the effect; any other type applies at once.
/// effectType ("tile", "visitor" or "queue") tells which effect list effectId1..3 point into, one
/// effect a tier; effectId is the tier last used. The thresholds are the scare each tier needs,
/// rising from tier 1 to tier 3. cost is the Boo Bucks that unlock a locked talisman; the colours
/// are hex "RRGGBB".
/// </summary>
public class TalismanInfo
{
	public int id;
	public string displayName;
	public string description;
	public string type;
	public string effectType;
	public int effectId;
	public int effectId1;
	public int effectId2;
	public int effectId3;
	public int level1Threshold;
	public int level2Threshold;
	public int level3Threshold;
	public int cost;
	public string backdropColor;
	public string shadeColor;
	public string highlightColor;

	public int GetThresholdByTier(TalismanVO.TIER tier)
	{
		switch(tier)
		{
			case TalismanVO.TIER.TIER_1:
				return level1Threshold;
			case TalismanVO.TIER.TIER_2:
				return level2Threshold;
			default:
				return level3Threshold;
		}
	}
}
