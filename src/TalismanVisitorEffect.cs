/// <summary>
/// A talisman effect on the visitor in the tapped room: action "remove" sends it away, "swap"
/// replaces it with the visitor swapVisitorId.
/// </summary>
public class TalismanVisitorEffect
{
	public int id;
	public bool singletile;
	public string action;
	public int swapVisitorId;
}
