/// <summary>
/// A talisman effect on the visitor queue. Lightning boosts the next numEffectedItems ghosts by
/// multiplier, after throwing away the shown visitors when clearfirst is set. Possession puts the
/// visitor queueEffectType at the front of the queue and boosts it by multiplier.
/// </summary>
public class TalismanQueueEffect
{
	public int id;
	public int numEffectedItems;
	public bool clearfirst;
	public int queueEffectType;
	public int multiplier;
}
