/// <summary>
/// One room: occupied holds the visitor id, or -1 when free; occupantType the visitor's type, or
/// "NONE".
/// </summary>
public class TileVO
{
	public int row;
	public int column;
	public int occupied = -1;
	public string occupantType = "NONE";
	public int totalEffect;
}
