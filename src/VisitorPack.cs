/// <summary>
/// One entry of visitorPackConfig. A pack loads when it is common, when it is selectable and its id
/// is the level's character pack, or when it belongs to the current hotel.
/// </summary>
public class VisitorPack
{
	public int id;
	public string name;
	public string description;
	public bool isCommon;
	public bool selectable;
	public int hotelID;
	public string filename;
}
