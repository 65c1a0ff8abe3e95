using UnityEngine;

public class Talisman 
{
	public enum TYPE
	{
		POSESSION,
		LIGHTNING,
		GIANT_MONSTER,
		FULL_MOON,
		VIP
	}

	public enum USAGE_TYPE
	{
		ONE_CLICK,
		TWO_CLICK
	}

	/// <summary>
	/// Tells which game elements a talisman acts on.
	/// </summary>
	public enum EFFECT_TYPE
	{
		VISITOR,//only effects visitors
		QUEUE,//only effects queue tiles
		/// <summary>
		/// Only applies once the player has begun a haunt.
		/// </summary>
		TILES//effects tiles (after player has initiated a haunt)
	}
}
