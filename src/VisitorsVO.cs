using System.Collections.Generic;

/// <summary>
/// A visitor pack file ({visitors}) or the area-of-effect file ({areaofeffects}); the game merges
/// them into one.
/// </summary>
public class VisitorsVO
{
	public Visitor[] visitors;
	public AreaOfEffect[] areaofeffects;

	/// <summary>
	/// A fresh copy, so changes to one placed or queued visitor leave the others alone.
	/// </summary>
	public Visitor GetNewVisitorById(int id)
	{
		foreach(Visitor visitor in visitors)
		{
			if(visitor.id == id)
			{
				return CopyVisitor(visitor);
			}
		}
		return null;
	}

	private Visitor CopyVisitor(Visitor visitor)
	{
		Visitor copy = new Visitor();
		copy.id = visitor.id;
		copy.packID = visitor.packID;
		copy.type = visitor.type;
		copy.name = visitor.name;
		copy.displayname = visitor.displayname;
		copy.prefab = visitor.prefab;
		copy.baseProbability = visitor.baseProbability;
		copy.dropsToken = visitor.dropsToken;
		copy.areaofeffect = visitor.areaofeffect;
		copy.areaOfEffects = new AreaOfEffect[visitor.areaOfEffects.Length];
		for(int i = 0; i < visitor.areaOfEffects.Length; i++)
		{
			AreaOfEffect effect = new AreaOfEffect();
			effect.id = visitor.areaOfEffects[i].id;
			effect.clip = visitor.areaOfEffects[i].clip;
			effect.extends = visitor.areaOfEffects[i].extends;
			effect.multiplier = visitor.areaOfEffects[i].multiplier;
			copy.areaOfEffects[i] = effect;
		}
		return copy;
	}

	public AreaOfEffect GetAreaOfEffectById(int id)
	{
		foreach(AreaOfEffect effect in areaofeffects)
		{
			if(effect.id == id)
			{
				return effect;
			}
		}
		return null;
	}

	public Visitor[] getAllVisitorsOfType(string type)
	{
		List<Visitor> ofType = new List<Visitor>();
		foreach(Visitor visitor in visitors)
		{
			if(visitor.type == type)
			{
				ofType.Add(visitor);
			}
		}
		return ofType.ToArray();
	}

	/// <summary>
	/// Each visitor of the type takes its probability from the map (keyed by visitor id), or 0 when
	/// it is not listed.
	/// </summary>
	public void setAllVisitorFrequency(string type, Dictionary<string, float> frequency)
	{
		foreach(Visitor visitor in visitors)
		{
			if(visitor.type == type)
			{
				float probability = 0;
				frequency.TryGetValue(visitor.id.ToString(), out probability);
				visitor.baseProbability = probability;
			}
		}
	}

	/// <summary>
	/// Fills each visitor's areaOfEffects from its areaofeffect ids.
	/// </summary>
	public void updateVisitorEffectsAfterLoad()
	{
		foreach(Visitor visitor in visitors)
		{
			visitor.areaOfEffects = new AreaOfEffect[visitor.areaofeffect.Length];
			for(int i = 0; i < visitor.areaofeffect.Length; i++)
			{
				visitor.areaOfEffects[i] = GetAreaOfEffectById(visitor.areaofeffect[i]);
			}
		}
	}
}
