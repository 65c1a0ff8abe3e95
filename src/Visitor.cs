/// <summary>
/// A guest, ghost, investigator or special visitor from a visitor pack file. areaofeffect holds
/// nine area-of-effect ids in VisitorManager.EFFECT_DIRECTIONS order; areaOfEffects holds the
/// effects themselves, filled from those ids after loading.
/// </summary>
public class Visitor
{
	public int id;
	public int packID;
	public string type;
	public string name;
	public string displayname;
	public string prefab;
	public float baseProbability;
	public bool dropsToken;
	public int[] areaofeffect;
	public AreaOfEffect[] areaOfEffects;
	public bool partOfChunk;
	public bool modified;

	public void multiplyEffect(int multiplier)
	{
		foreach(AreaOfEffect effect in areaOfEffects)
		{
			effect.multiplier *= multiplier;
		}
		modified = true;
	}
}
