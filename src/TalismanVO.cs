/// <summary>
/// The talisman data: the talismans, indexed and looked up by id (0 POSESSION, 1 LIGHTNING,
/// 2 GIANT_MONSTER, as Talisman.TYPE), and the tile, visitor and queue effects that each talisman's
/// tiers name by id through effectId1..3.
/// </summary>
public class TalismanVO
{
	public enum TIER
	{
		TIER_1,
		TIER_2,
		TIER_3
	}

	public TalismanInfo[] talismans;
	public TalismanTileEffect[] tileEffects;
	public TalismanVisitorEffect[] visitorEffects;
	public TalismanQueueEffect[] queueEffects;

	public TalismanInfo GetTalismanInfoById(int id)
	{
		foreach(TalismanInfo info in talismans)
		{
			if(info.id == id)
				return info;
		}
		return null;
	}

	public TalismanTileEffect GetTalismanTileEffectById(int id)
	{
		foreach(TalismanTileEffect effect in tileEffects)
		{
			if(effect.id == id)
				return effect;
		}
		return null;
	}

	public TalismanVisitorEffect GetTalismanVisitorEffectById(int id)
	{
		foreach(TalismanVisitorEffect effect in visitorEffects)
		{
			if(effect.id == id)
				return effect;
		}
		return null;
	}

	public TalismanQueueEffect GetTalismanQueueEffectById(int id)
	{
		foreach(TalismanQueueEffect effect in queueEffects)
		{
			if(effect.id == id)
				return effect;
		}
		return null;
	}
}
