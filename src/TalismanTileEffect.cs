/// <summary>
/// A talisman effect on rooms. With singletile it acts on the tapped room only; otherwise
/// effectedtiles marks with 1 the rooms of the five play rows it acts on, 5 a row, top row first and
/// right to left. action "multiply" adds multiplier to a room's scare; "remove" sends its visitor
/// away and clears the room's scare.
/// </summary>
public class TalismanTileEffect
{
	public int id;
	public bool singletile;
	public string action;
	public int[] effectedtiles;
	public int multiplier;
}
