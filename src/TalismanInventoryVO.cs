/// <summary>
/// How many of one talisman the player owns; the profile keeps these by talisman id.
/// </summary>
public class TalismanInventoryVO
{
	public int id;
	public int amountOwned;
}
